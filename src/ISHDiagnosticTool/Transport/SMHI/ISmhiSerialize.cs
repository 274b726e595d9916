/*
 * Contract for types that write themselves to bytes and reload their state from them.
 */
namespace ISHDiagnosticTool.Transport.SMHI
{
    using ISHDiagnosticTool.Transport.SMHI.Enums;

    public interface ISmhiSerialize
    {
        byte[] Serialize();
        void Deserialize(byte[] context);
    }
}
