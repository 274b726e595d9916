/*
 * Extends BusInfo with a UART byte whose bit 0 sets EnableCtsRts on assignment. For example, 0x03
 * gives true and 0x02 gives false.
 */
namespace ISHDiagnosticTool.PDT.SDT.Payload
{
    public class UartBusInfo : BusInfo
    {
        private byte addtionalValue;
        private bool enableCtsRts;

        public byte AddtionalValue { get => addtionalValue; set { addtionalValue = value; enableCtsRts = (addtionalValue & 0x1) != 0; } }
        public bool EnableCtsRts { get => enableCtsRts; }
    }
}
