/*
 * Decodes one MCTP statistics record of five consecutive 32-bit unsigned counters (20 bytes) in
 * host byte order. It moves the caller's offset past the record so SmhiKernel can read the next
 * one.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiMctpStatistics : SmhiPackage
    {
        private UInt32 bytesIn;
        private UInt32 bytesOut;
        private UInt32 messageIn;
        private UInt32 messageOut;
        private UInt32 rxErrors;

        public UInt32 BytesIn
        {
            get { return bytesIn; }
            set { bytesIn = value; }
        }

        public UInt32 BytesOut
        {
            get { return bytesOut; }
            set { bytesOut = value; }
        }

        public UInt32 MessageIn
        {
            get { return messageIn; }
            set { messageIn = value; }
        }

        public UInt32 MessageOut
        {
            get { return messageOut; }
            set { messageOut = value; }
        }

        public UInt32 RxErrors
        {
            get { return rxErrors; }
            set { rxErrors = value; }
        }

        public SmhiMctpStatistics(SmhiPackage parent) : base(parent)
        {
        }

        /// <summary>
        /// Entering at offset 200, BytesIn is read from 200–203 and RxErrors from 216–219, and the
        /// final step leaves offset at 220. Root is not used. A context shorter than offset + 20
        /// makes BitConverter throw.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {

            bytesIn = BitConverter.ToUInt32(context, offset);
            bytesOut = BitConverter.ToUInt32(context, offset += 4);
            messageIn = BitConverter.ToUInt32(context, offset += 4);
            messageOut = BitConverter.ToUInt32(context, offset += 4);
            rxErrors = BitConverter.ToUInt32(context, offset += 4);

            offset += 4;
        }
    }
}
