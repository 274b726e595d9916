namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    /// <summary>
    /// Port type.
    /// </summary>
    public enum PortType : byte
    {
        /// <summary>
        /// Byte-backed with explicit values, so a zero byte reads as Cs.
        /// </summary>
        Cs = 0,
        CsPnr = 1
    }
}
