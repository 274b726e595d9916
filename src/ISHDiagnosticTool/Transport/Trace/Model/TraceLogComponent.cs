/*
 * Holds a one-byte trace component id and splits it into a major part from the upper four bits and
 * a sub part from the lower four bits.
 */
using ISHDiagnosticTool.Transport.Attribute;
using ISHDiagnosticTool.Transport.Enum;
using System.ComponentModel;
using System;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    [Data(Size = 1)]
    public class TraceLogComponent : TracePackage
    {
        /// <summary>
        /// Component id, 1-byte (Major-4bit & Sub-4bit) 
        /// </summary>
        private Int32 id;
        /// <summary>
        /// Component id
        /// </summary>
        [Data(Sequence = 1, Size = 1)]
        public Int32 Id { get { return id; } set { id = value; } }

        /// <summary>
        /// Example: id 0x35 gives Major 3 and Sub 5; bits above the low byte are masked off, so
        /// only the low eight bits count.
        /// </summary>
        public Int32 Major { get { return ((id & 0xF0) >> 4); } }
        public Int32 Sub { get { return ( id & 0x0F); } }
    }
}
