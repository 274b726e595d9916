namespace ISHDiagnosticTool.Transport.Trace.Enum
{
    /// <summary>
    /// Configuration flag.
    /// </summary>
    public enum TraceConfigFlag : byte
    {
        /// <summary>
        /// Immediately apply.
        /// </summary>
        Volatile = 0x01
    }
}
