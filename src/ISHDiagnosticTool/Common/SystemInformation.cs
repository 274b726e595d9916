/*
 * Reads operating system details and driver information, and finds the PCI address of the sensor
 * hub controller. The OS product name, release and build come from the registry. Driver
 * descriptions and versions come either from WMI's Win32_PnPSignedDriver class or from SetupAPI
 * enumeration through NativeWin32 delegates. The SetupAPI methods open a device information set
 * and walk it by index until enumeration fails. Each destroys the set before every return that
 * follows a successful open. GetDeviceAddress parses each device's location string into bus,
 * device and function numbers, then uses GetDeviceId to check the hardware ID against Constant
 * prefixes.
 */
namespace ISHDiagnosticTool.Common
{
    using System;
    using System.Text;
    using System.Linq;
    using System.Management;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using ISHDiagnosticTool.Transport.SMHI;
    using ISHDiagnosticTool.Common.Enums;

    public class SystemInformation
    {
        /// <summary>
        /// SetupAPI flags: DigcfPresent keeps only devices now present, DigcfAllClasses takes every
        /// setup class, and DigcfDeviceInterface treats the GUID as an interface class.
        /// </summary>
        private const int DigcfPresent = 0x02;
        private const int DigcfAllClasses = 0x04;
        private const int DigcfDeviceInterface = 0x10;
        /// <summary>
        /// OR-ed into FlagsEx so that the compatible driver list, once built, holds the installed
        /// driver, with excluded drivers allowed.
        /// </summary>
        private const uint DiFlagsExInstalledDriver = 0x04000000;
        private const uint DiFlagsExAllowExcludedDrivers = 0x00000800;
        /// <summary>
        /// SPDRP property codes: 1 reads the hardware ID list and 13 the location information
        /// string.
        /// </summary>
        private const uint SpdrpHardwareId = 1;
        private const uint SpdrpLocationInformation = 13;
        /// <summary>
        /// Win32 ERROR_INVALID_DATA. The property readers treat it as "no such property" and go on
        /// instead of aborting.
        /// </summary>
        private const int ErrorInvalidData = 13;
        /// <summary>
        /// Lower-case tokens matched against the lower-cased location string; they also serve as
        /// the keys of the returned address dictionary.
        /// </summary>
        private const string Bus = "bus";
        private const string Device = "device";
        private const string Function = "function";
        /// <summary>
        /// PCI device numbers, as decimal text, at which GetDeviceAddress checks the hardware ID.
        /// Each number has its own set of Constant prefixes.
        /// </summary>
        private const string IshDevice = "17";
        private const string PchDevice = "19";
        private const string IshHostBridgeDevice = "10";

