/*
 * Describes a 41-byte request that sets the trace configuration: the TraceConfig block at Sequence
 * 1 followed by the Flag at Sequence 2, laid out by TracePackage.
 */
using ISHDiagnosticTool.Transport.Attribute;
using ISHDiagnosticTool.Transport.Enum;
using ISHDiagnosticTool.Transport.Trace.Enum;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    /// <summary>
    /// 41 is the 40 of TraceConfig plus the 1 of Flag.
    /// </summary>
    [Data(Size = 41)]
    public class TraceSetConfigRequest: TracePackage
    {
        /// <summary>
        /// Starts null, and a null value matches none of TracePackage's type checks, so assign it
        /// before serializing or parsing.
        /// </summary>
        private TraceConfig traceConfig;


        /// <summary>
        /// Trace configuration
        /// </summary>
        [Data(Size = 40, Sequence = 1)]
        public TraceConfig TraceConfig { get => traceConfig; set => traceConfig = value; }

        private TraceConfigFlag flag;

        /// <summary>
        /// Configuration flags.
        /// </summary>
        [Data(Size = 1, Sequence = 2)]
        public TraceConfigFlag Flag { get => flag; set => flag = value; }
    }
}
