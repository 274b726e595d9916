/*
 * Frames one message as a header followed by a body of package type T. It decodes the header from
 * the start of the raw bytes and the body from the bytes after it, and it serializes by
 * concatenating the two.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiMessage<T> where T : SmhiPackage, new()
    {
        private SmhiHeader header = new SmhiHeader();
        private SmhiBody<T> body = new SmhiBody<T>();


        public SmhiHeader Header
        {
            get { return header; }
            set { header = value; }
        }

        public SmhiBody<T> Body
        {
            get { return body; }
            set { body = value; }
        }


        public void Deserialize(byte[] context)
        {
           
            header.Deserialize(context);
            // Only the bytes past the fixed header length belong to the body. With a header length
            // of H, a context of H + 20 bytes gives the body a 20-byte buffer.
            var length = context.Length - SmhiConstant.SMHI_HEADER_LENGTH;
           
            // A header-only message, or a context shorter than the header, leaves the body
            // untouched instead of decoding an empty buffer.
            if (length > 0)
            {
                // The body gets its own copied array, so its offsets start at 0 rather than at the
                // header length.
                int offset = 0;
                byte[] buffer = new byte[length];
                Array.Copy(context, SmhiConstant.SMHI_HEADER_LENGTH, buffer, 0, length);
                body.Deserialize(buffer,ref offset);
            }
        }

        public byte[] Serialize()
        {
            byte[] headerBytes = header.Serialize();
            byte[] bodyBytes = body.Serialize();
            byte[] messageBytes = new byte[headerBytes.Length + bodyBytes.Length];
            Array.Copy(headerBytes, messageBytes, headerBytes.Length);
            if (bodyBytes.Length > 0)
                Array.Copy(bodyBytes, 0, messageBytes, headerBytes.Length, bodyBytes.Length);
            return messageBytes;
        }
    }
}
