/*
 * Holds a four-part version number and converts it to and from an 8-byte block of four 16-bit
 * values in BitConverter's byte order.
 */
using System;
using System.Text;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiFdkVersion:ISmhiSerialize
    {
        // Shall be same as MAJORVERSION
        public Int16 Major;
        //! Shall be same as MINORVERSION
        public Int16 Minor;
        //! Shall be same as HOTFIXVERSION
        public Int16 Hotfix;
        public Int16 Build;

        public void Deserialize(byte[] context)
        {
            Major = BitConverter.ToInt16(context, 0);
            // A quarter of the 8-byte block is 2 bytes, so Minor sits at offset 2, Hotfix at 4 and
            // Build at 6.
            Minor = BitConverter.ToInt16(context, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4);
            Hotfix = BitConverter.ToInt16(context, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4 * 2);
            Build = BitConverter.ToInt16(context, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4 * 3);
        }

        public byte[] Serialize()
        {
            // The result is always 8 bytes. Each GetBytes result for a 16-bit value is exactly the
            // 2 bytes copied, so no field spills into the next.
            Byte[] context = new Byte[SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH];

            Array.Copy(BitConverter.GetBytes(Major), 0, context, 0, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4);
            Array.Copy(BitConverter.GetBytes(Minor), 0, context, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4);
            Array.Copy(BitConverter.GetBytes(Hotfix), 0, context, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4 * 2, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4);
            Array.Copy(BitConverter.GetBytes(Build), 0, context, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4 * 3, SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH / 4);

            return context;
        }
    }
}
