/*
 * Represents the sensor-configuration request: a sensor LUID plus a flags byte and a config type
 * byte. These are packed into a 10-byte message and read back from the same layout.
 */
using ISHDiagnosticTool.Transport.SMHI.Enums;
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiGetSensorConfig : ISmhiSerialize
    {
        private SmhiSensorLuid luid = new SmhiSensorLuid();
        private UInt32 flags;
        private SmhiSensorConfigType configType;

        public SmhiSensorLuid Luid
        {
            get
            {
                return this.luid;
            }
            set
            {
                this.luid = value;
            }
        }
        public UInt32 Flags
        {
            get
            {
                return this.flags;
            }
            set
            {
                this.flags = value;
            }
        }
        public SmhiSensorConfigType ConfigType
        {
            get
            {
                return this.configType;
            }
            set
            {
                this.configType = value;
            }
        }


        public void Deserialize(byte[] context)
        {
            Luid.Deserialize(context);
            // Flags is one byte on the wire at offset 8, so only values from 0 to 255 survive a
            // round trip.
            Flags = Convert.ToUInt16(context[SmhiConstant.SMHI_BODY_LUID_LENGTH]);
            ConfigType = (SmhiSensorConfigType)context[SmhiConstant.SMHI_BODY_LUID_LENGTH + 1];
        }

        public Byte[] Serialize()
        {
            Byte[] context = new Byte[SmhiConstant.SMHI_BODY_GET_SENSOR_CONFIG_REQUEST_LENGTH];
            // Copies only the first 8 bytes of the LUID's serialized form into offsets 0 to 7.
            Array.Copy(Luid.Serialize(), context, SmhiConstant.SMHI_BODY_LUID_LENGTH);
            // Convert.ToByte throws OverflowException when Flags exceeds 255, rather than
            // truncating the value.
            context[SmhiConstant.SMHI_BODY_LUID_LENGTH] = Convert.ToByte(Flags);
            // The config type takes offset 9, the last byte of the 10-byte request.
            context[SmhiConstant.SMHI_BODY_LUID_LENGTH + 1] = (Byte)ConfigType;
            return context;
        }
    }
}
