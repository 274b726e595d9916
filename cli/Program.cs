/*
 * Prints operating system, driver, device address and ISH status details, then talks to the ISH
 * over three HECI transports in turn: SMHI, trace configuration and trace collection. Each
 * transport is connected, used and disconnected before the next one is opened, and a failed
 * connection skips only that section, except for trace collection, which ends the run. SMHI
 * commands go through Request, which adds the request header and hands back only the reply body.
 * The trace log is read message by message until a read returns null.
 */
using System;
using System.Linq;
using ISHDiagnosticTool.Common;
using ISHDiagnosticTool.Common.Enums;
using ISHDiagnosticTool.Transport;
using ISHDiagnosticTool.Transport.SMHI;
using ISHDiagnosticTool.Transport.SMHI.Enums;
using ISHDiagnosticTool.Transport.SMHI.Model;
using ISHDiagnosticTool.Transport.Trace;
using ISHDiagnosticTool.Transport.Trace.Enum;
using ISHDiagnosticTool.Transport.Trace.Model;

namespace ISHDiagnosticTool.Cli
{
    /// <summary>
    /// Runs the diagnostics: system information, SMHI versions, sensor configuration and statistics,
    /// the trace configuration, then the trace log until no message arrives.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            Console.WriteLine("OS: {0}, release {1}, build {2}", SystemInformation.GetSystemProductName(),
                              SystemInformation.GetSystemReleaseId(), SystemInformation.GetSystemBuildNumber());
            // The driver lookup yields an optional key/value pair, and both parts are printed
            // separated by a space.
            var teeDriver = SystemInformation.GetDriverVersionByDeviceInterfaceGuid(Constant.DRIVER_TEE_GUID);
            Console.WriteLine("TEE driver: " + (teeDriver.HasValue ? teeDriver.Value.Key + " " + teeDriver.Value.Value : "not found"));
            var address = SystemInformation.GetDeviceAddress();
            // When an address is found, each key/value pair is printed as "key value", and the
            // pairs are joined with commas.
            Console.WriteLine("ISH device address: " + (address == null ? "not found" : string.Join(", ", address.Select(a => a.Key + " " + a.Value))));
            Console.WriteLine("ISH status: " + SystemInformation.GetISHStatus());

            var smhi = SmhiTransport.GetInstance(HeciType.PhysicalHeci);
            // If the SMHI connection fails, none of the four SMHI requests is sent and Disconnect
            // is not called, but the trace sections below still run.
            if (!smhi.Connect())
            {
                Console.WriteLine("SMHI: cannot connect");
            }
            else
            {
                // GetVersion and GetFdkVersion send an empty body, so the written buffer is the
                // SMHI header alone.
                var reply = Request(smhi, SmhiCommand.GetVersion, new byte[0]);
                if (reply != null)
                {
                    var version = new SmhiIshCoreVersion();
                    // Request has already removed the header, so deserialization starts at the
                    // first byte of the body.
                    version.Deserialize(reply);
                    Console.WriteLine("ISH core version: {0}.{1}.{2}.{3}", version.Major, version.Minor, version.Hotfix, version.Build);
                }

                reply = Request(smhi, SmhiCommand.GetFdkVersion, new byte[0]);
                if (reply != null)
                {
                    var version = new SmhiFdkVersion();
                    version.Deserialize(reply);
                    Console.WriteLine("FDK version: {0}.{1}.{2}.{3}", version.Major, version.Minor, version.Hotfix, version.Build);
                }

                // This request carries a serialized body that selects the SensorDevices
                // configuration type. Product and vendor ids are printed as four uppercase hex
                // digits, so 418 prints as 01A2.
                reply = Request(smhi, SmhiCommand.GetSensorConf, new SmhiGetSensorConfig { ConfigType = SmhiSensorConfigType.SensorDevices }.Serialize());
                if (reply != null)
                {
                    var config = new SmhiGetSensorConfigResponse();
                    config.Deserialize(reply);
                    foreach (var device in config.Devices)
                        Console.WriteLine("Device {0:X4} of vendor {1:X4}, sensors: {2}", device.ProductId, device.VendorId, string.Join(", ", device.LuidList));
                }

                reply = Request(smhi, SmhiCommand.GetStat, new byte[0]);
                if (reply != null)
                {
                    // Unlike the other replies, the statistics body is read through the SmhiBody
                    // wrapper with an explicit offset that starts at zero.
                    var body = new SmhiBody<SmhiGetStatisticsResponse>();
                    int offset = 0;
                    body.Deserialize(reply, ref offset);
                    var statistics = body.Body;
                    var counts = statistics.Statistics;
                    Console.WriteLine("Statistics: {0} user apps, {1} SRAM banks, {2} GPIO, {3} I2C, {4} IPC, {5} HECI clients, {6} MCTP, {7} UART, {8} ports, {9} physical and {10} virtual sensors",
                                      counts.UserAppCount, counts.SramBanksCount, counts.GpioCount, counts.I2cCount, counts.IpcCount, counts.HeciClientCount,
                                      counts.MctpCount, counts.UartDeviceCount, counts.PortCount, counts.PhysicalSensorCount, counts.VirtualSensorCount);
                    foreach (var port in statistics.Ports)
                        Console.WriteLine("Port {0}: {1}, interval {2}", port.Luid, port.State, port.Interval);
                    foreach (var sensor in statistics.PhysicalSensors)
                        Console.WriteLine("Physical sensor {0}: {1}, interval {2}", sensor.Luid, sensor.State, sensor.Interval);
                    foreach (var sensor in statistics.VirtualSensors)
                        Console.WriteLine("Virtual sensor {0}: {1}, interval {2}", sensor.Luid, sensor.State, sensor.Interval);
                }
                smhi.Disconnect();
            }

            var traceConfig = TraceConfigTransport.GetInstance(HeciType.PhysicalHeci);
            if (!traceConfig.Connect())
            {
                Console.WriteLine("Trace configuration: cannot connect");
            }
            else
            {
                // A failed Write leaves data null without a Read. The reply is reported as missing
                // when data is null, as its status when the header is not Success, and only
                // otherwise are the nested configuration fields printed.
                byte[] data = traceConfig.Write(new TraceHeader { Command = TraceConfigCommand.GetConfig }.Serialize()) ? traceConfig.Read() : null;
                var message = new TraceMessage<TraceConfig>();
                message.Deserialize(data);
                if (data == null)
                    Console.WriteLine("GetConfig: no reply");
                else if (message.Header.Status != TraceConfigStatus.Success)
                    Console.WriteLine("GetConfig: " + message.Header.Status);
                else
                    Console.WriteLine("Trace: interface {0}, mode {1}, buffer size {2}, lowest priority {3}", message.Body.Body.TraceInterface,
                                      message.Body.Body.TraceMode, message.Body.Body.BufferSize, message.Body.Body.LowestPriority);
                traceConfig.Disconnect();
            }

            var traceCollect = TraceCollectTransport.GetInstance(HeciType.PhysicalHeci);
            if (!traceCollect.Connect())
            {
                Console.WriteLine("Trace collection: cannot connect");
                // Trace collection is the last step, so a failed connection ends Main here.
                return;
            }
            byte[] log;
            // Each Read result is one log buffer, and the loop stops at the first null.
            while ((log = traceCollect.Read()) != null)
            {
                var message = new TraceLogMessage();
                int offset = 0;
                // The offset is reset to zero for every buffer, so each buffer is parsed on its
                // own.
                message.Deserialize(log, ref offset);
                // The catalog parser turns the log message into text, and trailing whitespace is
                // trimmed so only WriteLine's own newline ends the line.
                Console.WriteLine(TraceCatalogParser.GetInstance().GetMessage(message).TrimEnd());
            }
            traceCollect.Disconnect();
        }

        /// <summary>
        /// Writes an SMHI command with its body and reads the reply; returns the reply's body, or null,
        /// saying why, where there is no reply or its status is not Success.
        /// </summary>
        private static byte[] Request(HeciTransportBase transport, SmhiCommand command, byte[] body)
        {
            // The serialized header carrying the command is followed by the body bytes, and a Read
            // is attempted only if the Write succeeded.
            byte[] reply = transport.Write(new SmhiHeader { Command = command }.Serialize().Concat(body).ToArray()) ? transport.Read() : null;
            var header = new SmhiHeader();
            if (reply != null)
                header.Deserialize(reply);
            if (reply == null || header.Status != SmhiStatus.Success)
            {
                Console.WriteLine("{0}: {1}", command, reply == null ? "no reply" : header.Status.ToString());
                return null;
            }
            // The first SMHI_HEADER_LENGTH bytes are dropped, so a reply no longer than the header
            // gives an empty array rather than null.
            return reply.Skip(SmhiConstant.SMHI_HEADER_LENGTH).ToArray();
        }
    }
}
