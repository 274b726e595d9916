 /*
  * Reads one two-byte GPIO pin entry: a pin id byte, then a byte whose top bit marks allocation
  * and whose low seven bits are kept as reserved.
  */
 using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiGpioPinConfig : SmhiPackage
    {
        private UInt32 pinId;
        public UInt32 PinId
        {
            get
            {
                return this.pinId;
            }
            set
            {
                this.pinId = value;
            }
        }

        private Boolean ishFunctionAllocate;
        public Boolean IshFunctionAllocate
        {
            get
            {
                return this.ishFunctionAllocate;
            }
            set
            {
                this.ishFunctionAllocate = value;
            }
        }

        private Byte reserved;
        public Byte Reserved
        {
            get
            {
                return this.reserved;
            }
            set
            {
                this.reserved = value;
            }
        }

        /// <summary>
        /// The parent package is passed to the base constructor unchanged.
        /// </summary>
        public SmhiGpioPinConfig(SmhiPackage parent) : base(parent)
        {
        }

        public override void Deserialize(byte[] context, ref int offset)
        {
            // The pin id is a single byte widened to 32 bits, so it ranges from 0 to 255.
            PinId = Convert.ToUInt32(context[offset]);
            offset += SmhiConstant.SMHI_BODY_PERIPHERAL_GPIO_PIN_CONFIG_PIN_ID_SIZE;
            // For example, 0x83 gives IshFunctionAllocate true and Reserved 3, while 0x05 gives
            // false and 5.
            IshFunctionAllocate = Convert.ToBoolean(context[offset]&0x80);
            Reserved = Convert.ToByte(context[offset]&0x7f);
            offset += SmhiConstant.SMHI_BODY_PERIPHERAL_GPIO_PIN_CONFIG_RESERVED_SIZE;
        }
    }
}
