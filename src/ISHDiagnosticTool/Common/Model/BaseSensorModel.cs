/*
 * Holds one sensor's descriptive text: name, type, Luid, state, manufacturer and model. Each is a
 * plain string property over its own field, with no validation, so any value, null included, is
 * stored as given. PhysicalSensorModel and VirtualSensorModel reuse these members unchanged.
 */
namespace ISHDiagnosticTool.Common.Model
{
    using System;

    /// <summary>
    /// Needed for runtime serialization. Derived classes must repeat it because
    /// SerializableAttribute is not inherited.
    /// </summary>
    [Serializable]
    public class BaseSensorModel
    {
        private string sensorName;

        public string SensorName
        {
            get { return sensorName; }
            set { sensorName = value; }
        }

        private string sensorType;

        public string SensorType
        {
            get { return sensorType; }
            set { sensorType = value; }
        }

        private string luid;

        public string Luid
        {
            get { return luid; }
            set { luid = value; }
        }

        private string state;

        public string State
        {
            get { return state; }
            set { state = value; }
        }

        private string manufacturer;

        public string Manufacturer
        {
            get { return manufacturer; }
            set { manufacturer = value; }
        }

        private string model;

        public string Model
        {
            get { return model; }
            set { model = value; }
        }
    }
}