        /// <summary>
        /// The three getters read text values from the same CurrentVersion key through
        /// GetValueFromRegistry, so they share its empty-versus-null results.
        /// </summary>
        public static string GetSystemProductName()
        {
            return GetValueFromRegistry(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName");
        }

        public static string GetSystemReleaseId()
        {
            return GetValueFromRegistry(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ReleaseId");
        }

        public static string GetSystemBuildNumber()
        {
            return GetValueFromRegistry(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CurrentBuildNumber");
        }

        /// <summary>
        /// Opens the key read-only under HKEY_LOCAL_MACHINE. A missing key gives empty text, while
        /// a missing or non-string value gives null because of the as cast.
        /// </summary>
        private static string GetValueFromRegistry(string key, string valueName)
        {
            var value = string.Empty;
            var regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(key);
            if (regKey != null)
            {
                value = regKey.GetValue(valueName) as string;
                regKey.Close();
            }

            return value;
        }

        /// <summary>
        /// Returns the first compatible driver's description and version for a device exposing the
        /// interface GUID. The outer loop keeps going after a hit, so the pair from the last device
        /// that yields a driver wins. Returns null when no device yields one.
        /// </summary>
        public static KeyValuePair<string, string>? GetDriverVersionByDeviceInterfaceGuid(string strGuid)
        {
            KeyValuePair<string, string>? driverInfo = null;
            // Throws FormatException for text that is not a GUID, and ArgumentNullException for
            // null, before any handle is opened.
            var guid = new Guid(strGuid);
            var flags = DigcfDeviceInterface | DigcfPresent;
            // Flags 0x10 | 0x02 = 0x12 select present devices by interface class; the null machine
            // name targets the local computer.
            var hDevInfo = NativeWin32.SetupDiGetClassDevsEx.Invoke(ref guid, null, IntPtr.Zero, flags, IntPtr.Zero, null, IntPtr.Zero);
            if (hDevInfo == NativeWin32.INVALID_HANDLE_VALUE)
            {
                return null;
            }

            var devInfoData = new NativeWin32.SP_DEVINFO_DATA();
            // cbSize must equal the marshalled struct size before SetupAPI fills the structure, or
            // the calls reject the buffer.
            devInfoData.cbSize = Marshal.SizeOf(devInfoData);
            devInfoData.ClassGuid = Guid.Empty;
            devInfoData.DevInst = IntPtr.Zero;
            devInfoData.Reserved = UIntPtr.Zero;
            var index = 0;
            // Enumeration fails once index passes the last device, which ends the walk. The index
            // advances whether or not a driver was read.
            while (NativeWin32.SetupDiEnumDeviceInfo.Invoke(hDevInfo, index, ref devInfoData) > 0)
            {
                NativeWin32.SP_DEVINSTALL_PARAMS devInstallParams = new NativeWin32.SP_DEVINSTALL_PARAMS();
                devInstallParams.cbSize = Marshal.SizeOf(devInstallParams);
                // The order matters. Install params are read, FlagsEx is widened, and the params
                // are written back before the list is built. Without the write-back, the list
                // would be built with the default flags.
                if (NativeWin32.SetupDiGetDeviceInstallParams.Invoke(hDevInfo, ref devInfoData, ref devInstallParams))
                {
                    devInstallParams.FlagsEx |= DiFlagsExInstalledDriver | DiFlagsExAllowExcludedDrivers;
                    if (NativeWin32.SetupDiSetDeviceInstallParams.Invoke(hDevInfo, ref devInfoData, ref devInstallParams))
                    {
                        if (NativeWin32.SetupDiBuildDriverInfoList.Invoke(hDevInfo, ref devInfoData, NativeWin32.DriverType.SPDIT_COMPATDRIVER))
                        {
                            var drvInfoData = new NativeWin32.SP_DRVINFO_DATA();
                            drvInfoData.cbSize = Marshal.SizeOf(drvInfoData);
                            var drvIndex = 0u;
                            // Only driver index 0 is read: the body records it and breaks, so
                            // drvIndex stays 0.
                            while (NativeWin32.SetupDiEnumDriverInfo.Invoke(hDevInfo, ref devInfoData, NativeWin32.DriverType.SPDIT_COMPATDRIVER, drvIndex, ref drvInfoData))
                            {
                                driverInfo = new KeyValuePair<string, string>(drvInfoData.Description, drvInfoData.Version.ToString());
                                break;
                            }
                        }
                    }
                }

                index++;
            }

            NativeWin32.SetupDiDestroyDeviceInfoList.Invoke(hDevInfo);
            return driverInfo;
        }

        /// <summary>
        /// Walks present devices of every class and, within each, their compatible drivers, looking
        /// for a description exactly equal to name (ordinal, case-sensitive). A match on a later
        /// device overwrites an earlier one. Null means no description matched.
        /// </summary>
        public static KeyValuePair<string, string>? GetDriverVersionByDeviceName(string name)
        {
            KeyValuePair<string, string>? driverInfo = null;
            var flags = DigcfAllClasses | DigcfPresent;
            // With no class GUID, flags 0x04 | 0x02 = 0x06 ask for present devices of every setup
            // class.
            var hDevInfo = NativeWin32.SetupDiGetClassDevs.Invoke(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, (uint)flags);
            if (hDevInfo == NativeWin32.INVALID_HANDLE_VALUE)
            {
                return driverInfo;
            }

            var devInfoData = new NativeWin32.SP_DEVINFO_DATA();
            devInfoData.cbSize = Marshal.SizeOf(devInfoData);
            devInfoData.ClassGuid = Guid.Empty;
            devInfoData.DevInst = IntPtr.Zero;
            devInfoData.Reserved = UIntPtr.Zero;
            var index = 0;
            while (NativeWin32.SetupDiEnumDeviceInfo.Invoke(hDevInfo, index, ref devInfoData) > 0)
            {
                NativeWin32.SP_DEVINSTALL_PARAMS devInstallParams = new NativeWin32.SP_DEVINSTALL_PARAMS();
                devInstallParams.cbSize = Marshal.SizeOf(devInstallParams);
                if (NativeWin32.SetupDiGetDeviceInstallParams.Invoke(hDevInfo, ref devInfoData, ref devInstallParams))
                {
                    devInstallParams.FlagsEx |= DiFlagsExInstalledDriver | DiFlagsExAllowExcludedDrivers;
                    if (NativeWin32.SetupDiSetDeviceInstallParams.Invoke(hDevInfo, ref devInfoData, ref devInstallParams))
                    {
                        if (NativeWin32.SetupDiBuildDriverInfoList.Invoke(hDevInfo, ref devInfoData, NativeWin32.DriverType.SPDIT_COMPATDRIVER))
                        {
                            var drvInfoData = new NativeWin32.SP_DRVINFO_DATA();
                            drvInfoData.cbSize = Marshal.SizeOf(drvInfoData);
                            uint drvIndex = 0;
                            // drvIndex rises only on a mismatch. A match breaks out, and failure
                            // past the last driver ends the loop.
                            while (NativeWin32.SetupDiEnumDriverInfo.Invoke(hDevInfo, ref devInfoData, NativeWin32.DriverType.SPDIT_COMPATDRIVER, drvIndex, ref drvInfoData))
                            {
                                if (drvInfoData.Description == name)
                                {
                                    driverInfo = new KeyValuePair<string, string>(drvInfoData.Description, drvInfoData.Version.ToString());
                                    break;
                                }

                                drvIndex++;
                            }
                        }
                    }
                }

                index++;
            }

            NativeWin32.SetupDiDestroyDeviceInfoList.Invoke(hDevInfo);
            return driverInfo;
        }

        /// <summary>
        /// Doubles each backslash, then puts a backslash before each double quote, so the name fits
        /// inside a double-quoted WQL string; for example, a"b becomes a\"b. Backslashes go first,
        /// or the escapes added for quotes would be doubled too. LIKE wildcards % and _ are left as
        /// they are. Null stays null, which string.Format renders as empty text.
        /// </summary>
        private static string EscapeWql(string value)
        {
            return value == null ? null : value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Uses LIKE, so % and _ in deviceName act as wildcards. Returns the DeviceID of the first
        /// matching entry only, and null when nothing matches or that first entry has no DeviceID.
        /// </summary>
        public static string GetDriverDeviceIdByWmi(string deviceName)
        {
            string deviceId = null;
            string wmiSelect = string.Format("Select * from Win32_PnPSignedDriver where DeviceName Like \"{0}\"", EscapeWql(deviceName));
            var searcher = new ManagementObjectSearcher(wmiSelect);
            var collection = searcher.Get();
            foreach (ManagementObject queryObj in collection)
            {
                if (queryObj["DeviceID"] == null)
                {
                    queryObj.Dispose();
                    break;
                }

                deviceId = queryObj["DeviceID"].ToString();
                queryObj.Dispose();
                break;
            }

            collection.Dispose();
            searcher.Dispose();
            return deviceId;
        }

        /// <summary>
        /// Same query as GetDriverDeviceIdByWmi, returning the first entry's Description paired
        /// with its DriverVersion. If either is null, the result is null rather than a later entry.
        /// </summary>
        public static KeyValuePair<string, string>? GetDriverVersionByWmi(string deviceName)
        {
            KeyValuePair<string, string>? driverInfo = null;
            string wmiSelect = string.Format("Select * from Win32_PnPSignedDriver where DeviceName Like \"{0}\"", EscapeWql(deviceName));
            var searcher = new ManagementObjectSearcher(wmiSelect);
            var collection = searcher.Get();
            foreach (ManagementObject queryObj in collection)
            {
                if (queryObj["Description"] == null || queryObj["DriverVersion"] == null)
                {
                    queryObj.Dispose();
                    break;
                }

                driverInfo = new KeyValuePair<string, string>(queryObj["Description"].ToString(), queryObj["DriverVersion"].ToString());
                queryObj.Dispose();
                break;
            }

            collection.Dispose();
            searcher.Dispose();
            return driverInfo;
        }

        /// <summary>
        /// The trailing % lets LIKE match any device name that begins with this text.
        /// </summary>
        public static string GetTeeDriverDeviceId()
        {
            return GetDriverDeviceIdByWmi("Intel(R) Integrated Sensor Solution%");
        }

        public static KeyValuePair<string, string>? GetHidPciDriverVersion()
        {
            return GetDriverVersionByWmi("HID PCI Minidriver for ISS");
        }

        /// <summary>
        /// Prefers WMI. When WMI finds nothing, it falls back to SetupAPI with the same text minus
        /// the %, which must then equal a driver description exactly.
        /// </summary>
        public static KeyValuePair<string, string>? GetTeeDriverVersion()
        {
            KeyValuePair<string, string>? driverInfo = GetDriverVersionByWmi("Intel(R) Integrated Sensor Solution%");
            if (!driverInfo.HasValue)
            {
                driverInfo = GetDriverVersionByDeviceName("Intel(R) Integrated Sensor Solution");
            }

            return driverInfo;
        }

        public static KeyValuePair<string, string>? GetIshBusDriverVersion()
        {
            return GetDriverVersionByWmi("ISS Dynamic Bus Enumerator");
        }

        /// <summary>
        /// Calls GetDeviceAddress and discards its result, so StatusOk comes back whether or not an
        /// address is found. Exceptions from the scan still propagate.
        /// </summary>
        public static ISHStatus GetISHStatus()
        {
            GetDeviceAddress();
            return ISHStatus.StatusOk;
        }

        /// <summary>
        /// Returns bus, device and function for the first present device whose PCI device number
        /// and hardware ID prefix both match. Returns null when the set cannot be opened, when none
        /// match, or when reading a location fails with an error other than ERROR_INVALID_DATA.
        /// </summary>
        public static Dictionary<string, string> GetDeviceAddress()
        {
            //get the ish and pch address from drivers.
            var flags = DigcfAllClasses | DigcfPresent;
            var hDevInfo = NativeWin32.SetupDiGetClassDevs.Invoke(IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, (uint)flags);
            if (hDevInfo == NativeWin32.INVALID_HANDLE_VALUE)
            {
                return null;
            }

            var devInfoData = new NativeWin32.SP_DEVINFO_DATA();
            devInfoData.cbSize = Marshal.SizeOf(devInfoData);
            devInfoData.ClassGuid = Guid.Empty;
            devInfoData.DevInst = IntPtr.Zero;
            devInfoData.Reserved = UIntPtr.Zero;
            var index = 0;
            while (NativeWin32.SetupDiEnumDeviceInfo.Invoke(hDevInfo, index, ref devInfoData) > 0)
            {
                uint propType;
                // A location longer than 1024 bytes makes the call fail with another error, which
                // ends the whole scan with null.
                const ushort bufferSize = 1024;
                var propBuffer = new byte[bufferSize];
                uint requiredSize;
                // The while acts as an if: ERROR_INVALID_DATA breaks out to the requiredSize
                // check, and any other failure destroys the set and returns null.
                while (!NativeWin32.SetupDiGetDeviceRegistryProperty.Invoke(hDevInfo, ref devInfoData, SpdrpLocationInformation, out propType, propBuffer, bufferSize, out requiredSize))
                {
                    if (Marshal.GetLastWin32Error() == ErrorInvalidData)
                    {
                        break;
                    }
                    NativeWin32.SetupDiDestroyDeviceInfoList.Invoke(hDevInfo);
                    return null;
                }
                if (requiredSize > 0)
                {
                    // Decodes requiredSize bytes, strips trailing NULs and lower-cases the text.
                    // For example, "PCI bus 0, device 19, function 0" becomes "pci bus 0, device
                    // 19, function 0".
                    string propValue = Encoding.UTF8.GetString(propBuffer, 0, Convert.ToInt32(requiredSize)).TrimEnd('\0').ToLower();
                    string bus = string.Empty, device = string.Empty, function = string.Empty;
                    // Only text naming all three parts is parsed. Otherwise bus, device and
                    // function stay empty, and no device number can match.
                    if (propValue.Contains("bus") && propValue.Contains("device") && propValue.Contains("function"))
                    {
                        var addressArray = propValue.Split(',');
                        foreach (var item in addressArray)
                        {
                            var keyValuePair = item.Split(' ');
                            // A segment with fewer than two tokens stops parsing the rest, keeping
                            // the parts already read.
                            if (keyValuePair.Length < 2)
                            {
                                break;
                            }

                            // The second-to-last space-separated token names the part and the last
                            // token is its value. So " device 19" splits into "", "device", "19"
                            // and sets device to "19".
                            if (keyValuePair[keyValuePair.Length - 2] == Bus)
                            {
                                bus = keyValuePair[keyValuePair.Length - 1];
                            }
                            else if (keyValuePair[keyValuePair.Length - 2] == Device)
                            {
                                device = keyValuePair[keyValuePair.Length - 1];
                            }
                            else if (keyValuePair[keyValuePair.Length - 2] == Function)
                            {
                                function = keyValuePair[keyValuePair.Length - 1];
                            }
                        }
                    }

                    // Built fresh for each device and returned only when a device number and an ID
                    // prefix both match.
                    var deviceAddress = new Dictionary<string, string>();
                    // Device 17 is checked against four prefixes, 19 against three and 10 against
                    // one. A matching number with a non-matching ID lets the scan continue to
                    // later devices.
                    if (device == IshDevice)
                    {
                        var deviceId = GetDeviceId(hDevInfo, devInfoData);
                        if (deviceId.StartsWith(Constant.BXTP_ID) || deviceId.StartsWith(Constant.BXTM_ID) || deviceId.StartsWith(Constant.BXT2_ID) || deviceId.StartsWith(Constant.GLK_ID))
                        {
                            deviceAddress.Add(Bus, bus);
                            deviceAddress.Add(Device, device);
                            deviceAddress.Add(Function, function);
                            // The set must be destroyed here because the handle never leaves this
                            // method.
                            NativeWin32.SetupDiDestroyDeviceInfoList.Invoke(hDevInfo);
                            return deviceAddress;
                        }
                    }
                    else if (device == PchDevice)
                    {
                        var deviceId = GetDeviceId(hDevInfo, devInfoData);
                        if (deviceId.StartsWith(Constant.SKL_ID) || deviceId.StartsWith(Constant.KBL_ID) || deviceId.StartsWith(Constant.CNL_ID))
                        {
                            deviceAddress.Add(Bus, bus);
                            deviceAddress.Add(Device, device);
                            deviceAddress.Add(Function, function);
                            NativeWin32.SetupDiDestroyDeviceInfoList.Invoke(hDevInfo);
                            return deviceAddress;
                        }
                    }
                    else if (device == IshHostBridgeDevice)
                    {
                        var deviceId = GetDeviceId(hDevInfo, devInfoData);
                        if (deviceId.StartsWith(Constant.CHT_ID))
                        {
                            deviceAddress.Add(Bus, bus);
                            deviceAddress.Add(Device, device);
                            deviceAddress.Add(Function, function);
                            NativeWin32.SetupDiDestroyDeviceInfoList.Invoke(hDevInfo);
                            return deviceAddress;
                        }
                    }
                }

                index++;
            }

            NativeWin32.SetupDiDestroyDeviceInfoList.Invoke(hDevInfo);
            return null;
        }

        /// <summary>
        /// Reads the hardware ID and, if the upper-cased text starts with the vendor prefix,
        /// returns the text with that prefix removed. For example,
        /// "PCI\VEN_8086&amp;DEV_ABCD&amp;..." gives "ABCD&amp;...", so callers can use StartsWith
        /// against the Constant IDs. Other vendors and missing data give empty text.
        /// </summary>
        private static string GetDeviceId(IntPtr hDevInfo, NativeWin32.SP_DEVINFO_DATA devInfoData)
        {
            uint propType;
            const ushort bufferSize = 1024;
            var propBuffer = new byte[bufferSize];
            uint requiredSize;
            string vendorDeviceId = @"PCI\VEN_8086&DEV_", deviceId = string.Empty;
            while (!NativeWin32.SetupDiGetDeviceRegistryProperty.Invoke(hDevInfo, ref devInfoData, SpdrpHardwareId, out propType, propBuffer, bufferSize, out requiredSize))
            {
                if (Marshal.GetLastWin32Error() == ErrorInvalidData)
                {
                    break;
                }

                // Any failure other than ERROR_INVALID_DATA returns empty text at once.
                return string.Empty;
            }

            if (requiredSize > 0)
            {
                // The property is a list of IDs, so the decoded text can hold further entries
                // after the first. Replace also strips the prefix from those later entries, while
                // callers test only the start.
                var value = Encoding.UTF8.GetString(propBuffer, 0, Convert.ToInt32(requiredSize)).ToUpper();
                if (value.StartsWith(vendorDeviceId))
                {
                    deviceId = value.Replace(vendorDeviceId, "");
                }
            }

            return deviceId;
        }
    }
}
