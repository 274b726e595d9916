namespace ISHDiagnosticTool.Transport.Trace.Enum
{
    /// <summary>
    /// Trace mode.
    /// </summary>
    public enum TraceMode : byte
    {
        /// <summary>
        /// Enabled the target interface.
        /// </summary>
        BufferEnabled = 0x1,

        /// <summary>
        /// Enable cyclic mode.
        /// </summary>
        BufferCyclic = 0x2,

        /// <summary>
        /// Block next interrupt.
        /// </summary>
        BlockThread = 0x8,

        /// <summary>
        /// Disable auto flush mode on next.
        /// </summary>
        AutoFlushDisabled = 0x40,

        /// <summary>
        /// Enabled the index mode.
        /// </summary>
        IndexMode = 0x80
    }
}
