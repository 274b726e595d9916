/*
 * Wraps one trace package of type T. Deserialize stores the whole received array as Payload and
 * lets Body parse from offset, advancing it; Serialize emits Body alone.
 */
using ISHDiagnosticTool.Transport.Attribute;
using ISHDiagnosticTool.Transport.SMHI;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    public class TraceBody<T> where T : TracePackage, new()
    {
        public byte[] Payload { get; set; } = new byte[SmhiConstant.HECI_MAX_READ_BUFFER];

        public T Body { get; set; } = new T();

        public void Deserialize(byte[] context, ref int offset)
        {
            Payload = context;
            Body.Deserialize(context, ref offset);
        }

        public byte[] Serialize()
        {
            return Body.Serialize();
        }
    }
}
