/*
 * Decodes a GPIO configuration list: a 16-bit pin count, then that many pin records, each
 * advancing the shared offset.
 */
using System;
using System.Collections.Generic;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiPeripheralGpioConfig:SmhiPackage
    {
        private UInt16 gpioPinsNumber;
        private List<SmhiGpioPinConfig> config;

        public UInt16 GpioPinsNumber
        {
            get { return gpioPinsNumber; }
            set { gpioPinsNumber = value; }
        }

        public List<SmhiGpioPinConfig> Config
        {
            get { return config; }
            set { config = value; }
        }

        public SmhiPeripheralGpioConfig(SmhiPackage parent):base (parent)
        {
        }
        public override void Deserialize(byte[] context, ref int offset)
        {
            config = new List<SmhiGpioPinConfig>();
            // The count comes from the payload itself rather than from Root. A count of 0 consumes
            // only these 2 bytes and leaves Config empty.
            gpioPinsNumber =BitConverter.ToUInt16(context,offset);
            offset += 2;
            for (int i = 0; i < gpioPinsNumber; i++)
            {
                var tmp = new SmhiGpioPinConfig(this);
                tmp.Deserialize(context, ref offset);
                config.Add(tmp);
            }
        }
    }
}
