/*
 * Response status byte: Success is 0, then consecutive values up to InvalidParameter at 5.
 */
namespace ISHDiagnosticTool.Transport.SMHI.Enums
{
    /// <summary>
    /// SMHI Status.
    /// </summary>
    public enum SmhiStatus : byte
    {
        Success = 0,
        MessageUnsupported,
        Failure,
        WorkInProcess,
        ResponseInOtherContext,
        InvalidParameter
    }
}
