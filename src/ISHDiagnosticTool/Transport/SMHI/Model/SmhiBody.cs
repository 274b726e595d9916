/*
 * Pairs a raw byte payload with a typed SMHI package T. It fills the package from bytes and turns
 * it back into bytes on request. T must have a parameterless constructor, so a body exists before
 * any call.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiBody<T> where T:SmhiPackage, new()
    {
        /// <summary>
        /// Starts as an empty 4000-byte buffer, and either Deserialize overload replaces it with
        /// the caller's array.
        /// </summary>
        private byte[] payload = new byte[SmhiConstant.HECI_MAX_READ_BUFFER];
        public Byte[] Payload
        {
            get
            {
                return this.payload;
            }
            set
            {
                this.payload = value;
            }
        }

        private T body = new T();
        public T Body
        {
            get
            {
                return this.body;
            }
            set
            {
                this.body = value;
            }
        }

        public void Deserialize(byte[] context, ref int offset)
        {
            Payload = context;
            Body.Deserialize(context, ref offset);
        }

        /// <summary>
        /// Deserialize commands with no split
        /// </summary>
        /// <param name="context"></param>
        public void Deserialize(byte[] context)
        {
            Payload = context;
            Body.Deserialize(context);
        }


        /// <summary>
        /// Builds bytes from Body alone, so Payload plays no part in the output.
        /// </summary>
        public byte[] Serialize()
        {
            return Body.Serialize();
        }
    }
}
