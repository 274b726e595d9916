using System;
using System.Linq;
using ISHDiagnosticTool.Transport.SMHI.Enums;
using ISHDiagnosticTool.Transport.SMHI.Model;
using Xunit;

namespace ISHDiagnosticTool.Tests
{
    public class SmhiTests
    {
        /// <summary>
        /// Every reply starts with a 4-byte header, and the body parsers take only the bytes after
        /// it.
        /// </summary>
        private static byte[] Body(byte[] reply)
        {
            return reply.Skip(4).ToArray();
        }

        [Fact]
        public void HeaderPacksCommandAndFlagBits()
        {
            // GetStat alone gives byte 0x70. A response sets bit 7 of byte 0 and HasNext sets bit
            // 0 of byte 1, so GetNext becomes 0x92 0x01.
            Assert.Equal(new byte[] { 0x70, 0, 0, 0 }, new SmhiHeader { Command = SmhiCommand.GetStat }.Serialize());
            Assert.Equal(new byte[] { 0x92, 0x01, 0, 0 },
                         new SmhiHeader { Command = SmhiCommand.GetNext, IsResponse = true, HasNext = true }.Serialize());

            var header = new SmhiHeader();
            // 0x84 is GetSensorConf with the response bit, and byte 3 holds the status.
            header.Deserialize(new byte[] { 0x84, 0x01, 0, 2 });
            Assert.Equal(SmhiCommand.GetSensorConf, header.Command);
            Assert.True(header.IsResponse);
            Assert.True(header.HasNext);
            Assert.Equal(SmhiStatus.Failure, header.Status);
        }

        [Fact]
        public void VersionRepliesParse()
        {
            // 0x81 is GetVersion with the response bit; the body is major, minor, hotfix and build
            // as 16-bit values.
            var reply = new Bytes().U8(0x81, 0, 0, 0).U16(5).U16(4).U16(3).U16(1234).ToArray();
            var header = new SmhiHeader();
            header.Deserialize(reply);
            var core = new SmhiIshCoreVersion();
            core.Deserialize(Body(reply));
            Assert.Equal(SmhiCommand.GetVersion, header.Command);
            Assert.Equal(new short[] { 5, 4, 3, 1234 }, new[] { core.Major, core.Minor, core.Hotfix, core.Build });

            var fdk = new SmhiFdkVersion();
            fdk.Deserialize(new Bytes().U16(1).U16(2).U16(3).U16(456).ToArray());
            Assert.Equal(new short[] { 1, 2, 3, 456 }, new[] { fdk.Major, fdk.Minor, fdk.Hotfix, fdk.Build });
        }

        [Fact]
        public void SensorConfigRequestAndReply()
        {
            var request = new SmhiGetSensorConfig { ConfigType = SmhiSensorConfigType.SensorDevices, Flags = 1 };
            request.Luid.SensorType = 0x73;
            request.Luid.VerdorId = 0x8086;
            // The 10-byte LUID, then Flags (1), then the config type byte.
            Assert.Equal(new Bytes().Luid(0x73, 0x8086, 0, 0).U8(1, 2).ToArray(), request.Serialize());

            // The last header byte of each device, 2 and then 1, matches the number of LUIDs that
            // follow it.
            var reply = new Bytes().U8(0x84, 0, 0, 0).U32(44).U8(2, 0)
                .U16(12 + 16).U16(0x1234).U16(0x8086).U16(1).U16(0).U8(0, 2)
                .Luid(0x73, 0x8086, 0, 1).Luid(0x76, 0x8086, 0, 1)
                .U16(12 + 8).U16(0x5678).U16(0x8087).U16(1).U16(0).U8(0, 1)
                .Luid(0x83, 0x8087, 0, 2).ToArray();
            var response = new SmhiGetSensorConfigResponse();
            response.Deserialize(Body(reply));

            Assert.Equal(2u, response.NumberOfDevice);
            Assert.Equal(new[] { 0x1234, 0x5678 }, response.Devices.Select(d => (int)d.ProductId));
            Assert.Equal(new[] { 0x8086, 0x8087 }, response.Devices.Select(d => (int)d.VendorId));
            // A LUID prints as 16 hex digits in field order: type 0x73, vendor 0x8086, subtype 0
            // and instance 1 give "0073808600000100".
            Assert.Equal(new[] { "0073808600000100", "0076808600000100" }, response.Devices[0].LuidList.Select(l => l.ToString()));
            Assert.Equal("0083808700000200", response.Devices[1].LuidList.Single().ToString());
        }

