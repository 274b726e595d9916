namespace ISHDiagnosticTool.Common.Enums
{
    /// <summary>
    /// Heci type.
    /// </summary>
    public enum HeciType
    {
        /// <summary>
        /// Zero is the default value, so an unset HeciType reads as Unknown.
        /// </summary>
        Unknown = 0x00,
        PhysicalHeci,
        SimulatedHeci
    }
}
