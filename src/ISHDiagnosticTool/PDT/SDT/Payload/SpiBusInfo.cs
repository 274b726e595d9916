/*
 * Extends BusInfo with an SPI byte that is decoded into two flags.
 */
namespace ISHDiagnosticTool.PDT.SDT.Payload
{
    public class SpiBusInfo : BusInfo
    {
        private byte addtionalValue;
        private bool phase;
        private bool polarity;

        /// <summary>
        /// Setting the byte also sets both flags: bit 0 gives Phase and bit 1 gives Polarity. For
        /// example, 0x02 gives Phase false and Polarity true.
        /// </summary>
        public byte AddtionalValue { get => addtionalValue; set { addtionalValue = value; phase = (addtionalValue & 0x1) != 0; polarity = (addtionalValue & 0x2) != 0; } }
        public bool Phase { get => phase;}
        public bool Polarity { get => polarity; }
    }
}
