namespace ISHDiagnosticTool.Transport.Enum
{
    using System;

    /// <summary>
    /// Data Size Type.
    /// </summary>
    public enum DataSizeType
    {
        /// <summary>
        /// Values are explicit, so reordering members does not change them.
        /// </summary>
        Bit = 0,
        Byte = 0x01,
        Array = 0x02
    }
}