        [Fact]
        public void StatisticsReplyParsesEverySection()
        {
            var message = new SmhiMessage<SmhiGetStatisticsResponse>();
            // 0xF0 is GetStat (0x70) with the response bit set.
            message.Deserialize(new Bytes().U8(0xF0, 0, 0, 0).ToArray().Concat(Bytes.StatisticsBody()).ToArray());
            var response = message.Body.Body;
            var statistics = response.Statistics;
            var kernel = statistics.Kernel;

            Assert.Equal(SmhiCommand.GetStat, message.Header.Command);
            Assert.Equal(SmhiStatisticsFlag.IpapgEn | SmhiStatisticsFlag.Clanton | SmhiStatisticsFlag.DynamicCustomHeciClients, statistics.Flags);
            Assert.Equal(2, kernel.Pm.DstateCounters.Count);
            Assert.Equal(3u, kernel.Pm.PgCounter.Counter);
            Assert.Equal(16u, kernel.Pm.TotalUsedDramPages);
            Assert.Equal(20ul, kernel.Pm.ClkSpeedTscLast);
            Assert.Equal(new uint[] { 0x9000, 0x3000 }, new[] { kernel.Heaps[1].OriginalSize, kernel.Heaps[1].CurrentSize });
            Assert.Equal(8, kernel.Gpio[1].Writes);
            Assert.Equal(2u, kernel.I2c[1].Errors);
            Assert.Equal(new uint[] { 30, 40, 60, 80 }, kernel.Ipc.SelectMany(i => new[] { i.AcksIn, i.AcksOut }));
            Assert.Equal(15u, kernel.Heci.DmaXferReadError);
            Assert.Equal(16, kernel.Heci.Client.Count);
            Assert.Equal(16u, kernel.Heci.Client[15].ClientRequest);
            Assert.Equal(120u, kernel.Mctp[1].BytesOut);
            Assert.Equal(160u, kernel.Uart.Devices[1].BytesOut);
            Assert.Equal(new uint[] { 4, 5 }, statistics.PeripheralConfig.Gpio.Config.Select(c => c.PinId));
            Assert.True(statistics.PeripheralConfig.Gpio.Config[0].IshFunctionAllocate);
            Assert.Equal(6u, statistics.Hid.DmEnunDevices);

            var port = response.Ports.Single();
            Assert.Equal(100000u, port.Interval);
            Assert.Equal(250u, port.Sensitivity);
            Assert.Equal(HidSensorPowerState.D0FullPower, port.PowerState);
            Assert.Equal(HidSensorReportingState.AllEvents, port.ReportingState);

            var physical = response.PhysicalSensors.Single();
            Assert.Equal("0073808600000200", physical.Luid.ToString());
            Assert.Equal(16000u, physical.Interval);
            Assert.Equal(SensorAttributes.EventDriven, physical.Attribute);
            Assert.Equal(123456ul, physical.Statistics.RunningTime);
            Assert.Equal(40u, physical.Statistics.ProcessCounter.Counter);

            var virtualSensor = response.VirtualSensors.Single();
            Assert.Equal(SensorReportingState.NoEvents, virtualSensor.State);
            Assert.Equal(654321ul, virtualSensor.Statisticts.RunningTime);
            Assert.Equal(2, virtualSensor.ReportersCount);
            Assert.Equal("0076808600000100", virtualSensor.Reporters[1].Luid.ToString());
            Assert.Equal(new uint[] { 33, 77 }, virtualSensor.Reporters.Select(r => r.ReportsSent));
        }
    }
}
