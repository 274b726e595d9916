/*
 * Decodes the kernel statistics section by handing the shared offset to child records in a fixed
 * order: power, heaps, GPIO, I2C, IPC, HECI, MCTP and UART. Each child takes the offset by
 * reference and leaves it just past its own bytes, so the call order must match the byte layout;
 * swapping two calls would decode the wrong bytes. The number of records in each list comes from
 * counts on the SmhiStatistics root, which every child reaches through its constructor's parent
 * link.
 */
using System.Collections.Generic;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiKernel : SmhiPackage
    {
        private SmhiPowerStatistics pm;
        private List<SmhiHeapStatistics> heaps;
        private List<SmhiGpioStatistics> gpio;
        private List<SmhiI2cStatistics> i2c;
        private List<SmhiIpcStatistics> ipc;
        private SmhiHeciStatistics heci;
        private List<SmhiMctpStatistics> mctp;
        private SmhiUartStatistics uart;
        
        public SmhiPowerStatistics Pm
        {
            get { return pm; }
            set { pm = value; }
        }

        public List<SmhiHeapStatistics> Heaps
        {
            get { return heaps; }
            set { heaps = value; }
        }

        public List<SmhiGpioStatistics> Gpio
        {
            get { return gpio; }
            set { gpio = value; }
        }

        public List<SmhiI2cStatistics> I2c
        {
            get { return i2c; }
            set { i2c = value; }
        }

        public List<SmhiIpcStatistics> Ipc
        {
            get { return ipc; }
            set { ipc = value; }
        }

        public SmhiHeciStatistics Heci
        {
            get { return heci; }
            set { heci = value; }
        }

        public List<SmhiMctpStatistics> Mctp
        {
            get { return mctp; }
            set { mctp = value; }
        }

        public SmhiUartStatistics Uart
        {
            get { return uart; }
            set { uart = value; }
        }

        public SmhiKernel(SmhiPackage package):base(package)
        {
        }

        public override void Deserialize(byte[] context, ref int offset)
        {
            // All children and lists are created anew on each call, so a repeated decode replaces
            // earlier results rather than appending to them. Each child gets this object as its
            // parent, so it inherits the same Root.
            pm = new SmhiPowerStatistics(this);
            heaps = new List<SmhiHeapStatistics>();
            gpio = new List<SmhiGpioStatistics>();
            i2c = new List<SmhiI2cStatistics>();
            ipc =new List<SmhiIpcStatistics>();
            heci =new SmhiHeciStatistics(this);
            mctp = new List<SmhiMctpStatistics>();
            uart = new SmhiUartStatistics(this);

            pm.Deserialize(context, ref offset);
            // The heap list is sized by Root.UserAppCount rather than by a heap-specific count. A
            // count of zero reads no bytes and leaves the list empty.
            for (int i = 0; i < Root.UserAppCount; i++)
            {
                var tmp = new SmhiHeapStatistics(this);
                tmp.Deserialize(context,ref offset);
                heaps.Add(tmp);
            }

            for (int i = 0; i < Root.GpioCount; i++)
            {
                var tmp = new SmhiGpioStatistics(this);
                tmp.Deserialize(context, ref offset);
                gpio.Add(tmp);
            }

            for (int i = 0; i < Root.I2cCount; i++)
            {
                var tmp = new SmhiI2cStatistics(this);
                tmp.Deserialize(context, ref offset);
                i2c.Add(tmp);
            }

            for (int i = 0; i < Root.IpcCount; i++)
            {
                var tmp = new SmhiIpcStatistics(this);
                tmp.Deserialize(context, ref offset);
                ipc.Add(tmp);
            }

            // HECI and UART are single records rather than lists. The HECI record itself goes on
            // to read Root.HeciClientCount client entries after its own counters.
            heci.Deserialize(context,ref offset);

            for (int i = 0; i < Root.MctpCount; i++)
            {
                var tmp = new SmhiMctpStatistics(this);
                tmp.Deserialize(context, ref offset);
                mctp.Add(tmp);
            }

            uart.Deserialize(context, ref offset );
        }
    }
}
