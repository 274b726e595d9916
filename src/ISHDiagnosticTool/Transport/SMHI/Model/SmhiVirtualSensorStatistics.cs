/*
 * Reads virtual sensor statistics from a running offset: a 32-bit bytes-posted total, a 64-bit
 * running time, then a 12-byte single counter, 24 bytes in all.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiVirtualSensorStatistics : SmhiPackage
    {
        private uint bytesPosted;
        private ulong runningTime;
        private SmhiSensorSingleCounter processCounter;

        public uint BytesPosted { get => bytesPosted; set => bytesPosted = value; }
        public ulong RunningTime { get => runningTime; set => runningTime = value; }
        internal SmhiSensorSingleCounter ProcessCounter { get => processCounter; set => processCounter = value; }

        public override void Deserialize(byte[] context, ref int offset)
        {
            processCounter = new SmhiSensorSingleCounter();

            bytesPosted = BitConverter.ToUInt32(context, offset);
            runningTime = BitConverter.ToUInt64(context, offset += 4);
            // Moves past the time, so the counter starts 12 bytes after the original offset.
            offset += 8;

            processCounter.Deserialize(context, ref offset);
        }
    }
}
