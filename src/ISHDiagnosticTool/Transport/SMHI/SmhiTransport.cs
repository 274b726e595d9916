/*
 * Hands out one shared SMHI transport over HECI, choosing the device GUID from the requested HECI
 * type. It replaces the shared instance when a different type is asked for.
 */
using ISHDiagnosticTool.Common.Enums;
using System;

namespace ISHDiagnosticTool.Transport.SMHI
{
    public class SmhiTransport : HeciTransportBase
    {
        private static SmhiTransport instance;

        public static SmhiTransport GetInstance(HeciType heciType)
        {
            

            String guid = String.Empty;
            // With a type other than these two, guid stays empty, and the Guid constructor rejects
            // it with a FormatException.
            if (heciType == HeciType.PhysicalHeci)
            {
                guid= SMHI_GUID_PHYSICAL;
            }
            else if (heciType == HeciType.SimulatedHeci)
            {
                guid = SMHI_GUID_SIMULATED;
            }

            // Reuses the instance only when its device GUID, upper-cased, equals the chosen GUID.
            // Otherwise the old instance is disconnected before a new one takes its place.
            if (instance == null)
            {
                instance = new SmhiTransport(guid);
            }
            else if (instance.DeviceGuid.ToString().ToUpper() != guid)
            {
                instance.Disconnect();
                instance = new SmhiTransport(guid);
            }

            return instance;
        }

        /// <summary>
        /// Private, so GetInstance is the only way to build one; the client GUID is the same for
        /// both types.
        /// </summary>
        private SmhiTransport(string guid) : base(new Guid(guid), new Guid(SMHI_GUID_CLIENT))
        {
        }
        private const string SMHI_GUID_SIMULATED = "B6B00514-397F-4209-A23A-7ADC4F6681D0";
        private const string SMHI_GUID_PHYSICAL = "AA1DCD67-308F-4DAA-A2B9-2782D4703C5D";
        private const string SMHI_GUID_CLIENT = "BB579A2E-CC54-4450-B1D0-5E7520DCAD25";

 
    }
}
