/*
 * Keeps one shared transport for the trace configuration client. It uses the same device GUIDs as
 * TraceCollectTransport with its own client GUID, so each opens its own handle to the same device.
 */
using ISHDiagnosticTool.Common.Enums;
using ISHDiagnosticTool.Transport.Trace.Model;
using System;

namespace ISHDiagnosticTool.Transport.Trace
{
    public class TraceConfigTransport : HeciTransportBase
    {
        private static TraceConfigTransport instance;

        private const String TRACE_CONFIG_GUID_SIMULATED = "B6B00514-397F-4209-A23A-7ADC4F6681D0";
        private const String TRACE_CONFIG_GUID_PHYSICAL = "AA1DCD67-308F-4DAA-A2B9-2782D4703C5D";
        private const String TRACE_CONFIG_GUID_CLIENT = "1F050626-D505-4E94-B189-535D7DE19CF2";

        /// <summary>
        /// The choice rule matches TraceCollectTransport: the same type reuses the instance, a
        /// different type disconnects and replaces it, and an unmatched type leaves an empty string
        /// that the Guid constructor rejects.
        /// </summary>
        public static TraceConfigTransport GetInstance(HeciType heciType)
        {
            string strIPC_GUID = string.Empty;

            if (heciType == HeciType.PhysicalHeci)
                strIPC_GUID = TRACE_CONFIG_GUID_PHYSICAL;
            else if (heciType == HeciType.SimulatedHeci)
                strIPC_GUID = TRACE_CONFIG_GUID_SIMULATED;

            if (instance == null)
            {
                instance = new TraceConfigTransport(strIPC_GUID);
            }
            else if (instance.DeviceGuid.ToString().ToUpper() != strIPC_GUID)
            {
                instance.Disconnect();
                instance = new TraceConfigTransport(strIPC_GUID);
            }
            return instance;
        }

        private TraceConfigTransport(string guid)
            : base(new Guid(guid), new Guid(TRACE_CONFIG_GUID_CLIENT))
        {
        }
    }
}
