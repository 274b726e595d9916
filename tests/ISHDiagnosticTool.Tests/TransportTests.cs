/*
 * Tests that the SMHI and trace transports exchange bytes with a StubMachine: replies are queued
 * per client with Replies, the transport goes through Connect, Write, Read and Disconnect, and
 * Written returns what was sent as hex strings. The SMHI test checks that a reply split in two
 * parts is read back as one message. The trace tests check that written requests and read replies
 * survive Serialize and Deserialize.
 */
using System.IO;
using System.Linq;
using ISHDiagnosticTool.Common.Enums;
using ISHDiagnosticTool.Transport.SMHI;
using ISHDiagnosticTool.Transport.SMHI.Enums;
using ISHDiagnosticTool.Transport.SMHI.Model;
using ISHDiagnosticTool.Transport.Trace;
using ISHDiagnosticTool.Transport.Trace.Enum;
using ISHDiagnosticTool.Transport.Trace.Model;
using Xunit;

namespace ISHDiagnosticTool.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so the StubMachine set up in each test
    /// never overlaps with another test in the collection.
    /// </summary>
    [Collection(StubMachine.Name)]
    public class TransportTests
    {
        [Fact]
        public void SmhiSessionJoinsTheNextPartOfAReply()
        {
            using (var machine = new StubMachine())
            {
                var transport = SmhiTransport.GetInstance(HeciType.PhysicalHeci);
                // Connect returns false here because no reply is queued yet for the SMHI client;
                // the same call succeeds once Replies has run.
                Assert.False(transport.Connect());

                var body = Bytes.StatisticsBody();
                // The body is split after its first 600 bytes across two replies, and each reply
                // has its own four-byte header.
                machine.Replies(StubMachine.SmhiClient,
                                new byte[] { 0xF0, 0x01, 0, 0 }.Concat(body.Take(600)).ToArray(),
                                new byte[] { 0x92, 0, 0, 0 }.Concat(body.Skip(600)).ToArray());
                Assert.True(transport.Connect());
                Assert.True(transport.Write(new SmhiHeader { Command = SmhiCommand.GetStat }.Serialize()));
                var reply = transport.Read();

                Assert.Equal(new[] { "70 00 00 00", "12 00 00 00" }, machine.Written(StubMachine.SmhiClient));
                // The joined reply keeps a single header: 4 + 600 + (body.Length - 600) bytes, so
                // the second part's header is not in it.
                Assert.Equal(4 + body.Length, reply.Length);
                var message = new SmhiMessage<SmhiGetStatisticsResponse>();
                message.Deserialize(reply);
                Assert.Equal(100000u, message.Body.Body.Ports.Single().Interval);
                Assert.Equal(77u, message.Body.Body.VirtualSensors.Single().Reporters[1].ReportsSent);

                // Both parts have been consumed, so a further Read yields null.
                Assert.Null(transport.Read());
                // A request that the device refuses: the stand-in cannot keep it where written.hex is a folder.
                File.Delete(Path.Combine(machine.Folder, StubMachine.SmhiClient, "written.hex"));
                Directory.CreateDirectory(Path.Combine(machine.Folder, StubMachine.SmhiClient, "written.hex"));
                Assert.False(transport.Write(new SmhiHeader { Command = SmhiCommand.GetVersion }.Serialize()));
                // After Disconnect, IsConnect must report false.
                transport.Disconnect();
                Assert.False(transport.IsConnect);
            }
        }

        [Fact]
        public void TraceConfigWritesSetConfigAndReadsConfig()
        {
            using (var machine = new StubMachine())
            {
                var config = new Bytes().U8(0x80, 40, 0, 0, 0x01, 0, 0, 0, 0x03, 32, 0x04, 0).U16(0xFFFF);
                // Appends 15 zero words after 0xFFFF, 16 words in all; the test checks only the
                // first mask entry.
                for (int i = 1; i < 16; i++) config.U16(0);
                machine.Replies(StubMachine.TraceConfigClient, config.ToArray());
                var transport = TraceConfigTransport.GetInstance(HeciType.PhysicalHeci);
                Assert.True(transport.Connect());

                var request = new TraceMessage<TraceSetConfigRequest>();
                request.Header.Command = TraceConfigCommand.SetConfig;
                request.Body.Body = new TraceSetConfigRequest { TraceConfig = new TraceConfig { TraceInterface = TraceInterface.Uart } };
                Assert.True(transport.Write(request.Serialize()));
                // The single hex line written must equal the serialized request, so Write sends
                // the request bytes unchanged.
                Assert.Equal(StubMachine.Hex(request.Serialize()), machine.Written(StubMachine.TraceConfigClient).Single());

                var reply = new TraceMessage<TraceConfig>();
                reply.Deserialize(transport.Read());
                transport.Disconnect();
                Assert.True(reply.Header.IsResponse);
                Assert.Equal(TraceInterface.Heci, reply.Body.Body.TraceInterface);
                Assert.Equal(TraceMode.BufferEnabled | TraceMode.BufferCyclic, reply.Body.Body.TraceMode);
                Assert.Equal(32, reply.Body.Body.BufferSize);
                Assert.Equal(TracePriority.Warning, reply.Body.Body.LowestPriority);
                Assert.Equal(0xFFFFu, reply.Body.Body.ComponentsFilterMask[0]);
            }
        }

        [Fact]
        public void TraceCollectReadsALogMessage()
        {
            using (var machine = new StubMachine())
            {
                var buffer = new Bytes().U32(4).U64(42).ToArray();
                machine.Replies(StubMachine.TraceCollectClient, TraceTests.LogBytes(1, TracePriority.Error, 0x10, 2000, buffer));
                var transport = TraceCollectTransport.GetInstance(HeciType.PhysicalHeci);
                Assert.True(transport.Connect());

                var message = new TraceLogMessage();
                // Deserialize reads from offset and takes it by ref, so zero points at the start
                // of a reply that holds one log message.
                int offset = 0;
                message.Deserialize(transport.Read(), ref offset);
                transport.Disconnect();
                // The expected text carries the Error priority, the 2000 passed to LogBytes and
                // the 42 from the buffer, formatted through the catalog.
                Assert.Equal("[Error:2000:SENSOR_CORE]uptime 42 us", TraceCatalogParser.GetInstance().GetMessage(message));
            }
        }
    }
}
