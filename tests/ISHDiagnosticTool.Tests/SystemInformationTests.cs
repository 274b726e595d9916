using System.Collections.Generic;
using ISHDiagnosticTool.Common;
using Microsoft.Win32;
using Xunit;

namespace ISHDiagnosticTool.Tests
{
    /// <summary>
    /// Tests that build a StubMachine share this collection so xUnit runs them one after another,
    /// never in parallel with each other.
    /// </summary>
    [Collection(StubMachine.Name)]
    public class SystemInformationTests
    {
        /// <summary>
        /// Fields are joined with '|': interface GUID, path, location, hardware ID, driver name and
        /// driver version. Every device built here reports version 10.0.17134.1.
        /// </summary>
        private static string Device(string location, string hardwareId, string driver)
        {
            return "{A5DCBF10-6530-11D2-901F-00C04FB951ED}|path|" + location + "|" + hardwareId + "|" + driver + "|10.0.17134.1";
        }

        [Fact]
        public void DriverVersionsByInterfaceAndByName()
        {
            const string usb = "USB xHCI Compliant Host Controller";
            using (new StubMachine(Device("PCI bus 0, device 20, function 0", @"PCI\VEN_8086&DEV_9D2F", usb), StubMachine.IshDevice))
            {
                Assert.Equal(new KeyValuePair<string, string>("Intel(R) Integrated Sensor Solution", "3.1.0.3096"),
                             SystemInformation.GetDriverVersionByDeviceInterfaceGuid(Constant.DRIVER_TEE_GUID));
                Assert.Equal(new KeyValuePair<string, string>(usb, "10.0.17134.1"), SystemInformation.GetDriverVersionByDeviceName(usb));
                // Unknown names and interface GUIDs that no device registers give null, not an
                // empty pair.
                Assert.Null(SystemInformation.GetDriverVersionByDeviceName("No such driver"));
                Assert.Null(SystemInformation.GetDriverVersionByDeviceInterfaceGuid(Constant.DRIVER_TEE_FDK_GUID));
            }
        }

        [Theory]
        [InlineData("17", @"PCI\VEN_8086&DEV_5AA2&SUBSYS_72708086")]
        [InlineData("19", @"PCI\VEN_8086&DEV_9D35&SUBSYS_72708086")]
        [InlineData("10", @"PCI\VEN_8086&DEV_22D8&SUBSYS_72708086")]
        public void DeviceAddressOfTheSensorHub(string device, string hardwareId)
        {
            // Only the third device carries a sensor hub ID. The root device with empty fields and
            // the USB controller must be skipped.
            using (new StubMachine(Device("", "", "Root"), Device("PCI bus 0, device 20, function 0", @"PCI\VEN_8086&DEV_9D2F", "USB"),
                                   Device("PCI bus 1, device " + device + ", function 2", hardwareId, "ISH")))
            {
                // Bus, device and function are taken from the location text and kept as strings.
                // For example, "PCI bus 1, device 17, function 2" gives 1, 17 and 2.
                Assert.Equal(new Dictionary<string, string> { { "bus", "1" }, { "device", device }, { "function", "2" } },
                             SystemInformation.GetDeviceAddress());
            }
        }

        [Fact]
        public void NoDeviceAddressWhereNoIdMatches()
        {
            // Device 19 is the same number the DEV_9D35 case uses, so a null here shows the
            // address is picked by hardware ID, not by location.
            using (new StubMachine(Device("", "", "Root"), Device("PCI bus 0, device 19, function 0", @"PCI\VEN_8086&DEV_9D2F", "USB")))
            {
                Assert.Null(SystemInformation.GetDeviceAddress());
            }
        }

        [Fact]
        public void SystemNameReleaseAndBuildFromTheRegistry()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
            {
                key.SetValue("ProductName", "Windows 10 Pro");
                key.SetValue("ReleaseId", "1803");
                key.SetValue("CurrentBuildNumber", "17134");
                // Each getter reads the value of that name under CurrentVersion; the build number
                // comes from CurrentBuildNumber.
                Assert.Equal("Windows 10 Pro", SystemInformation.GetSystemProductName());
                Assert.Equal("1803", SystemInformation.GetSystemReleaseId());
                Assert.Equal("17134", SystemInformation.GetSystemBuildNumber());
                foreach (var name in new[] { "ProductName", "ReleaseId", "CurrentBuildNumber" }) key.DeleteValue(name);
            }
        }
    }
}
