/*
 * Decodes one physical sensor report. It reads a sensor identifier record, a one-byte reporting
 * state, three 32-bit values (interval, sensitivity, attributes) and a statistics block, carrying
 * one offset through all of them.
 */
using ISHDiagnosticTool.Transport.SMHI.Enums;
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiPhysicalSensorReport : SmhiPackage
    {
        private SmhiSensorLuid luid;
        private SensorReportingState state;
        private UInt32 interval;
        private UInt32 sensitivity;
        private SensorAttributes attribute;
        private SmhiPhysicalSensorStatistics statistics;

        public SmhiSensorLuid Luid
        {
            get { return luid; }
            set { luid = value; }
        }

        public SensorReportingState State
        {
            get { return state; }
            set { state = value; }
        }

        public UInt32 Sensitivity
        {
            get { return sensitivity; }
            set { sensitivity = value; }
        }

        public SensorAttributes Attribute
        {
            get { return attribute; }
            set { attribute = value; }
        }

        public SmhiPhysicalSensorStatistics Statistics
        {
            get { return statistics; }
            set { statistics = value; }
        }
        public UInt32 Interval
        {
            get{return interval;}
            set{interval = value;}
        }
        /// <summary>
        /// The class declares no constructor, so it is created through SmhiPackage() with Root
        /// null; the decoding here does not use Root.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            luid = new SmhiSensorLuid();
            statistics = new SmhiPhysicalSensorStatistics();
            luid.Deserialize(context,ref offset);
            // The state is one byte cast straight to the enum with no range check, so an unknown
            // value is kept as a plain number. The next read starts one byte later.
            state = (SensorReportingState) context[offset];

            interval = BitConverter.ToUInt32(context,offset+=1);
            sensitivity =BitConverter.ToUInt32(context, offset += 4);
            attribute = (SensorAttributes) BitConverter.ToUInt32(context, offset += 4);
            // After the identifier, 13 bytes are consumed. Example: state at 20, interval at
            // 21–24, sensitivity at 25–28, attributes at 29–32, and the statistics block begins at
            // 33.
            offset += 4;
            statistics.Deserialize(context, ref offset);
        }
    }
}
