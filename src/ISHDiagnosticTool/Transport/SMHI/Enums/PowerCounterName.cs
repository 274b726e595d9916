/*
 * Four power counters numbered by position, D0i1 at 0 through D0i3 at 3.
 */
namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    public enum PowerCounterName
    {
        D0i1 = 0,
        D0i1Tcg,
        D0i2,
        D0i3
    };
}
