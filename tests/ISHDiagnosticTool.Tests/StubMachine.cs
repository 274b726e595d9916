using System;
using System.IO;
using System.Linq;
using Xunit;

namespace ISHDiagnosticTool.Tests
{
    /// <summary>
    /// No other collection runs at the same time as this one, because ISH_STUB_MACHINE is
    /// process-wide.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class StubMachine : IDisposable
    {
        /// <summary>Tests that share ISH_STUB_MACHINE and the transports' singletons.</summary>
        public const string Name = "Stub machine";
        public const string PhysicalHeci = "AA1DCD67-308F-4DAA-A2B9-2782D4703C5D";
        public const string SmhiClient = "BB579A2E-CC54-4450-B1D0-5E7520DCAD25";
        public const string TraceConfigClient = "1F050626-D505-4E94-B189-535D7DE19CF2";
        public const string TraceCollectClient = "C1CC78B9-B693-4E54-9191-5169CB027C25";

        /// <summary>
        /// Each instance gets a new folder, so tests never see each other's files.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "ish-machine-" + Guid.NewGuid().ToString("N"));

        /// <summary>A machine folder of the stand-in (stubs/win32) with these devices.txt lines.</summary>
        public StubMachine(params string[] devices)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(Path.Combine(Folder, "devices.txt"), devices);
            // Set for the whole process, which is what every transport reads to find the machine
            // folder.
            Environment.SetEnvironmentVariable("ISH_STUB_MACHINE", Folder);
        }

        /// <summary>
        /// Fields are separated by '|'; the parameterless constructor writes this single device.
        /// </summary>
        public const string IshDevice = PhysicalHeci + @"|\\?\pci#ven_8086&dev_9d35#ish|PCI bus 0, device 19, function 0|PCI\VEN_8086&DEV_9D35|Intel(R) Integrated Sensor Solution|3.1.0.3096";

        public StubMachine() : this(IshDevice)
        {
        }

        public void Replies(string client, params byte[][] replies)
        {
            Directory.CreateDirectory(Path.Combine(Folder, client));
            // Replies are numbered from 1.hex, one file per reply in the given order.
            for (int i = 0; i < replies.Length; i++)
                File.WriteAllText(Path.Combine(Folder, client, (i + 1) + ".hex"), Hex(replies[i]));
        }

        public string[] Written(string client)
        {
            // File.ReadAllLines throws if nothing created written.hex.
            return File.ReadAllLines(Path.Combine(Folder, client, "written.hex"));
        }

        public static string Hex(byte[] bytes)
        {
            // For example, bytes 0x70 0 0 0 give "70 00 00 00", with uppercase hex.
            return BitConverter.ToString(bytes).Replace('-', ' ');
        }

        public void Dispose()
        {
            // Removes the whole folder, including files written during the test.
            Directory.Delete(Folder, true);
        }
    }
}
