/*
 * An attribute that only stores settable values: a size with a DataSizeType, a sequence number, an
 * array item size and an array-size property name.
 */
using ISHDiagnosticTool.Transport.Enum;
using System;

namespace ISHDiagnosticTool.Transport.Attribute
{
    public class Data : System.Attribute
    {
        private DataSizeType sizeType = DataSizeType.Byte;
        private int size;
        private int sequence;
        /// <summary>
        /// Defaults to true, so arrays count as fixed-size unless this is set otherwise.
        /// </summary>
        private bool isFixArraySize = true;
        private int arrayItemSize;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string arraySizePropertyName = string.Empty;

        public DataSizeType SizeType { get => sizeType; set => sizeType = value; }
        public int Size { get => size; set => size = value; }
        public int Sequence { get => sequence; set => sequence = value; }
        public int ArrayItemSize { get => arrayItemSize; set => arrayItemSize = value; }
        public bool IsFixArraySize { get => isFixArraySize; set => isFixArraySize = value; }
        public string ArraySizePropertyName { get => arraySizePropertyName; set => arraySizePropertyName = value; }
    }
}
