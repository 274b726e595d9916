/*
 * Declares the 4-unit header of a trace configuration message: a 7-bit command and a 1-bit
 * response flag sharing one unit, then a 2-unit Length and a 1-unit Status.
 */
using ISHDiagnosticTool.Transport.Attribute;
using ISHDiagnosticTool.Transport.Enum;
using ISHDiagnosticTool.Transport.Trace.Enum;
using System;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    [Data(Size = 4)]
    public class TraceHeader : TracePackage
    {
        [Data(Size = 7, SizeType = DataSizeType.Bit, Sequence = 1)]
        public TraceConfigCommand Command { get; set; }
        [Data(Size = 1, SizeType = DataSizeType.Bit, Sequence = 2)]
        public Boolean IsResponse { get; set; }
        [Data(Size = 2, Sequence = 3)]
        public uint Length { get; set; }
        [Data(Size = 1, Sequence = 4)]
        public TraceConfigStatus Status { get; set; }
    }
}
