/*
 * Holds string constants for matching drivers and devices as text: driver GUIDs, device ID
 * prefixes, device addresses and platform IDs.
 */
namespace ISHDiagnosticTool.Common
{
    public class Constant
    {
        public const string DRIVER_TEE_FDK_GUID = "b6b00514-397f-4209-a23a-7adc4f6681d0";
        public const string DRIVER_ISH_BUS_FDK_GUID = "F02DB3D6-A7BE-4A09-BBEF-79F466F16E60";
        /// <summary>
        /// Same value as DRIVER_ISH_BUS_FDK_GUID, so a match on one of these strings matches both.
        /// </summary>
        public const string DRIVER_HID_PCI_FDK_GUID = "F02DB3D6-A7BE-4A09-BBEF-79F466F16E60";
        public const string DRIVER_TEE_GUID = "aa1dcd67-308f-4daa-a2b9-2782d4703c5d";
        /// <summary>
        /// The escaped backslash leaves one trailing backslash in each prefix, the separator used
        /// inside Windows device IDs.
        /// </summary>
        public const string HECI_DRIVER_DEVICE_ID_PREFIX_PHYSICAL = "PCI\\";
        public const string HECI_DRIVER_DEVICE_ID_PREFIX_SIMULATED = "ROOT\\";
        public const string CHT_DEVICE_ADDRESS = "10";
        public const string SKL_CNL_DEVICE_ADDRESS = "19";
        public const string BXT_GLK_DEVICE_ADDRESS = "17";

        //Platform
        public const string CHT_ID = "22D8";
        /// <summary>
        /// Kabylake-Y
        /// </summary>
        public const string KBL_ID = "9D35";
        /// <summary>
        /// Skylake-Y
        /// </summary>
        public const string SKL_ID = "A135";
        /// <summary>
        /// Like the platform IDs above, these are four-digit hexadecimal strings, so they are
        /// compared as strings, not as numbers.
        /// </summary>
        public const string BXTP_ID = "5AA2";
        public const string BXTM_ID = "0AA2";
        public const string BXT2_ID = "1AA2";
        public const string CNL_ID = "9DFC";
        public const string GLK_ID = "31A2";
    }
}
