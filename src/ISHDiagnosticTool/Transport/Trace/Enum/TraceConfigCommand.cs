namespace ISHDiagnosticTool.Transport.Trace.Enum
{
    /// <summary>
    /// Trace config command.
    /// </summary>
    public enum TraceConfigCommand : byte
    {
        /// <summary>
        /// Get config from device.
        /// </summary>
        GetConfig = 0,

        /// <summary>
        /// Set config to device.
        /// </summary>
        SetConfig,

        /// <summary>
        /// Get header from device.
        /// </summary>
        GetHeader,

        /// <summary>
        /// Get statistics from device.
        /// </summary>
        GetStatistics
    }
}
