/*
 * Payload information kinds with fixed codes: Bus 0, Gpio 1, Calibration 2.
 */
namespace ISHDiagnosticTool.PDT.Utils
{
    public enum PayloadInfoId
    {
        Bus = 0,
        Gpio = 1,
        Calibration = 2,
    }
}
