using System;
using System.Collections.Generic;

namespace ISHDiagnosticTool.Tests
{
    /// <summary>
    /// Builds little-endian test messages field by field.
    /// </summary>
    public class Bytes
    {
        /// <summary>
        /// Bytes are kept in the order they are appended; each method returns this for chaining.
        /// </summary>
        private readonly List<byte> list = new List<byte>();

        /// <summary>
        /// Each value keeps only its low byte.
        /// </summary>
        public Bytes U8(params int[] values)
        {
            foreach (var value in values) list.Add((byte)value);
            return this;
        }

        /// <summary>
        /// The value is cut to 16 bits and written in machine byte order, like the other
        /// fixed-width fields.
        /// </summary>
        public Bytes U16(int value) { list.AddRange(BitConverter.GetBytes((ushort)value)); return this; }

        public Bytes U32(uint value) { list.AddRange(BitConverter.GetBytes(value)); return this; }

        public Bytes U64(ulong value) { list.AddRange(BitConverter.GetBytes(value)); return this; }

        /// <summary>
        /// No terminator or length prefix is added.
        /// </summary>
        public Bytes Text(string value) { list.AddRange(System.Text.Encoding.UTF8.GetBytes(value)); return this; }

        /// <summary>Sensor LUID: type, vendor, subtype, instance, flags.</summary>
        public Bytes Luid(int type, int vendor, int subType, int instance)
        {
            // Ten bytes: three 16-bit fields, the instance byte, and a zero flags byte.
            return U16(type).U16(vendor).U16(subType).U8(instance, 0);
        }

        /// <summary>Counters of 4 bytes and timestamps of 8, the value giving both.</summary>
        public Bytes Counters(int count, uint value)
        {
            // Each repetition is 12 bytes, so Counters(2, 4) appends 24 bytes.
            for (int i = 0; i < count; i++) U32(value).U64(value);
            return this;
        }

        public byte[] ToArray() { return list.ToArray(); }

        /// <summary>
        /// A GetStat reply body with IpapgEn, Clanton and DynamicCustomHeciClients set, two of
        /// everything that repeats, one port (interval 100000), one physical and one virtual sensor
        /// with two reporters.
        /// </summary>
        public static byte[] StatisticsBody()
        {
            // The order and width of every field must match what the statistics parser reads. One
            // field out of place shifts everything after it.
            var b = new Bytes();
            // version, user apps, sram banks, gpio, i2c, ipc, heci clients, mctp, uart, peripheral config size,
            // reserved, flags, ports, physical sensors, virtual sensors, reserved
            b.U8(1, 2, 2, 2, 2, 2, 1, 2, 2, 12, 0, 7, 1, 1, 1, 0);
            // power: dstate max, page fault modules, sram banks, clock speed, elapsed time, clock frequency,
            // lpsm overhead, dstates, power gating, page faults, sram usage
            b.U8(2, 2, 2, 1).U64(5000).U64(100000000).Counters(1 + 2 + 1 + 2 + 2, 3);
            b.U32(11).U32(12).U32(13).U32(14).U32(15).U32(16).Counters(2, 4).U32(17).U32(2).U64(18).U64(19).U64(20);
            b.U32(0x8000).U32(0x4000).U32(0x9000).U32(0x3000);                  // heaps
            b.U16(5).U16(6).U16(7).U16(8);                                      // gpio
            b.Counters(1, 9).U32(100).U32(200).U32(1).Counters(1, 9).U32(300).U32(400).U32(2); // i2c
            for (uint i = 1; i <= 2; i++) b.U32(10 * i).U32(20 * i).U32(i).U32(i).U32(0).U32(30 * i).U32(40 * i); // ipc
            for (uint i = 1; i <= 15; i++) b.U32(i);                            // heci
            // Sixteen clients of eight words each; the test expects sixteen entries.
            for (uint i = 1; i <= 16; i++) b.U32(i).U32(0).U32(1).U32(0).U32(0).U32(0).U32(i).U32(0); // heci clients
            for (uint i = 1; i <= 2; i++) b.U32(50 * i).U32(60 * i).U32(i).U32(i).U32(0); // mctp
            b.Counters(1, 21);                                                  // uart clock
            for (uint i = 1; i <= 2; i++) b.Counters(1, 22).U32(70 * i).U32(80 * i).U32(0); // uart devices
            // 4 + 2 + 4 + 2 = 12 bytes, matching the peripheral config size of 12 in the first
            // row.
            b.U32(0x1F).U16(2).U8(4, 0x80, 5, 0).U16(0);                        // peripheral config, 12 bytes
            b.U32(1).U32(2).U32(3).U32(4).U32(5).U32(6);                        // hid
            b.Luid(0x0073, 0x8086, 0, 1).U8(2).U32(100000).U32(250).U8(0x11, 0x22); // port
            b.Luid(0x0073, 0x8086, 0, 2).U8(2).U32(16000).U32(10).U32(0x100);   // physical sensor
            b.U32(0).U32(640).U32(0).U32(640).U32(40).U64(123456).Counters(1, 40);
            b.Luid(0x0083, 0x8086, 0, 3).U8(1).U32(20000).U32(5).U32(0x40);     // virtual sensor
            b.U32(96).U64(654321).Counters(1, 8).U16(2);
            b.Luid(0x0073, 0x8086, 0, 1).U8(2).U32(20000).U32(5).U32(33);       // reporters
            b.Luid(0x0076, 0x8086, 0, 1).U8(2).U32(40000).U32(6).U32(77);
            return b.ToArray();
        }
    }
}
