/*
 * Keeps one shared transport for the trace collection client, picking the device interface GUID
 * from the HECI type.
 */
using System;
using ISHDiagnosticTool.Common.Enums;

namespace ISHDiagnosticTool.Transport.Trace
{
    public class TraceCollectTransport : HeciTransportBase
    {
        private static TraceCollectTransport instance;

        private const string TRACE_COLLECT_GUID_SIMULATED = "B6B00514-397F-4209-A23A-7ADC4F6681D0";
        private const string TRACE_COLLECT_GUID_PHYSICAL = "AA1DCD67-308F-4DAA-A2B9-2782D4703C5D";
        private const string TRACE_COLLECT_GUID_CLIENT = "C1CC78B9-B693-4E54-9191-5169CB027C25";

        /// <summary>
        /// The stored GUID is compared as uppercase hyphenated text, the form of the constants.
        /// Asking again for the same type returns the existing instance and its connection, while a
        /// different type disconnects that instance and replaces it. Any other HeciType leaves the
        /// string empty, which the Guid constructor rejects.
        /// </summary>
        public static TraceCollectTransport GetInstance(HeciType heciType)
        {
            string strIPC_GUID = string.Empty;

            if (heciType == HeciType.PhysicalHeci)
                strIPC_GUID = TRACE_COLLECT_GUID_PHYSICAL;
            else if (heciType == HeciType.SimulatedHeci)
                strIPC_GUID = TRACE_COLLECT_GUID_SIMULATED;

            if (instance == null)
            {
                instance = new TraceCollectTransport(strIPC_GUID);
            }
            else if (instance.DeviceGuid.ToString().ToUpper() != strIPC_GUID)
            {
                instance.Disconnect();
                instance = new TraceCollectTransport(strIPC_GUID);
            }
            return instance;
        }

        private TraceCollectTransport(string guid)
            : base(new Guid(guid), new Guid(TRACE_COLLECT_GUID_CLIENT))
        {
        }
    }
}
