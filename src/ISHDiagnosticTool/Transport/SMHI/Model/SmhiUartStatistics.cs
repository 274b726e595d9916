/*
 * Parses UART statistics from one running offset: a power counter, then one device record for each
 * count in the root's UartDeviceCount.
 */
using System.Collections.Generic;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiUartStatistics : SmhiPackage
    {
        private SmhiPowerSingleCounter clockCounter;
        private List<SmhiUartDeviceStatistics> devices;

        public SmhiPowerSingleCounter ClockCounter { get => clockCounter; set => clockCounter = value; }
        public List<SmhiUartDeviceStatistics> Devices { get => devices; set => devices = value; }

        public SmhiUartStatistics(SmhiPackage parent)
            : base(parent)
        { }

        public override void Deserialize(byte[] context, ref int offset)
        {
            clockCounter = new SmhiPowerSingleCounter(this);
            devices = new List<SmhiUartDeviceStatistics>();

            clockCounter.Deserialize(context, ref offset);
            // The loop count comes from Root, not from this buffer, so the root's header must be
            // parsed before this runs. A count of 0 leaves Devices empty.
            for (int i = 0; i < Root.UartDeviceCount; i++)
            {
                var device = new SmhiUartDeviceStatistics(this);
                device.Deserialize(context, ref offset);
                devices.Add(device);
            }
        }

    }
}
