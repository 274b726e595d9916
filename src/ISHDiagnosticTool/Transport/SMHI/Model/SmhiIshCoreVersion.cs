/*
 * Converts a four-part version between an object and bytes. The four 16-bit signed values sit at
 * byte offsets 0, 2, 4 and 6, in host byte order.
 */
using System;
using System.Text;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiIshCoreVersion : ISmhiSerialize
    {
        public Int16 Major;
        public Int16 Minor;
        public Int16 Hotfix;
        public Int16 Build;
        public void Deserialize(byte[] context)
        {
            Major = BitConverter.ToInt16(context, 0);
            Minor = BitConverter.ToInt16(context, 2);
            Hotfix = BitConverter.ToInt16(context, 4);
            Build = BitConverter.ToInt16(context, 6); 
        }

        public byte[] Serialize()
        {
            // The buffer's size comes from SMHI_BODY_ISH_CORE_VERSION_LENGTH, while the copies
            // below write bytes 0–7. A smaller length makes Array.Copy throw, and any bytes past 7
            // stay zero.
            byte[] bytes = new byte[SmhiConstant.SMHI_BODY_ISH_CORE_VERSION_LENGTH];
            Array.Copy(BitConverter.GetBytes(Major), 0, bytes, 0, 2);
            Array.Copy(BitConverter.GetBytes(Minor), 0, bytes, 2, 2);
            Array.Copy(BitConverter.GetBytes(Hotfix), 0, bytes, 4, 2);
            Array.Copy(BitConverter.GetBytes(Build), 0, bytes, 6, 2);
            return bytes;
        }
    }
}
