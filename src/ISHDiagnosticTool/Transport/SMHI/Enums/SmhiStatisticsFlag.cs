namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    /// <summary>
    /// Device statistics feature flag.
    /// </summary>
    public enum SmhiStatisticsFlag : byte
    {
        /// <summary>
        /// Single-bit values, so several flags can share one byte.
        /// </summary>
        IpapgEn = 1,
        Clanton = 0x02,
        DynamicCustomHeciClients = 0x04
    }
}
