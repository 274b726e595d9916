/*
 * Parses a virtual sensor report from a running offset. It reads a LUID, then the state, interval,
 * sensitivity and attribute fields, a 24-byte statistics block, a 16-bit reporter count, and that
 * many reporter records. The offset ends just after the last reporter.
 */
using ISHDiagnosticTool.Transport.SMHI.Enums;
using System;
using System.Collections.Generic;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiVirtualSensorReport : SmhiPackage
    {
        private SmhiSensorLuid luid;
        private SensorReportingState state;
        private uint interval;
        private uint sensitivity;
        private SensorAttributes attribute;
        private SmhiVirtualSensorStatistics statisticts;
        private ushort reportersCount;
        private List<SmhiVirtualSensorReporterReport> reporters;

        public SmhiSensorLuid Luid { get => luid; set => luid = value; }
        public SensorReportingState State { get => state; set => state = value; }
        public uint Sensitivity { get => sensitivity; set => sensitivity = value; }
        public SensorAttributes Attribute { get => attribute; set => attribute = value; }
        public SmhiVirtualSensorStatistics Statisticts { get => statisticts; set => statisticts = value; }
        public ushort ReportersCount { get => reportersCount; set => reportersCount = value; }
        public uint Interval { get => interval; set => interval = value; }
        public List<SmhiVirtualSensorReporterReport> Reporters { get => reporters; set => reporters = value; }

        public override void Deserialize(byte[] context, ref int offset)
        {
            luid = new SmhiSensorLuid();
            statisticts = new SmhiVirtualSensorStatistics();
            // Creates fresh objects on each call, so repeated deserialization never appends to old
            // reporters.
            reporters = new List<SmhiVirtualSensorReporterReport>();

            luid.Deserialize(context, ref offset);

            state = (SensorReportingState)context[offset];

            interval = BitConverter.ToUInt32(context, offset += 1);
            sensitivity = BitConverter.ToUInt32(context, offset += 4);
            attribute = (SensorAttributes)BitConverter.ToUInt32(context, offset += 4);
            // Steps past the 4-byte attributes so that the statistics block starts right after
            // them.
            offset += 4;
            statisticts.Deserialize(context, ref offset);
            // The fixed part is 8+1+4+4+4+24+2 = 47 bytes, and each reporter adds 21. For example,
            // two reporters make 89 bytes in all.
            reportersCount = BitConverter.ToUInt16(context, offset);
            offset += 2;
            // A count of 0 leaves Reporters empty; otherwise the count read, up to 65535, drives
            // the loop directly.
            for (int i = 0; i < reportersCount; i++)
            {
                var reporter = new SmhiVirtualSensorReporterReport();
                reporter.Deserialize(context, ref offset);
                reporters.Add(reporter);
            }
        }
    }
}
