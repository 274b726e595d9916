/*
 * Names the bus a sensor uses, with explicit codes 0 to 2.
 */
namespace ISHDiagnosticTool.PDT.Utils
{
    public enum BusType
    {
        I2C = 0,
        Uart = 1,
        Spi = 2,
    }
}
