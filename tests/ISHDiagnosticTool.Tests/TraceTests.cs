using System;
using ISHDiagnosticTool.Transport.Trace;
using ISHDiagnosticTool.Transport.Trace.Enum;
using ISHDiagnosticTool.Transport.Trace.Model;
using Xunit;

namespace ISHDiagnosticTool.Tests
{
    public class TraceTests
    {
        /// <summary>A trace log message as the ISH sends it: timestamp, attribute, component, length, buffer.</summary>
        public static byte[] LogBytes(int type, TracePriority priority, int component, ulong timestamp, byte[] buffer)
        {
            // Shift binds tighter than '|', so the attribute byte holds the type in the low four
            // bits and the priority from bit 4 up. The 16-bit length counts only the buffer bytes.
            return new Bytes().U64(timestamp).U8(type | (int)priority << 4, component).U16(buffer.Length)
                              .U8(Array.ConvertAll(buffer, b => (int)b)).ToArray();
        }

        /// <summary>
        /// Priority Info and timestamp 1000 are fixed, which is why every expected line starts with
        /// "[Info:1000:". In a catalog message, the first 32-bit value of the buffer is the catalog
        /// ID.
        /// </summary>
        private static string Decode(int type, int component, Bytes buffer)
        {
            var message = new TraceLogMessage();
            int offset = 0;
            message.Deserialize(LogBytes(type, TracePriority.Info, component, 1000, buffer.ToArray()), ref offset);
            return TraceCatalogParser.GetInstance().GetMessage(message);
        }

        [Fact]
        public void SetConfigRequestSerializesAndParsesBackAsConfig()
        {
            var config = new TraceConfig
            {
                TraceInterface = TraceInterface.Heci, I2cBus = 2, I2cAddress = 0x42, HostDebugEnabled = true,
                TraceMode = TraceMode.BufferCyclic, BufferSize = 64, LowestPriority = TracePriority.Debug
            };
            config.ComponentsFilterMask[0] = 0xFFFF;
            config.ComponentsFilterMask[15] = 0x0102;
            var request = new TraceMessage<TraceSetConfigRequest>();
            request.Header.Command = TraceConfigCommand.SetConfig;
            // 41 is the body: 8 config bytes, 16 two-byte filter masks and 1 flag byte. With the
            // 4-byte header, the request is 45 bytes.
            request.Header.Length = 41;
            request.Body.Body = new TraceSetConfigRequest { TraceConfig = config, Flag = TraceConfigFlag.Volatile };

            var bytes = request.Serialize();
            Assert.Equal(45, bytes.Length);
            // The header is command 1, then length 41. Config bytes follow in field order:
            // interface, bus, address, host debug, mode, buffer size, priority and a zero byte.
            // Mask 0 follows as FF FF.
            Assert.Equal(new byte[] { 1, 41, 0, 0, 0x01, 0x02, 0x42, 0x01, 0x02, 64, 0x07, 0, 0xFF, 0xFF }, new ArraySegment<byte>(bytes, 0, 14));
            // Masks are little-endian, so mask 15 (0x0102) lands at offsets 42 and 43 as 02 01,
            // followed by the Volatile flag 0x01.
            Assert.Equal(new byte[] { 0x02, 0x01, 0x01 }, new ArraySegment<byte>(bytes, 42, 3));

            // A set-config request parses back as a plain TraceConfig. The trailing flag byte is
            // outside the config, so only config fields are compared.
            var parsed = new TraceMessage<TraceConfig>();
            parsed.Deserialize(bytes);
            var back = parsed.Body.Body;
            Assert.Equal(TraceConfigCommand.SetConfig, parsed.Header.Command);
            Assert.Equal(41u, parsed.Header.Length);
            Assert.Equal(TraceInterface.Heci, back.TraceInterface);
            Assert.Equal(2, back.I2cBus);
            Assert.Equal(0x42, back.I2cAddress);
            Assert.True(back.HostDebugEnabled);
            Assert.Equal(TraceMode.BufferCyclic, back.TraceMode);
            Assert.Equal(64, back.BufferSize);
            Assert.Equal(TracePriority.Debug, back.LowestPriority);
            Assert.Equal(config.ComponentsFilterMask, back.ComponentsFilterMask);
        }

        [Fact]
        public void CatalogMessagesFormatTheirArguments()
        {
            Assert.Equal("[Info:1000:SENSOR_ACCEL]ISH firmware started", Decode(1, 0x12, new Bytes().U32(1)));
            Assert.Equal("[Info:1000:KERNEL_IPC]sensor accel: x=-5 y=7 mode=17 samples=4000000000",
                         Decode(1, 0x01, new Bytes().U32(2).Text("accel").U8(0).U32(unchecked((uint)-5)).U32(7).U32(15).U32(4000000000)));
            Assert.Equal("[Info:1000:UNKNOWN_COMPONENT]reg abc=ABC at 00001234, axis Z",
                         Decode(1, 0x33, new Bytes().U32(3).U32(0xabc).U32(0xabc).U32(0x1234).U8('Z')));
            // This argument is 64-bit; 5000000000 would not fit in 32 bits.
            Assert.Equal("[Info:1000:SENSOR_CORE]uptime 5000000000 us", Decode(1, 0x10, new Bytes().U32(4).U64(5000000000)));
            // The percent signs consume no argument: message 5 takes only 80 and message 6 takes
            // none.
            Assert.Equal("[Info:1000:SENSOR_CORE]battery 80%, limit 100%", Decode(1, 0x10, new Bytes().U32(5).U32(80)));
            Assert.Equal("[Info:1000:SENSOR_CORE]battery full: 100%", Decode(1, 0x10, new Bytes().U32(6)));
        }

        [Fact]
        public void StringUnknownAndUnsupportedMessages()
        {
            // Type 0 is a plain string: the buffer is the text itself, with no catalog ID in
            // front.
            Assert.Equal("[Info:1000:SENSOR_CORE]plain text", Decode(0, 0x10, new Bytes().Text("plain text")));
            // Errors carry no "[priority:time:component]" prefix and end with a newline.
            Assert.Equal("Invalid catalog ID: 0x000000ff" + Environment.NewLine, Decode(1, 0x10, new Bytes().U32(0xff).U32(1)));
            Assert.Equal("Unsupported trace message type: 2" + Environment.NewLine, Decode(2, 0x10, new Bytes().U32(1)));
            // %f is not supported. It is left as text after "Invalid arguments: " and nothing
            // after it is formatted, so the status argument 1 never appears.
            Assert.Equal("[Info:1000:SENSOR_CORE]sensor 3 at Invalid arguments: %f C, status ",
                         Decode(1, 0x10, new Bytes().U32(7).U32(3).U32(0x41C80000).U32(1)));
        }
    }
}
