/*
 * Reads the per-client HECI counters as eight consecutive 32-bit values from a shared byte cursor.
 * The wire order is the order in which Deserialize reads them, not the order in which the
 * properties are declared. It is built with a parent package that is passed to the base, then
 * filled by a Deserialize call given the running offset.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiHeciClientStatistics : SmhiPackage
    {
        /// <summary>
        /// Backing fields for the eight counters; all are unsigned 32-bit, matching the 4-byte size
        /// constants used when reading.
        /// </summary>
        private UInt32 totalOutMessages;
        private UInt32 disconnectResponse;
        private UInt32 connectResponse;
        private UInt32 receiveFlowControl;
        private UInt32 sendFlowControl;
        private UInt32 flowControlFailed;
        private UInt32 clientRequest;
        private UInt32 noBuffers;

        public UInt32 TotalOutMessages
        {
            get
            {
                return this.totalOutMessages;
            }
            set
            {
                this.totalOutMessages = value;
            }
        }
        public UInt32 DisconnectResponse
        {
            get
            {
                return this.disconnectResponse;
            }
            set
            {
                this.disconnectResponse = value;
            }
        }
        public UInt32 ConnectResponse
        {
            get
            {
                return this.connectResponse;
            }
            set
            {
                this.connectResponse = value;
            }
        }
        public UInt32 ReceiveFlowControl
        {
            get
            {
                return this.receiveFlowControl;
            }
            set
            {
                this.receiveFlowControl = value;
            }
        }
        /// <summary>
        /// Declared before SendFlowControl but read after it, so keep Deserialize's order when
        /// adding or moving fields.
        /// </summary>
        public UInt32 FlowControlFailed
        {
            get
            {
                return this.flowControlFailed;
            }
            set
            {
                this.flowControlFailed = value;
            }
        }
        public UInt32 SendFlowControl
        {
            get
            {
                return this.sendFlowControl;
            }
            set
            {
                this.sendFlowControl = value;
            }
        }

        public UInt32 ClientRequest
        {
            get
            {
                return this.clientRequest;
            }
            set
            {
                this.clientRequest = value;
            }
        }
        public UInt32 NoBuffers
        {
            get
            {
                return this.noBuffers;
            }
            set
            {
                this.noBuffers = value;
            }
        }

        public SmhiHeciClientStatistics(SmhiPackage parent) : base(parent)
        {
        }

        /// <summary>
        /// Consumes 32 bytes in total: starting at offset 100, TotalOutMessages comes from 100,
        /// NoBuffers from 128, and offset ends at 132.
        /// </summary>
        public override void Deserialize(byte[] context, ref int offset)
        {
            TotalOutMessages = BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HECI_CLIENT_STATISTICS_TOTAL_OUT_MESSAGES_SIZE;
            DisconnectResponse = BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HECI_CLIENT_STATISTICS_DISCONNECT_RESPONSE_SIZE;
            ConnectResponse = BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HECI_CLIENT_STATISTICS_CONNECT_RESPONSE_SIZE;
            ReceiveFlowControl = BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HECI_CLIENT_STATISTICS_RECEIVE_FLOW_CONTROL_SIZE;
            // SendFlowControl is the fifth value, at +16, ahead of FlowControlFailed at +20.
            SendFlowControl = BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HECI_CLIENT_STATISTICS_SEND_FLOW_CONTROL_SIZE;
            FlowControlFailed = BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HECI_CLIENT_STATISTICS_FLOW_CONTROL_FAILED_SIZE;
            ClientRequest = BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HECI_CLIENT_STATISTICS_CLIENT_REQUEST_SIZE;
            // Each read needs four bytes left from the current offset. BitConverter throws if the
            // array ends sooner, by which point offset has already moved past the earlier fields.
            NoBuffers = BitConverter.ToUInt32(context, offset);
            offset += SmhiConstant.SMHI_BODY_HECI_CLIENT_STATISTICS_NO_BUFFERS_SIZE;
        }
    }
}
