/*
 * Decodes a block of HECI counters from a statistics payload. The block holds fifteen consecutive
 * 32-bit unsigned counters (60 bytes), then one SmhiHeciClientStatistics record per client. The
 * client count comes from the shared SmhiStatistics root, not from this block. Deserialize leaves
 * the caller's offset just past everything it consumed, so the next record in SmhiKernel continues
 * from there. Counters are decoded with BitConverter and so use the host's byte order.
 */
using ISHDiagnosticTool.Transport.SMHI.Model;
using System;
using System.Collections.Generic;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiHeciStatistics :SmhiPackage
    {
        private UInt32 read;
        private UInt32 error;
        private UInt32 write;
        private UInt32 writeError;
        private UInt32 ipcReset;
        private UInt32 newClientResponse;
        private UInt32 clientRegister;
        private UInt32 disconnectReq;
        private UInt32 connectReq;
        private UInt32 driverPackets;
        private UInt32 dmaXferWrite;
        private UInt32 dmaXferWriteError;
        private UInt32 dmaXferAckReceived;
        private UInt32 dmaXferRead;
        private UInt32 dmaXferReadError;
        /// <summary>
        /// Rebuilt on every Deserialize call, so it holds exactly the clients of the last decoded
        /// payload; it is null until Deserialize first runs.
        /// </summary>
        private List<SmhiHeciClientStatistics> client;
        
        public UInt32 Read
        {
            get{return read;}
            set{read = value;}
        }

        public UInt32 Error
        {
            get { return error; }
            set { error = value; }
        }

        public UInt32 Write
        {
            get { return write; }
            set { write = value; }
        }

        public UInt32 WriteError
        {
            get { return writeError; }
            set { writeError = value; }
        }

        public UInt32 IpcReset
        {
            get { return ipcReset; }
            set { ipcReset = value; }
        }

        public UInt32 NewClientResponse
        {
            get { return newClientResponse; }
            set { newClientResponse = value; }
        }

        public UInt32 ClientRegister
        {
            get { return clientRegister; }
            set { clientRegister = value; }
        }

        public UInt32 DisconnectReq
        {
            get { return disconnectReq; }
            set { disconnectReq = value; }
        }

        public UInt32 ConnectReq
        {
            get { return connectReq; }
            set { connectReq = value; }
        }

        public UInt32 DriverPackets
        {
            get { return driverPackets; }
            set { driverPackets = value; }
        }

        public UInt32 DmaXferWrite
        {
            get { return dmaXferWrite; }
            set { dmaXferWrite = value; }
        }

        public UInt32 DmaXferWriteError
        {
            get { return dmaXferWriteError; }
            set { dmaXferWriteError = value; }
        }

        public UInt32 DmaXferAckReceived
        {
            get { return dmaXferAckReceived; }
            set { dmaXferAckReceived = value; }
        }

        public UInt32 DmaXferRead

        {
            get { return dmaXferRead; }
            set { dmaXferRead = value; }
        }

        public UInt32 DmaXferReadError
        {
            get { return dmaXferReadError; }
            set { dmaXferReadError = value; }
        }

        public List<SmhiHeciClientStatistics> Client
        {
            get { return client; }
            set { client = value; }
        }

        /// <summary>
        /// The parent links this record to the same SmhiStatistics root, and Deserialize needs that
        /// root for HeciClientCount. A null parent leaves Root null, and the client loop would then
        /// throw NullReferenceException.
        /// </summary>
        public SmhiHeciStatistics(SmhiPackage parent):base(parent)
        {
        }



        /// <summary>
        /// Each read after the first advances offset inside the call with offset += 4, so offset
        /// always points at the start of the field just read. Example: entering at 100, Read comes
        /// from 100–103 and DmaXferReadError from 156–159. The step after the last read then leaves
        /// offset at 160 for the first client. A context shorter than offset + 60 makes
        /// BitConverter throw.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            client = new List<SmhiHeciClientStatistics>();
            read = BitConverter.ToUInt32(context, offset);

            error = BitConverter.ToUInt32(context, offset += 4);

            write = BitConverter.ToUInt32(context, offset += 4);
          
            writeError = BitConverter.ToUInt32(context, offset += 4);
         
            ipcReset = BitConverter.ToUInt32(context, offset += 4);
           
            newClientResponse = BitConverter.ToUInt32(context, offset += 4);
        
            clientRegister = BitConverter.ToUInt32(context, offset += 4);
            
            disconnectReq = BitConverter.ToUInt32(context, offset += 4);
          
            connectReq = BitConverter.ToUInt32(context, offset += 4);
       
            driverPackets = BitConverter.ToUInt32(context, offset += 4);
           
            dmaXferWrite = BitConverter.ToUInt32(context, offset += 4);
            
            dmaXferWriteError = BitConverter.ToUInt32(context, offset += 4);
           
            dmaXferAckReceived = BitConverter.ToUInt32(context, offset += 4);
       
            dmaXferRead = BitConverter.ToUInt32(context, offset += 4);
          
            dmaXferReadError = BitConverter.ToUInt32(context, offset += 4);
           
            // Moves past the last counter, because the read of DmaXferReadError left offset at
            // that field's start rather than its end.
            offset += 4;
            // Each client record advances offset itself, so the records are decoded back to back.
            // A count of zero leaves Client empty and offset at the end of the counters.
            for (int i = 0; i < Root.HeciClientCount; i++)
            {
                SmhiHeciClientStatistics tmp = new SmhiHeciClientStatistics(this);
                tmp.Deserialize(context, ref offset);
                client.Add(tmp);
            }
        }



    }
}
