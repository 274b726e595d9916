/*
 * Parses the reply to a sensor-configuration request. A 6-byte header carries the data size and
 * device count, followed by that many variable-length device entries parsed by SmhiDeviceConfig.
 */
using System;
using System.Collections.Generic;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiGetSensorConfigResponse : ISmhiSerialize
    {
        private UInt32 sizeOfData;
        private UInt32 numberOfDevice;
        private Byte reserved;
        public UInt32 SizeOfData
        {
            get { return this.sizeOfData; }
            set { this.sizeOfData = value; }
        }
        public UInt32 NumberOfDevice
        {
            get { return this.numberOfDevice; }
            set { this.numberOfDevice = value; }
        }
        public Byte Reserved
        {
            get{ return this.reserved; }
            set { this.reserved = value; }
        }
        
        private List<SmhiDeviceConfig> devices = new List<SmhiDeviceConfig>();
        public List<SmhiDeviceConfig> Devices
        {
            get { return this.devices; }
            set { this.devices = value; }
        }

        public void Deserialize(byte[] context)
        {
            SizeOfData = BitConverter.ToUInt32(context, 0);
            NumberOfDevice = Convert.ToUInt32(context[4]);
            Reserved = context[5];

            // Devices follow the 6-byte header, and the Devices list is appended to rather than
            // cleared.
            Int32 offset = SmhiConstant.SMHI_BODY_GET_SENSOR_CONFIG_RESPONSE_HEADER_LENGTH;
            for(Int32 i=0;i< NumberOfDevice; i++)
            {
                // Each device gets all remaining bytes, since its own length is only known after
                // it has been parsed.
                Byte[] temp = new Byte[context.Length - offset];

                Array.Copy(context, offset, temp, 0, temp.Length);

                SmhiDeviceConfig device = new SmhiDeviceConfig(temp);
                Devices.Add(device);

                // Steps by the device's self-reported Len: a first device with Len 28 moves the
                // next read from offset 6 to offset 34.
                offset += device.Len;
            }
        }

        public byte[] Serialize()
        {
            throw new NotImplementedException();
        }
    }
}
