/*
 * Sensor categories numbered by position, Physical 0 through Port 3.
 */
namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    /// <summary>
    /// Sensor category.
    /// </summary>
    internal enum SensorCategory
    {
        Physical = 0,
        Virtual,
        Reporter,
        Port
    }
}
