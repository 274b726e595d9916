/*
 * Declares the trace configuration record as fields laid out by Data attributes in Sequence order.
 */
using ISHDiagnosticTool.Transport.Attribute;
using ISHDiagnosticTool.Transport.Enum;
using ISHDiagnosticTool.Transport.Trace.Enum;
using System;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    /// <summary>
    /// The field sizes add up to the declared 40: eight one-unit slots (four whole fields and four
    /// bit runs), plus 16 mask items at 2 units each, which is 32.
    /// </summary>
    [Data(Size = 40)]
    public class TraceConfig : TracePackage
    {
        [Data(Size = 1, Sequence = 1)]
        public TraceInterface TraceInterface { get; set; }
        /// <summary>
        /// Bit fields come in consecutive runs that each total 8 bits: 2+6, 7+1, 1+7 and 3+5.
        /// Changing one width without adjusting the reserve beside it changes that run's total and
        /// the 40-unit sum.
        /// </summary>
        [Data(Size = 2, SizeType = DataSizeType.Bit, Sequence = 2)]
        public int I2cBus { get; set; }
        [Data(Size = 6, SizeType = DataSizeType.Bit, Sequence = 3)]
        public byte Reserve0 { get; set; }
        [Data(Size = 7, SizeType = DataSizeType.Bit, Sequence = 4)]
        public int I2cAddress { get; set; }
        [Data(Size = 1, SizeType = DataSizeType.Bit, Sequence = 5)]
        public byte Reserve1 { get; set; }
        [Data(Size = 1, SizeType = DataSizeType.Bit, Sequence = 6)]
        public Boolean HostDebugEnabled { get; set; }
        [Data(Size = 7, SizeType = DataSizeType.Bit, Sequence = 7)]
        public byte Reserve2 { get; set; }
        [Data(Size = 1, Sequence = 8)]
        public TraceMode TraceMode { get; set; }
        [Data(Size = 1, Sequence = 9)]
        public int BufferSize { get; set; }
        [Data(Size = 3, SizeType = DataSizeType.Bit, Sequence = 10)]
        public TracePriority LowestPriority { get; set; }
        [Data(Size = 5, SizeType = DataSizeType.Bit, Sequence = 11)]
        public byte Reserved3 { get; set; }
        [Data(Size = 1, Sequence = 12)]
        public byte Reserved4 { get; set; }
        [Data(Size = 16, ArrayItemSize= 2, SizeType = DataSizeType.Array, Sequence = 13)]
        public uint[] ComponentsFilterMask { get; set; } = new uint[16];
    }
}
