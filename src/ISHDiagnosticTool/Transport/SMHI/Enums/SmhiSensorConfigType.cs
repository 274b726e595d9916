namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    /// <summary>
    /// PDT Configuration type.
    /// </summary>
    public enum SmhiSensorConfigType
    {
        /// <summary>
        /// Calibration data.
        /// </summary>
        Calibration = 0,
        /// <summary>
        /// I2C config data.
        /// </summary>
        Connectivity,
        /// <summary>
        /// Sensor devices
        /// </summary>
        SensorDevices,
        /// <summary>
        /// All PDT.
        /// </summary>
        FullPdt,
        /// <summary>
        /// Form factor data.
        /// </summary>
        FormFactor
    }
}
