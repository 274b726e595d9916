/*
 * Decodes one peripheral configuration record of fixed size, set by Root.PeripheralConfigSize. It
 * reads a 32-bit value and a variable-length GPIO configuration, then skips any remaining bytes.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiPeripheralConfig : SmhiPackage
    {
        private UInt32 pmctl;
        private SmhiPeripheralGpioConfig gpio;


        public UInt32 Pmctl
        {
            get { return pmctl; }
            set { pmctl = value; }
        }

        public SmhiPeripheralGpioConfig Gpio
        {
            get { return gpio; }
            set { gpio = value; }
        }

        public SmhiPeripheralConfig(SmhiPackage parent):base(parent)
        {
        }
        public override void Deserialize(byte[] context, ref int offset)
        {
            gpio = new SmhiPeripheralGpioConfig(this);
            int offsetTmp = offset;
            pmctl = BitConverter.ToUInt32(context,offset);
            offset += 4;
            gpio.Deserialize(context,ref offset);
            // Moves offset to the end of the fixed-size slot. Example: with size 64, start 100 and
            // offset 130 after the GPIO part, offset becomes 164. The result is start plus
            // PeripheralConfigSize even when the GPIO part read beyond it.
            offset += Root.PeripheralConfigSize- (offset- offsetTmp);
        }
    }
}
