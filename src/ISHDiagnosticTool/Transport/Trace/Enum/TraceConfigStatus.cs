namespace ISHDiagnosticTool.Transport.Trace.Enum
{
    /// <summary>
    /// Operation status.
    /// </summary>
    public enum TraceConfigStatus : byte
    {
        /// <summary>
        /// Success.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Invalid arguments.
        /// </summary>
        InvalidArgs,

        /// <summary>
        /// Invalid configuration.
        /// </summary>
        InvalidConfig,

        /// <summary>
        /// Buffer error.
        /// </summary>
        BufferError,

        /// <summary>
        /// File error.
        /// </summary>
        FileError,

        /// <summary>
        /// DMA error.
        /// </summary>
        DmaError
    }
}
