/*
 * Packs and unpacks the 4-byte SMHI message header. Command, response flag, continuation flag,
 * reserved bits and status share bit fields across those bytes.
 */
using System;
using ISHDiagnosticTool.Transport.SMHI.Enums;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiHeader : ISmhiSerialize
    {
        private SmhiCommand command;
        private Boolean isResponse;
        private Boolean hasNext;
        private Byte[] reserved = new byte[2];
        private SmhiStatus status;

        public SmhiCommand Command
        {
            get
            {
                return this.command;
            }
            set
            {
                this.command = value;
            }
        }
        public Boolean IsResponse
        {
            get
            {
                return this.isResponse;
            }
            set
            {
                this.isResponse = value;
            }
        }
        public Boolean HasNext
        {
            get
            {
                return this.hasNext;
            }
            set
            {
                this.hasNext = value;
            }
        }
        public Byte[] Reserved
        {
            get
            {
                return this.reserved;
            }
            set
            {
                this.reserved = value;
            }
        }
        public SmhiStatus Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }


        public void Deserialize(byte[] context)
        {
            // A context shorter than 4 bytes leaves every property as it was, and no error is
            // raised.
            if (context.Length < SmhiConstant.SMHI_HEADER_LENGTH)
            {
                return;
            }
            // Byte 0 splits into the low seven bits for the command and bit 7 for the response
            // flag; 0x85 gives command 5 and IsResponse true.
            Command = (SmhiCommand)(context[0] & 0x7F);
            IsResponse = Convert.ToBoolean(context[0] & 0x80);
            HasNext = Convert.ToBoolean(context[1] & 0x01);
            // Bit 0 of byte 1 is cleared in the reserved copy, so OR-ing HasNext back in during
            // Serialize restores byte 1 exactly.
            Reserved = new byte[] { (Byte)(context[1] & 0xFE), context[2] };
            Status = (SmhiStatus)context[3];
        }

        public byte[] Serialize()
        {
            // Needs Reserved to hold at least two bytes, which the default array does. Byte 0 is
            // rebuilt as the command OR the response flag shifted to bit 7.
            return new byte[] { (Byte)((byte)Command | Convert.ToByte(IsResponse) << 7), (Byte)(Reserved[0] | Convert.ToByte(HasNext)), Reserved[1], (Byte)(Status) };
        }
    }
}
