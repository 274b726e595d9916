/*
 * Parses a sensor port report from a running offset. It reads an embedded LUID, a state byte,
 * 32-bit interval and sensitivity values, then two bytes that are each split into nibbles. It
 * consumes 19 bytes and leaves the offset just past them.
 */
using ISHDiagnosticTool.Transport.SMHI.Enums;
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiSensorPortReport : SmhiPackage
    {
        private SmhiSensorLuid luid;
        private SensorReportingState state;
        private uint interval;
        private uint sensitivity;
        private HidSensorPowerState powerState;
        private HidSensorReportingState reportingState;
        private PortType portType;
        private PortHost portHost;

        public SmhiSensorLuid Luid { get => luid; set => luid = value; }
        public SensorReportingState State { get => state; set => state = value; }
        public uint Interval { get => interval; set => interval = value; }
        public uint Sensitivity { get => sensitivity; set => sensitivity = value; }
        public HidSensorPowerState PowerState { get => powerState; set => powerState = value; }
        public HidSensorReportingState ReportingState { get => reportingState; set => reportingState = value; }

        public override void Deserialize(byte[] context, ref int offset)
        {
            luid = new SmhiSensorLuid();
            luid.Deserialize(context, ref offset);

            // The state byte is read at the offset the LUID left; only the following interval read
            // moves past it.
            state = (SensorReportingState)context[offset];
            
            interval = BitConverter.ToUInt32(context, offset += 1);
            sensitivity = BitConverter.ToUInt32(context, offset += 4);

            // The high nibble is the port type and the low nibble is the host, so 0x21 gives type
            // 2 and host 1. The next byte splits the same way into power state and reporting
            // state.
            portType = (PortType)(context[offset += 4] >> 4);
            portHost = (PortHost)(context[offset] & 0b1111);

            powerState = (HidSensorPowerState)(context[offset += 1] >> 4);
            reportingState = (HidSensorReportingState)(context[offset] & 0b1111);
            offset += 1;
        }
    }
}
