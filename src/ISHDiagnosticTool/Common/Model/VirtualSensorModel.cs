/*
 * Virtual-sensor entry with no added members; it repeats Serializable because the attribute is not
 * inherited.
 */
namespace ISHDiagnosticTool.Common.Model
{
    using System;

    [Serializable]
    public class VirtualSensorModel : BaseSensorModel { }
}
