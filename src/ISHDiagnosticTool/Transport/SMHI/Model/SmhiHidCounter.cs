/*
 * Holds six 32-bit unsigned HID request counters, decoded from a 24-byte block of a statistics
 * payload, and advances the caller's offset past that block.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiHidCounter : SmhiPackage
    {
        private UInt32 getHidDescriptor;
        private UInt32 getReportDescriptor;
        private UInt32 getFeatureReport;
        private UInt32 setFeatureReport;
        private UInt32 getInputReport;
        private UInt32 dmEnunDevices;
        
        public UInt32 GetHidDescriptor
        {
            get { return getHidDescriptor; }
            set { getHidDescriptor = value; }
        }

        public UInt32 GetReportDescriptor
        {
            get { return getReportDescriptor; }
            set { getReportDescriptor = value; }
        }

        public UInt32 GetFeatureReport
        {
            get { return getFeatureReport; }
            set { getFeatureReport = value; }
        }

        public UInt32 SetFeatureReport
        {
            get { return setFeatureReport; }
            set { setFeatureReport = value; }
        }

        public UInt32 GetInputReport
        {
            get { return getInputReport; }
            set { getInputReport = value; }
        }

        public UInt32 DmEnunDevices
        {
            get { return dmEnunDevices; }
            set { dmEnunDevices = value; }
        }

        public SmhiHidCounter(SmhiPackage parent) : base(parent)
        {
        }

        /// <summary>
        /// Reads six consecutive UInt32 values in host byte order; entering at offset 40 reads
        /// bytes 40–63 and leaves offset at 64. This record does not read Root, so it decodes the
        /// same way with or without a parent.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            getHidDescriptor = BitConverter.ToUInt32(context, offset);
            getReportDescriptor = BitConverter.ToUInt32(context, offset += 4);
            getFeatureReport = BitConverter.ToUInt32(context, offset += 4);
            setFeatureReport = BitConverter.ToUInt32(context, offset += 4);
            getInputReport = BitConverter.ToUInt32(context, offset += 4);
            dmEnunDevices = BitConverter.ToUInt32(context, offset += 4);

            // The last read left offset at the start of DmEnunDevices, so this step is needed for
            // the next record to begin at the right byte.
            offset += 4;

        }
    }
}
