/*
 * Adds nothing to BusInfo and only gives I2C buses their own type.
 */
namespace ISHDiagnosticTool.PDT.SDT.Payload
{
    public class I2CBusInfo : BusInfo
    {
    }
}
