/*
 * Plain settable record for a payload header: an info ID, one reserved byte and the data length as
 * an int.
 */
using ISHDiagnosticTool.PDT.Utils;

namespace ISHDiagnosticTool.PDT.SDT.Payload
{
    public class Payload
    {
        PayloadInfoId payloadInfoId;
        byte reserved;
        int dataLength;

        public PayloadInfoId PayloadInfoId { get => payloadInfoId; set => payloadInfoId = value; }
        public byte Reserved { get => reserved; set => reserved = value; }
        public int DataLength { get => dataLength; set => dataLength = value; }
    }
}
