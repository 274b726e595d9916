/*
 * Plain settable record for one bus: its type plus an integer index, address and speed. Subclasses
 * add bus-specific fields.
 */
using ISHDiagnosticTool.PDT.Utils;

namespace ISHDiagnosticTool.PDT.SDT.Payload
{
    public class BusInfo
    {
        BusType busType;
        int busIndex;
        int busAddress;
        int busSpeed;

        public BusType BusType { get => busType; set => busType = value; }
        public int BusIndex { get => busIndex; set => busIndex = value; }
        public int BusAddress { get => busAddress; set => busAddress = value; }
        public int BusSpeed { get => busSpeed; set => busSpeed = value; }
    }
}
