/*
 * Decodes one IPC statistics record whose size depends on the root's flags. It is five 32-bit
 * unsigned counters (20 bytes) normally, or seven (28 bytes) when the Clanton flag adds the two
 * ack counters. Root.Flags must therefore be set before Deserialize runs, since they decide how
 * far the offset moves.
 */
using System;
using ISHDiagnosticTool.Transport.SMHI.Enums;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiIpcStatistics : SmhiPackage
    {
        private UInt32 bytesIn;
        private UInt32 bytesOut;
        private UInt32 msgIn;
        private UInt32 msgOut;
        private UInt32 errors;
        private UInt32 acksIn;
        private UInt32 acksOut;
        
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

        public UInt32 MsgIn
        {
            get { return msgIn; }
            set { msgIn = value; }
        }

        public UInt32 MsgOut
        {
            get { return msgOut; }
            set { msgOut = value; }
        }

        public UInt32 Errors
        {
            get { return errors; }
            set { errors = value; }
        }

        public UInt32 AcksIn
        {
            get { return acksIn; }
            set { acksIn = value; }
        }

        public UInt32 AcksOut
        {
            get { return acksOut; }
            set { acksOut = value; }
        }

        public SmhiIpcStatistics(SmhiPackage parent): base( parent)
        {
        }

        public override void Deserialize(byte[] context, ref int offset)
        {
            
            bytesIn = BitConverter.ToUInt32(context, offset);
            bytesOut = BitConverter.ToUInt32(context, offset += 4);
            msgIn = BitConverter.ToUInt32(context, offset += 4);
            msgOut = BitConverter.ToUInt32(context, offset += 4);
            errors = BitConverter.ToUInt32(context, offset += 4);
            // Requires Root to be non-null. When the flag is clear, AcksIn and AcksOut are not
            // read and keep their earlier values, which are 0 on a freshly constructed instance.
            if(Root.Flags.HasFlag(SmhiStatisticsFlag.Clanton))
            {

                acksIn = BitConverter.ToUInt32(context, offset += 4);
                acksOut = BitConverter.ToUInt32(context, offset += 4);


                // Both branches end with this step because the last read leaves offset at the
                // start of its field. Example: from 0, the exit offset is 28 with the flag and 20
                // without it.
                offset += 4;
            }
            else
                offset += 4;

        }
    }
}
