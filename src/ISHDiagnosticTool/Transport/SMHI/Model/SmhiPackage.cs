/*
 * Base class for every decoded record. It links each record to the SmhiStatistics root, whose
 * counts and flags drive variable-length decoding. It also provides serialize and deserialize
 * hooks that throw NotSupportedException unless a subclass overrides them.
 */
using System;

namespace ISHDiagnosticTool.Transport.SMHI.Model
{
    public class SmhiPackage : ISmhiSerialize
    {
        private int length;
        /// <summary>
        /// The shared top-level statistics object whose counts and flags subclasses read while
        /// decoding; it is set by the parent constructor or by the setter.
        /// </summary>
        private SmhiStatistics root;

        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        public SmhiStatistics Root
        {
            get { return root; }
            set { root = value; }
        }

        public SmhiPackage()
        {
        }

        /// <summary>
        /// A record built from a SmhiStatistics that has no root of its own takes that object as
        /// its root; deeper records copy their parent's Root. A null parent, or a rootless parent
        /// that is not a SmhiStatistics, leaves root null.
        /// </summary>
        public SmhiPackage(SmhiPackage parent)
        {
            if (parent != null)
            {
                if (parent.Root == null && parent is SmhiStatistics)
                {
                    root = (SmhiStatistics)parent;
                    return;
                }
                root = parent.Root;
            }
        }

        public virtual void Deserialize(byte[] context)
        {
            throw new NotSupportedException();
        }

        public virtual void Deserialize(byte[] context, ref int offset)
        {
            throw new NotSupportedException();
        }

        public virtual byte[] Serialize()
        {
            throw new NotSupportedException();
        }

        public virtual byte[] Serialize(ref int offset)
        {
            throw new NotSupportedException();
        }
    }
}
