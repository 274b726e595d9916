/*
 * Parses the statistics response from one running offset: a 16-byte header of single-byte counts
 * and flags, then the kernel, peripheral configuration and HID sections in that order. The nested
 * sections are created with this object as parent before any byte is read, but they are
 * deserialized only after the header. As a result, counts such as UartDeviceCount are already set
 * when nested readers look them up through their parent chain.
 */
using ISHDiagnosticTool.Transport.SMHI.Enums;
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiStatistics : SmhiPackage
    {
        private int version;
        private int userAppCount;
        private int sramBanksCount;
        private int gpioCount;
        private int i2cCount;
        private int ipcCount;
        private int heciClientCount;
        private int mctpCount;
        private int uartDeviceCount;
        private int peripheralConfigSize;
        private byte reserved1;
        private SmhiStatisticsFlag flags;
        private int portCount;
        private int physicalSensorCount;
        private int virtualSensorCount;
        private byte reserved2;
        private SmhiKernel kernel;
        private SmhiPeripheralConfig peripheralConfig;
        private SmhiHidCounter hid;

        public int Version { get => version; set => version = value; }
        public int UserAppCount { get => userAppCount; set => userAppCount = value; }
        public int SramBanksCount { get => sramBanksCount; set => sramBanksCount = value; }
        public int GpioCount { get => gpioCount; set => gpioCount = value; }
        public int I2cCount { get => i2cCount; set => i2cCount = value; }
        public int IpcCount { get => ipcCount; set => ipcCount = value; }
        public int HeciClientCount { get => heciClientCount; set => heciClientCount = value; }
        public int MctpCount { get => mctpCount; set => mctpCount = value; }
        public int UartDeviceCount { get => uartDeviceCount; set => uartDeviceCount = value; }
        public int PeripheralConfigSize { get => peripheralConfigSize; set => peripheralConfigSize = value; }
        public byte Reserved1 { get => reserved1; set => reserved1 = value; }
        public SmhiStatisticsFlag Flags { get => flags; set => flags = value; }
        public int PortCount { get => portCount; set => portCount = value; }
        public int PhysicalSensorCount { get => physicalSensorCount; set => physicalSensorCount = value; }
        public int VirtualSensorCount { get => virtualSensorCount; set => virtualSensorCount = value; }
        public byte Reserved2 { get => reserved2; set => reserved2 = value; }
        public SmhiKernel Kernel { get => kernel; set => kernel = value; }
        public SmhiPeripheralConfig PeripheralConfig { get => peripheralConfig; set => peripheralConfig = value; }
        public SmhiHidCounter Hid { get => hid; set => hid = value; }

        public override void Deserialize(byte[] context, ref int offset)
        {
            // Each call replaces the nested sections, so reusing an instance keeps no old section
            // values.
            kernel = new SmhiKernel(this);
            peripheralConfig = new SmhiPeripheralConfig(this);
            hid = new SmhiHidCounter(this);

            // Each header field is one byte widened to an int, so every count falls between 0 and
            // 255.
            version = Convert.ToInt32(context[offset]);
            userAppCount = Convert.ToInt32(context[offset += 1]);
            sramBanksCount = Convert.ToInt32(context[offset += 1]);
            gpioCount = Convert.ToInt32(context[offset += 1]);
            i2cCount = Convert.ToInt32(context[offset += 1]);
            ipcCount = Convert.ToInt32(context[offset += 1]);
            heciClientCount = Convert.ToInt32(context[offset += 1]);
            mctpCount = Convert.ToInt32(context[offset += 1]);
            uartDeviceCount = Convert.ToInt32(context[offset += 1]);
            peripheralConfigSize = Convert.ToInt32(context[offset += 1]);
            // The reserved byte is stored as read and is not checked.
            reserved1 = context[offset += 1];
            flags = (SmhiStatisticsFlag)context[offset += 1];
            // When this flag is set, the byte just read for HeciClientCount is discarded and
            // replaced with 16. Anything that reads HeciClientCount later sees 16.
            if (flags.HasFlag(SmhiStatisticsFlag.DynamicCustomHeciClients))
            {
                heciClientCount = 16; // Fixed for now.
            }
            portCount = Convert.ToInt32(context[offset += 1]);
            physicalSensorCount = Convert.ToInt32(context[offset += 1]);
            virtualSensorCount = Convert.ToInt32(context[offset += 1]);
            reserved2 = context[offset += 1];
            // Skips the reserved2 byte. For example, a header starting at offset 0 occupies bytes
            // 0 to 15, and the kernel section starts at 16.
            offset += 1;

            // This order is required, because each section starts where the previous one left the
            // offset.
            kernel.Deserialize(context, ref offset);
            peripheralConfig.Deserialize(context, ref offset);
            hid.Deserialize(context, ref offset);
        }
    }
}
