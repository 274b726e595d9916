/*
 * Parses one reporter entry of a virtual sensor report: an 8-byte LUID, a state byte and three
 * 32-bit values, 21 bytes in all. It advances the running offset past them.
 */
using ISHDiagnosticTool.Transport.SMHI.Enums;
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiVirtualSensorReporterReport : SmhiPackage
    {
        private SmhiSensorLuid luid;
        private SensorReportingState state;
        private uint interval;
        private uint sensitivity;
        private uint reportsSent;

        public SmhiSensorLuid Luid { get => luid; set => luid = value; }
        public SensorReportingState State { get => state; set => state = value; }
        public uint Interval { get => interval; set => interval = value; }
        public uint Sensitivity { get => sensitivity; set => sensitivity = value; }
        public uint ReportsSent { get => reportsSent; set => reportsSent = value; }

        public override void Deserialize(byte[] context, ref int offset)
        {
            luid = new SmhiSensorLuid();
            luid.Deserialize(context, ref offset);

            // The state byte sits at the offset the LUID returned; the interval read then moves
            // one byte past it.
            state = (SensorReportingState)context[offset];

            interval = BitConverter.ToUInt32(context, offset += 1);
            sensitivity = BitConverter.ToUInt32(context, offset += 4);
            reportsSent = BitConverter.ToUInt32(context, offset += 4);
            // Moves past reportsSent. For example, an entry starting at 0 ends at 21.
            offset += 4;

        }
    }
}
