namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    /// <summary>
    /// Host identification.
    /// </summary>
    public enum PortHost : byte
    {
        /// <summary>
        /// Byte-backed; MCTP is 2 implicitly and zero has no member.
        /// </summary>
        HECI = 1,
        MCTP
    }
}
