/*
 * Parses one device entry from a sensor configuration reply: a fixed 12-byte header followed by a
 * run of 8-byte sensor LUIDs, each handed to SmhiSensorLuid. The byte-array constructor parses at
 * once, while the parameterless one leaves LuidList null until Deserialize is called.
 */
using System;
using System.Collections.Generic;
using ISHDiagnosticTool.Transport.SMHI.Enums;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiDeviceConfig : ISmhiSerialize
    {
        private UInt16 len;
        private UInt16 productId;
        private UInt16 vendorId;
        private UInt16 hostIdMask;
        private UInt16 reserved;
        private Byte reserved1;
        private UInt32 numberOfSensors;
        private List<SmhiSensorLuid> luidList;


        /// <summary>
        /// Read from the first two bytes; SmhiGetSensorConfigResponse adds it to its read offset to
        /// find the next device.
        /// </summary>
        public UInt16 Len
        {
            get
            {
                return this.len;
            }
            set
            {
                this.len = value;
            }
        }
        public UInt16 ProductId
        {
            get
            {
                return this.productId;
            }
            set
            {
                this.productId = value;
            }
        }
        public UInt16 VendorId
        {
            get
            {
                return this.vendorId;
            }
            set
            {
                this.vendorId = value;
            }
        }
        public UInt16 HostIdMask
        {
            get
            {
                return this.hostIdMask;
            }
            set
            {
                this.hostIdMask = value;
            }
        }
        public UInt16 Reserved
        {
            get
            {
                return this.reserved;
            }
            set
            {
                this.reserved = value;
            }
        }
        public Byte Reserved1
        {
            get
            {
                return this.reserved1;
            }
            set
            {
                this.reserved1 = value;
            }
        }
        public UInt32 NumberOfSensors
        {
            get
            {
                return this.numberOfSensors;
            }
            set
            {
                this.numberOfSensors = value;
            }
        }
        public List<SmhiSensorLuid> LuidList
        {
            get
            {
                return this.luidList;
            }
            set
            {
                this.luidList = value;
            }
        }

        public SmhiDeviceConfig()
        {

        }

        public SmhiDeviceConfig(Byte[] context)
        {
            Deserialize(context);
        }

        public void Deserialize(byte[] context)
        {
            // Header layout: offsets 0 to 9 hold five 16-bit fields, offset 10 a reserved byte and
            // offset 11 the sensor count. A context shorter than 12 bytes throws in this block.
            Len = BitConverter.ToUInt16(context, 0);
            ProductId = BitConverter.ToUInt16(context, 2);
            VendorId = BitConverter.ToUInt16(context, 4);
            HostIdMask = BitConverter.ToUInt16(context, 6);
            Reserved = BitConverter.ToUInt16(context, 8);
            Reserved1 = context[10];
            // The count is a single byte, so it ranges from 0 to 255 even though the property is
            // 32-bit.
            NumberOfSensors = Convert.ToUInt16(context[11]);

            // Rebuilt on each call, so LUIDs from an earlier parse are discarded.
            LuidList = new List<SmhiSensorLuid>();
            for(int i = 0; i < NumberOfSensors; i++)
            {
                // Stops once the i-th LUID would end past the array, so a short context yields
                // fewer entries than NumberOfSensors. With 30 bytes, i=0 ends at 20 and i=1 ends
                // at 28, but i=2 would end at 36 and breaks, leaving two LUIDs.
                if((i+1) * SmhiConstant.SMHI_BODY_LUID_LENGTH + SmhiConstant.SMHI_BODY_DEVICE_CONFIG_HEADER_LENGTH > context.Length)
                {
                    break;
                }
                // Each LUID gets its own 8-byte copy, taken from offset 12 + 8*i.
                Byte[] tempContext = new Byte[SmhiConstant.SMHI_BODY_LUID_LENGTH];                
                Array.Copy(context, i * SmhiConstant.SMHI_BODY_LUID_LENGTH + SmhiConstant.SMHI_BODY_DEVICE_CONFIG_HEADER_LENGTH, tempContext, 0, SmhiConstant.SMHI_BODY_LUID_LENGTH);

                LuidList.Add(new SmhiSensorLuid(tempContext));
            }
        }

        public byte[] Serialize()
        {
            throw new NotImplementedException();
        }
    }
}
