/*
 * Groups diagnostic results into three observable collections: system information name/value
 * pairs, physical sensors and virtual sensors. Each collection is created with the object, so a
 * reader finds an empty list rather than null. A setter can replace it with any instance, null
 * included. Handlers subscribed to the old instance's CollectionChanged then no longer see
 * changes.
 */
namespace ISHDiagnosticTool.Common.Model
{
    using System;
    using System.Collections.ObjectModel;

    [Serializable]
    public class DiagnosticModel
    {
        private ObservableCollection<SystemInfoModel> systemInfo = new ObservableCollection<SystemInfoModel>();

        public ObservableCollection<SystemInfoModel> SystemInfo
        {
            get { return systemInfo; }
            set { systemInfo = value; }
        }

        private ObservableCollection<PhysicalSensorModel> physicalSensors = new ObservableCollection<PhysicalSensorModel>();

        public ObservableCollection<PhysicalSensorModel> PhysicalSensors
        {
            get { return physicalSensors; }
            set { physicalSensors = value; }
        }

        private ObservableCollection<VirtualSensorModel> virtualSensors = new ObservableCollection<VirtualSensorModel>();

        public ObservableCollection<VirtualSensorModel> VirtualSensors
        {
            get { return virtualSensors; }
            set { virtualSensors = value; }
        }
    }
}
