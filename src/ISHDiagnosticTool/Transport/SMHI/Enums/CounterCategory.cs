/*
 * Six counter groups, numbered by position from Configuration 0 to Sensors 5.
 */
namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    public enum CounterCategory
    {
        Configuration = 0,
        Power,
        Communication,
        Memory,
        Bus,
        Sensors
    }
}
