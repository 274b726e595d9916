/*
 * Reads a heap size pair, original then current, as two 32-bit values from a shared byte cursor.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiHeapStatistics : SmhiPackage
    {
        private UInt32 originalSize;
        private UInt32 currentSize;

        public UInt32 OriginalSize
        {
            get
            {
                return this.originalSize;
            }
            set
            {
                this.originalSize = value;
            }
        }
        public UInt32 CurrentSize
        {
            get
            {
                return this.currentSize;
            }
            set
            {
                this.currentSize = value;
            }
        }

        public SmhiHeapStatistics(SmhiPackage parent) : base(parent)
        {
        }

        /// <summary>
        /// Consumes 8 bytes, advancing the caller's offset by 4 after each value, so a start at
        /// offset 0 ends at 8 for the next package.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            OriginalSize = System.BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HEAP_STATISTICS_ORIGINAL_SIZE_SIZE;
            CurrentSize = System.BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HEAP_STATISTICS_CURRENT_SIZE_SIZE;

        }
    }
}
