/*
 * Decodes a 12-byte pair of a 32-bit count and a 64-bit time. Example: entering at 10, Counter is
 * read from 10–13 and Time from 14–21, and offset ends at 22.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiPowerSingleCounter : SmhiPackage
    {
        private UInt32 counter;
        private UInt64 time;
        public uint Counter
        {
            get { return counter; }
            set { counter = value; }
        }

        public ulong Time
        {
            get { return time; }
            set { time = value; }
        }

        public SmhiPowerSingleCounter(SmhiPackage parent):base(parent)
        {
        }
        public override void Deserialize(byte[] context, ref int offset)
        {
            counter = BitConverter.ToUInt32(context,offset);
            time = BitConverter.ToUInt64(context,offset+=4);
            offset += 8;
        }
    }
}
