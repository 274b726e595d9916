/*
 * Packs the two-byte attribute of a trace log message: the first byte holds the message type in
 * its low four bits, the priority in the next three and a reserved top bit, and the second byte
 * holds the component. TracePackage lays the properties out in Sequence order, shifting each bit
 * field past the bits already used, and checks on Serialize that the widths add up to the declared
 * size.
 */
using ISHDiagnosticTool.Transport.Attribute;
using ISHDiagnosticTool.Transport.Enum;
using ISHDiagnosticTool.Transport.Trace.Enum;
using System;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    /// <summary>
    /// Size 2 is the sum of 4 + 3 + 1 bits plus one component byte; Serialize throws
    /// ApplicationException if they differ. Example: a first byte of 0xA3 reads as message type 3,
    /// priority 2 and reserved 1. TracePriority must have a byte underlying type, or both
    /// directions throw NotImplementedException.
    /// </summary>
    [Data(Size = 2)]
    public class TraceLogMessageAttribute : TracePackage
    {
        /// <summary>
        /// Message type
        /// </summary>
        private Int32 messageType;
        /// <summary>
        /// Message type
        /// </summary>
        [Data(Sequence = 1, SizeType = DataSizeType.Bit, Size = 4)]
        public Int32 MessageType { get { return messageType; } set { messageType = value; } }

        /// <summary>
        /// Trace priority.
        /// </summary>
        private TracePriority priority;
        /// <summary>
        /// Trace priority.
        /// </summary>
        [Data(Sequence = 2, SizeType = DataSizeType.Bit, Size = 3)]
        public TracePriority Priority { get { return priority; } set { priority = value; } }

        /// <summary>
        /// Reserved bit.
        /// </summary>
        private Int32 reserved;
        /// <summary>
        /// Reserved bit.
        /// </summary>
        [Data(Sequence = 3, SizeType = DataSizeType.Bit, Size = 1)]
        public Int32 Reserved { get { return reserved; } set { reserved = value; } }
        /// <summary>
        /// Component
        /// </summary>
        private TraceLogComponent component = new TraceLogComponent();
        /// <summary>
        /// Component
        /// </summary>
        [Data(Sequence = 4, SizeType = DataSizeType.Byte, Size = 1)]
        public TraceLogComponent Component { get { return component; } set { component = value; } }
    }
}
