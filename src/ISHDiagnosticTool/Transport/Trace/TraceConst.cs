namespace ISHDiagnosticTool.Transport.Trace
{
    /// <summary>
    /// Number bases for Convert.ToString.
    /// </summary>
    public class TraceConst
    {
        /// <summary>
        /// The bases accepted by Convert.ToString(value, toBase), which takes 2, 8, 10 or 16.
        /// </summary>
        public const int DECIMAL = 10;
        public const int OCTAL = 8;
        public const int HEXA_DECIMAL = 16;
    }
}
