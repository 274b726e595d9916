/*
 * Reads a 32-bit counter and a 64-bit time from a running offset and advances the offset by 12.
 * For example, a start at 0 ends at 12.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiSensorSingleCounter : SmhiPackage
    {
        private uint counter;
        private ulong time;

        public uint Counter { get => counter; set => counter = value; }
        public ulong Time { get => time; set => time = value; }

        public override void Deserialize(byte[] context, ref int offset)
        {
            counter = BitConverter.ToUInt32(context, offset);
            time = BitConverter.ToUInt64(context, offset += 4);
            offset += 8;
        }
    }
}
