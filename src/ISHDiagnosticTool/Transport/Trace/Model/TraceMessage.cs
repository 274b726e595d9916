/*
 * Pairs a trace header with a body carrying a package of type T and converts the pair to and from
 * one byte array. Deserialize passes a single offset by reference, so the body reads from wherever
 * the header's parse leaves it. Serialize writes the header bytes followed by the body bytes.
 */
using System;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    public class TraceMessage<T> where T : TracePackage, new()
    {
        private TraceHeader header =  new TraceHeader();

        public TraceHeader Header { get => header; set => header = value; }

        private TraceBody<T> body = new TraceBody<T>();

        public TraceBody<T> Body { get => body; set => body = value; }

        public void Deserialize(byte[] context)
        {
            // A null array returns early, leaving header and body as they were.
            if (context == null) return;

            int offset = 0;
            header.Deserialize(context, ref offset);
            body.Deserialize(context, ref offset);
        }

        public byte[] Serialize()
        {
            var headerResult = header.Serialize();
            var bodyResult = body.Serialize();

            var result = new byte[headerResult.Length + bodyResult.Length];
            Array.Copy(headerResult, result, headerResult.Length);
            if (bodyResult.Length > 0)
                Array.Copy(bodyResult, 0, result, headerResult.Length, bodyResult.Length);

            return result;
        }
    }
}
