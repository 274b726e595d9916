/*
 * Reads and writes an 8-byte sensor identifier: three 16-bit fields followed by two single-byte
 * fields, in BitConverter's machine byte order. One Deserialize overload reads from the start of
 * the array. The other reads from a running offset and advances it past the record, so that
 * enclosing records can chain it. ToString renders the fields as hex.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiSensorLuid : SmhiPackage
    {
        private ushort sensorType;
        private ushort verdorId;
        private ushort sensorSubType;
        private uint instanceId;
        private uint luidFlags;

        public ushort SensorType { get => sensorType; set => sensorType = value; }
        public ushort VerdorId { get => verdorId; set => verdorId = value; }
        public ushort SensorSubType { get => sensorSubType; set => sensorSubType = value; }
        public uint InstanceId { get => instanceId; set => instanceId = value; }
        public uint LuidFlags { get => luidFlags; set => luidFlags = value; }

        public SmhiSensorLuid()
        { }

        public SmhiSensorLuid(byte[] context)
        {
            Deserialize(context);
        }

        public override string ToString()
        {
            // Uses four hex digits for each 16-bit field and two for each byte field. For example,
            // the values 1, 2, 3, 4 and 5 give "0001000200030405".
            return $"{sensorType:X4}{verdorId:X4}{sensorSubType:X4}{instanceId:X2}{luidFlags:X2}";
        }

        /// <summary>
        /// Example: offset 10 reads fields at 10, 12, 14, 16 and 17, and the method returns with
        /// offset at 18.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            SensorType = BitConverter.ToUInt16(context, offset);
            VerdorId = BitConverter.ToUInt16(context, offset += 2);
            SensorSubType = BitConverter.ToUInt16(context, offset += 2);
            InstanceId = Convert.ToUInt16(context[offset += 2]);
            LuidFlags = Convert.ToUInt16(context[offset += 1]);
            offset += 1;
        }

        public override void Deserialize(byte[] context)
        {
            SensorType = BitConverter.ToUInt16(context, 0);
            VerdorId = BitConverter.ToUInt16(context, 2);
            SensorSubType = BitConverter.ToUInt16(context, 4);
            InstanceId = Convert.ToUInt16(context[6]);
            LuidFlags = Convert.ToUInt16(context[7]);
        }

        public override byte[] Serialize()
        {
            // The buffer length comes from SMHI_BODY_LUID_LENGTH; only its first 8 bytes are
            // written here.
            byte[] ret = new byte[SmhiConstant.SMHI_BODY_LUID_LENGTH];

            Array.Copy(BitConverter.GetBytes(SensorType), 0, ret, 0, 2);
            Array.Copy(BitConverter.GetBytes(VerdorId), 0, ret, 2, 2);
            Array.Copy(BitConverter.GetBytes(SensorSubType), 0, ret, 4, 2);
            // Convert.ToByte throws OverflowException for values above 255, even though the uint
            // setters accept larger values.
            ret[6] = Convert.ToByte(InstanceId);
            ret[7] = Convert.ToByte(LuidFlags);

            return ret;
        }
    }
}
