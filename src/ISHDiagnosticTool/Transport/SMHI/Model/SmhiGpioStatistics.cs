/*
 * Reads a GPIO counter pair, interrupts then writes, as two 16-bit values from a shared byte
 * cursor.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiGpioStatistics : SmhiPackage
    {
        private UInt16 interrupts;

        public UInt16 Interrupts
        {
            get
            {
                return this.interrupts;
            }
            set
            {
                this.interrupts = value;
            }
        }

        private UInt16 writes;
        public UInt16 Writes
        {
            get
            {
                return this.writes;
            }
            set
            {
                this.writes = value;
            }
        }

        public SmhiGpioStatistics(SmhiPackage parent) : base(parent)
        {
        }

        /// <summary>
        /// Consumes 4 bytes: starting at offset 20, it reads interrupts at 20 and writes at 22, and
        /// leaves offset at 24 for the next reader.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            Interrupts = BitConverter.ToUInt16(context, offset);
            offset += SmhiConstant.SMHI_BODY_GPIO_STATISTICS_INTERRUPTS_SIZE;
            Writes = BitConverter.ToUInt16(context, offset);
            offset += SmhiConstant.SMHI_BODY_GPIO_STATISTICS_WRITES_SIZE;
        }
    }

}
