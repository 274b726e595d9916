/*
 * Decodes one I2C statistics record: a 12-byte power counter, then three 32-bit unsigned counters,
 * 24 bytes in all, with one shared offset carried through both parts.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiI2cStatistics : SmhiPackage
    {
        private SmhiPowerSingleCounter pm;
        private UInt32 bytesIn;
        private UInt32 bytesOut;
        private UInt32 errors;
        
        public SmhiPowerSingleCounter Pm
        {
            get { return pm; }
            set { pm = value; }
        }

        public uint BytesIn
        {
            get { return bytesIn; }
            set { bytesIn = value; }
        }

        public uint BytesOut
        {
            get { return bytesOut; }
            set { bytesOut = value; }
        }

        public uint Errors
        {
            get { return errors; }
            set { errors = value; }
        }

        public SmhiI2cStatistics(SmhiPackage parent) : base(parent)
        {
        }

        public override void Deserialize(byte[] context, ref int offset)
        {
            pm = new SmhiPowerSingleCounter(this);
            // The power counter advances offset by its own 12 bytes, so BytesIn is read right
            // after it. Example: entering at 0, BytesIn is read at 12 and offset ends at 24.
            pm.Deserialize(context, ref offset);
            bytesIn = BitConverter.ToUInt32(context, offset);
            bytesOut=BitConverter.ToUInt32(context, offset += 4);
            errors = BitConverter.ToUInt32(context, offset += 4);

            offset += 4;
        }
    }
}
