/*
 * Empty holder class with no constants or members.
 */
namespace ISHDiagnosticTool.PDT.Utils
{
    public class PDTConstant
    {
    }
}
