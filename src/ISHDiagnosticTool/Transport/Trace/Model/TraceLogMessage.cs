using System;
using ISHDiagnosticTool.Transport.Attribute;
using ISHDiagnosticTool.Transport.Enum;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    /// <summary>
    /// The fixed part is Timestamp (8 bytes), then Attribute (2), then BufferLength (2), giving 12
    /// bytes before Buffer. Sequence sets this order, not the order of declaration.
    /// </summary>
    [Data]
    public class TraceLogMessage : TracePackage
    {
        /// <summary>
        /// Created up front so Attribute is never null on a new message.
        /// </summary>
        private TraceLogMessageAttribute attribute = new TraceLogMessageAttribute();
        /// <summary>
        /// Message Attribute 
        /// </summary>
        [Data(Sequence = 2, Size = 2)]
        public TraceLogMessageAttribute Attribute { get { return attribute; } set { attribute = value; } }

        /// <summary>
        /// Message timestamp
        /// </summary>
        private UInt64 timestamp;
        /// <summary>
        /// Message timestamp
        /// </summary>
        [Data(Sequence = 1, Size = 8)]
        public UInt64 Timestamp { get { return timestamp; } set { timestamp = value; } }
        /// <summary>
        /// Message buffer length in bytes
        /// </summary>
        private UInt16 bufferLength;
        /// <summary>
        /// Message buffer length in bytes
        /// </summary>
        [Data(Sequence = 3, Size = 2)]
        public UInt16 BufferLength { get { return bufferLength; } set { bufferLength = value; } }
        /// <summary>
        /// Starts as one byte, not empty. BufferLength gives the array size, so set it to match
        /// whenever Buffer is replaced.
        /// </summary>
        private byte[] buffer = new byte[1];
        /// <summary>
        /// Message buffer, its length is given by BufferLength
        /// </summary>
        [Data(Sequence = 4, SizeType = DataSizeType.Array, ArrayItemSize = 1, IsFixArraySize = false, ArraySizePropertyName = "BufferLength")]
        public byte[] Buffer { get { return buffer; } set { buffer = value; } }
    }
}
