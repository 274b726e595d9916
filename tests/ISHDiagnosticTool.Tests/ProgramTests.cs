using System;
using System.IO;
using ISHDiagnosticTool.Cli;
using Xunit;

namespace ISHDiagnosticTool.Tests
{
    /// <summary>
    /// Shares the stub-machine collection, so it never runs alongside other tests that use the
    /// environment variable or the console.
    /// </summary>
    [Collection(StubMachine.Name)]
    public class ProgramTests
    {
        [Fact]
        public void RunsEveryStepAgainstTheSampleMachine()
        {
            using (var machine = new StubMachine())
            {
                // Copies the sample tree into the machine folder with the same relative paths; the
                // + 1 also strips the separator after "sample".
                foreach (var file in Directory.GetFiles("sample", "*", SearchOption.AllDirectories))
                {
                    var target = Path.Combine(machine.Folder, file.Substring("sample".Length + 1));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
                var output = new StringWriter();
                var console = Console.Out;
                // Captures what Main prints. The finally block restores the console even when Main
                // throws.
                Console.SetOut(output);
                try
                {
                    Program.Main();
                }
                finally
                {
                    Console.SetOut(console);
                }

                var text = output.ToString();
                Assert.Contains("TEE driver: Intel(R) Integrated Sensor Solution 3.1.0.3096", text);
                Assert.Contains("ISH device address: bus 0, device 19, function 0", text);
                Assert.Contains("ISH core version: 5.4.3.1234", text);
                Assert.Contains("Device 5678 of vendor 8087, sensors: 0041808700000100", text);
                Assert.Contains("Virtual sensor 0083808600000200: AllEvents, interval 20000", text);
                Assert.Contains("Trace: interface Heci, mode 3, buffer size 32, lowest priority Warning", text);
                Assert.EndsWith("IPC link up" + Environment.NewLine, text);
                // The hex lines sent to the SMHI client, in the order they were written.
                Assert.Equal(new[] { "01 00 00 00", "11 00 00 00", "04 00 00 00 00 00 00 00 00 00 00 00 00 02", "70 00 00 00" },
                             machine.Written(StubMachine.SmhiClient));
            }
        }
    }
}
