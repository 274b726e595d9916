/*
 * Sensor attribute bits held in a uint, plus a byte-sized reporting state numbered from 1. Each
 * attribute member is a distinct single bit, so several can be combined with bitwise OR.
 */
namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    public enum SensorAttributes : uint
    {
        /// <summary>
        /// No member uses bits below 0x40, 0x10000 or 0x100000; StateDriven | EventDriven gives
        /// 0x140.
        /// </summary>
        StateDriven = 0x00000040,
        PrivateProp = 0x00000080,
        EventDriven = 0x00000100,
        WakeFromCs = 0x00000200,
        AlwaysOn = 0x00000400,
        OverrideSensorStrings = 0x00000800,
        PollingMode = 0x00001000,
        SampleAgainThisTick = 0x00002000,
        SampleNextTick = 0x00004000,
        NewData = 0x00008000,
        DataCnt = 0x00020000,
        UdriverOneTimeRead = 0x00040000,
        GsHost = 0x00080000,
        GsMctp = 0x00200000,
        InternalPeriodicActivity = 0x00400000,
    }

    /// <summary>
    /// Port reporting state.
    /// </summary>
    public enum SensorReportingState : byte
    {
        /// <summary>
        /// Starts at 1, so Optional is 4 and a zero byte matches no member.
        /// </summary>
        NoEvents = 1,
        AllEvents,
        Standby,
        Optional
    }
}
