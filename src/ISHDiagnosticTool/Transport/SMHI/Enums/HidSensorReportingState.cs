/*
 * Reporting states 1 to 6; each Wake variant sits three above its non-wake counterpart.
 */
namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    public enum HidSensorReportingState
    {
        NoEvents = 1,
        AllEvents,
        ThresholdEvents,
        NoEventsWake,
        AllEventsWake,
        ThresholdEventsWake
    }
}
