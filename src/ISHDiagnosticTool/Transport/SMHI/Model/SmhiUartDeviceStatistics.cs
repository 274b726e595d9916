/*
 * Parses one UART device's statistics: a power counter section, followed by three 32-bit totals
 * for bytes in, bytes out and receive errors.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiUartDeviceStatistics : SmhiPackage
    {
        private SmhiPowerSingleCounter transfersCounter;
        private uint bytesIn;
        private uint bytesOut;
        private uint rxErrors;

        public SmhiPowerSingleCounter TransfersCounter { get => transfersCounter; set => transfersCounter = value; }
        public uint BytesIn { get => bytesIn; set => bytesIn = value; }
        public uint BytesOut { get => bytesOut; set => bytesOut = value; }
        public uint RxErrors { get => rxErrors; set => rxErrors = value; }

        public SmhiUartDeviceStatistics(SmhiPackage parent)
            : base(parent)
        { }

        public override void Deserialize(byte[] context, ref int offset)
        {
            transfersCounter = new SmhiPowerSingleCounter(this);
            // The counter consumes its own bytes first, so the totals start wherever it leaves the
            // offset.
            transfersCounter.Deserialize(context, ref offset);

            bytesIn = BitConverter.ToUInt32(context, offset);
            bytesOut = BitConverter.ToUInt32(context, offset += 4);
            rxErrors = BitConverter.ToUInt32(context, offset += 4);
            // The three totals take 12 bytes, and the offset ends just past rxErrors.
            offset += 4;
        }

    }
}
