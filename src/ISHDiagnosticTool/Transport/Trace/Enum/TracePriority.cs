namespace ISHDiagnosticTool.Transport.Trace.Enum
{
    /// <summary>
    /// Trace priority.
    /// </summary>
    public enum TracePriority : byte
    {
        /// <summary>
        /// System unusable.
        /// </summary>
        Emergency = 0,

        /// <summary>
        /// Immediate action required.
        /// </summary>
        Alert,

        /// <summary>
        /// Critical conditions.
        /// </summary>
        Critical,

        /// <summary>
        /// Error condition.
        /// </summary>
        Error,

        /// <summary>
        /// Warning condition.
        /// </summary>
        Warning,

        /// <summary>
        /// Normal notice conditions.
        /// </summary>
        Notice,

        /// <summary>
        /// Informational.
        /// </summary>
        Info,

        /// <summary>
        /// Debug.
        /// </summary>
        Debug
    }
}
