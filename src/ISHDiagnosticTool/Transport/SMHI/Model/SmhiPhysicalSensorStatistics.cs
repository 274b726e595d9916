/*
 * Decodes a sensor statistics block: five 32-bit unsigned counters and a 64-bit running time (28
 * bytes), then a trailing process counter record. It advances the caller's offset past all of it.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiPhysicalSensorStatistics : SmhiPackage
    {
        private UInt32 failures;
        private UInt32 bytesRead;
        private UInt32 bytesWritten;
        private UInt32 bytesPosted;
        private UInt32 interrupts;
        private UInt64 runningTime;
        private SmhiSensorSingleCounter processCounter;

        public uint Failures
        {
            get { return failures; }
            set { failures = value; }
        }

        public uint BytesRead
        {
            get { return bytesRead; }
            set { bytesRead = value; }
        }

        public uint BytesWritten
        {
            get { return bytesWritten; }
            set { bytesWritten = value; }
        }

        public uint BytesPosted
        {
            get { return bytesPosted; }
            set { bytesPosted = value; }
        }

        public uint Interrupts
        {
            get { return interrupts; }
            set { interrupts = value; }
        }

        public ulong RunningTime
        {
            get { return runningTime; }
            set { runningTime = value; }
        }

        public SmhiSensorSingleCounter ProcessCounter
        {
            get { return processCounter; }
            set { processCounter = value; }
        }

        /// <summary>
        /// The class declares no constructor, so it is built with Root null, and nothing here reads
        /// Root. The process counter is created fresh on each call, so a second decode keeps no
        /// earlier state.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            processCounter = new SmhiSensorSingleCounter();
            
            failures = BitConverter.ToUInt32(context, offset);
            bytesRead = BitConverter.ToUInt32(context, offset += 4);
            bytesWritten = BitConverter.ToUInt32(context, offset += 4);
            bytesPosted = BitConverter.ToUInt32(context, offset += 4);
            interrupts = BitConverter.ToUInt32(context, offset += 4);
            // The 64-bit field follows the fifth counter directly. Example: from offset 0,
            // Interrupts is at 16 and RunningTime at 20–27.
            runningTime = BitConverter.ToUInt64(context, offset += 4);

            // The step is eight rather than four because the last field read is 64-bit; the
            // process counter then starts 28 bytes past entry.
            offset += 8;
            processCounter.Deserialize(context, ref offset);
        }
    }
}
