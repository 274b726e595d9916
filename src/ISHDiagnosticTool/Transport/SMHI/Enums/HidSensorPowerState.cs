/*
 * Byte-sized power states starting at 1, so PowerOff is 6 and zero matches no member.
 */
namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    public enum HidSensorPowerState : byte
    {
        Undefined = 1,
        D0FullPower,
        D1LowPower,
        D2StandbyWithWake,
        D3SleepWithWake,
        PowerOff
    }
}
