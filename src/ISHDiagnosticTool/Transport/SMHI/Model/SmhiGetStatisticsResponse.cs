/*
 * Reads a statistics reply in one pass over a shared byte cursor. A SmhiStatistics header comes
 * first, then as many port, physical-sensor and virtual-sensor reports as the header's counts
 * give, each report picking up where the previous one stopped. The four members stay null until
 * Deserialize runs.
 */
using System.Collections.Generic;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiGetStatisticsResponse : SmhiPackage
    {
        private SmhiStatistics statistics;
        private List<SmhiSensorPortReport> ports;
        private List<SmhiPhysicalSensorReport> physicalSensors;
        private List<SmhiVirtualSensorReport> virtualSensors;


        public SmhiStatistics Statistics
        {
            get
            {
                return this.statistics;
            }
            set
            {
                this.statistics = value;
            }
        }

        public List<SmhiSensorPortReport> Ports
        {
            get
            {
                return this.ports;
            }
            set
            {
                this.ports = value;
            }
        }

        public List<SmhiPhysicalSensorReport> PhysicalSensors
        {
            get
            {
                return this.physicalSensors;
            }
            set
            {
                this.physicalSensors = value;
            }
        }

        public List<SmhiVirtualSensorReport> VirtualSensors
        {
            get
            {
                return this.virtualSensors;
            }
            set
            {
                this.virtualSensors = value;
            }
        }

        public override void Deserialize(byte[] context, ref int offset)
        {

            // Fresh objects are created on each call, so a second Deserialize does not append to
            // the first result.
            statistics = new SmhiStatistics();
            ports = new List<SmhiSensorPortReport>();
            physicalSensors = new List<SmhiPhysicalSensorReport>();
            virtualSensors = new List<SmhiVirtualSensorReport>();

            // Must run first, because the three loop bounds below come from the counts it reads.
            statistics.Deserialize(context, ref offset);

            // Order matters because the cursor is shared. With PortCount 2 and PhysicalSensorCount
            // 1, two port reports are read, then one physical report starting at the offset the
            // second port report left.
            for (int i = 0; i < statistics.PortCount; i++)
            {
                SmhiSensorPortReport report = new SmhiSensorPortReport();
                report.Deserialize(context, ref offset);
                ports.Add(report);
            }

            for (int i = 0; i < statistics.PhysicalSensorCount; i++)
            {
                SmhiPhysicalSensorReport report = new SmhiPhysicalSensorReport();
                report.Deserialize(context, ref offset);
                physicalSensors.Add(report);
            }

            // On return, offset sits just past the last virtual sensor report, so the caller can
            // continue reading from there.
            for (int i = 0; i < statistics.VirtualSensorCount; i++)
            {
                SmhiVirtualSensorReport report = new SmhiVirtualSensorReport();
                report.Deserialize(context, ref offset);
                virtualSensors.Add(report);
            }
        }
    }
}
