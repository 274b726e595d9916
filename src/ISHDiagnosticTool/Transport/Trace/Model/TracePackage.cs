/*
 * Provides attribute-driven binary serialization for trace packets. Each subclass carries a
 * class-level Data attribute with its total byte size, and its properties carry Data attributes
 * giving order, width and kind: bits, bytes or array. GetDataList collects the marked properties
 * sorted by Sequence. Deserialize and Serialize walk that list with a running bit position,
 * packing bit fields from the low bit upward and placing byte fields at the current byte. Nested
 * TracePackage properties recurse into their own layout, and unsupported type combinations throw
 * NotImplementedException.
 */
using ISHDiagnosticTool.Transport.Attribute;
using ISHDiagnosticTool.Transport.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ISHDiagnosticTool.Transport.Trace.Model
{
    public class TracePackage
    {
        /// <summary>
        /// Insertion sort: each property goes before the first entry with a strictly larger
        /// Sequence, so found order 2, 1, 3 becomes 1, 2, 3, and equal Sequence values keep the
        /// order reflection returned them in. Properties without a Data attribute are left out.
        /// </summary>
        public List<KeyValuePair<Data, PropertyInfo>> GetDataList()
        {
            var properties = this.GetType().GetProperties();
            List<KeyValuePair<Data, PropertyInfo>> result = new List<KeyValuePair<Data, PropertyInfo>>();
            foreach (var item in properties)
            {
                var dataInfo = item.GetCustomAttribute(typeof(Data), false) as Data;
                if (dataInfo != null)
                {
                    bool inserted = false;
                    for (int i = 0; i < result.Count; i++)
                    {
                        if (result[i].Key.Sequence > dataInfo.Sequence)
                        {
                            result.Insert(i, new KeyValuePair<Data, PropertyInfo>(dataInfo, item));
                            inserted = true;
                            break;
                        }
                    }
                    if (!inserted)
                        result.Add(new KeyValuePair<Data, PropertyInfo>(dataInfo, item));
                }
            }
            return result;
        }

        /// <summary>
        /// Fills properties from context starting at offset. On return, offset advances by the
        /// class's declared Size, however many bytes the fields actually consumed.
        /// </summary>
        public virtual void Deserialize(byte[] context, ref int offset)
        {
            // First() throws InvalidOperationException if the class has no Data attribute, so
            // every subclass needs one.
            int totalSize = (this.GetType().GetCustomAttributes(typeof(Data), false).First() as Data).Size;
            int totalindex = 0;
            var properties = GetDataList();
            foreach (var item in properties)
            {
                // index is the byte within this package and bindex the bit within that byte; for
                // example, totalindex 12 gives byte 1, bit 4.
                var index = totalindex / 8;
                var bindex = totalindex % 8;
                // The current value picks the branch by its runtime type. A null value matches no
                // branch, so the field stays unset while the position still advances for bit and
                // byte fields.
                var value = item.Value.GetValue(this);
                if (item.Key.SizeType == DataSizeType.Bit)
                {
                    // The mask is (0xff >> (8 - Size)) << bindex; a 3-bit field at bit 4 gives
                    // 0x70, and byte 0xA3 yields 0x20 >> 4 = 2. Only one byte is read, so a bit
                    // field must not cross a byte boundary.
                    if (value is byte)
                        item.Value.SetValue(this, (byte)((context[offset + index] & (0xff >> (8-item.Key.Size) << bindex)) >> bindex));
                    else if(value is bool)
                        item.Value.SetValue(this, Convert.ToBoolean((context[offset + index] & (0xff >> (8 - item.Key.Size) << bindex)) >> bindex));
                    else if (value is System.Enum)
                    {
                        if (item.Value.PropertyType.GetEnumUnderlyingType() == typeof(byte))
                            item.Value.SetValue(this, System.Enum.ToObject(item.Value.PropertyType, (context[offset + index] & (0xff >> (8 - item.Key.Size) << bindex)) >> bindex));
                        else
                            throw new NotImplementedException();
                    }
                    else if (value is Int32)
                        item.Value.SetValue(this, Convert.ToInt32((context[offset + index] & (0xff >> (8 - item.Key.Size) << bindex)) >> bindex));
                    // Bit fields advance the position by their width in bits.
                    totalindex += item.Key.Size;
                }
                else if (item.Key.SizeType == DataSizeType.Byte)
                {
                    // Byte fields start at totalindex / 8 and ignore bindex, so any preceding bit
                    // fields should fill whole bytes.
                    if (value is byte)
                    {
                        item.Value.SetValue(this, context[offset + index]);
                    }
                    else if (value is uint)
                    {
                        // Copies Size bytes into a zeroed 4-byte buffer, so a smaller Size
                        // zero-extends the value; BitConverter uses machine byte order. On
                        // little-endian hardware, a 2-byte field holding 0x34, 0x12 reads as
                        // 0x1234.
                        byte[] bytes = new byte[4];
                        System.Array.Copy(context, offset + index, bytes, 0, item.Key.Size);
                        item.Value.SetValue(this, BitConverter.ToUInt32(bytes, 0));
                    }
                    else if (value is UInt64)
                    {
                        byte[] bytes = new byte[8];
                        System.Array.Copy(context, offset + index, bytes, 0, item.Key.Size);
                        item.Value.SetValue(this, BitConverter.ToUInt64(bytes, 0));
                    }
                    else if (value is UInt16)
                    {
                        byte[] bytes = new byte[2];
                        System.Array.Copy(context, offset + index, bytes, 0, item.Key.Size);
                        item.Value.SetValue(this, BitConverter.ToUInt16(bytes, 0));
                    }
                    else if (value is Int32)
                    {
                        byte[] bytes = new byte[4];
                        System.Array.Copy(context, offset + index, bytes, 0, item.Key.Size);
                        item.Value.SetValue(this, BitConverter.ToInt32(bytes, 0));
                    }
                    else if (value is System.Enum)
                    {
                        // A byte-based enum reads exactly one byte, whatever Size says.
                        if (item.Value.PropertyType.GetEnumUnderlyingType() == typeof(byte))
                            item.Value.SetValue(this, System.Enum.ToObject(item.Value.PropertyType, (context[offset + index])));
                        else
                            throw new NotImplementedException();
                    }
                    else if(value is TracePackage)
                    {
                        // The nested package is parsed in place through a copy of the offset, so
                        // its own advance is discarded and the parent moves on by this property's
                        // Size; the two sizes should agree.
                        int noffset = offset + index;
                        ((TracePackage)value).Deserialize(context, ref noffset);
                    }
                    totalindex += item.Key.Size * 8;
                }
                else if(item.Key.SizeType == DataSizeType.Array)
                {
                    // Fills the existing array in place, so it must already hold at least Size
                    // elements; each element takes ArrayItemSize bytes.
                    if (value is uint[])
                    {
                        var datalist = value as uint[];
                        for (int i = 0; i < item.Key.Size; i++)
                        {
                            byte[] bytes = new byte[4];
                            System.Array.Copy(context, offset + index, bytes, 0, item.Key.ArrayItemSize);
                            datalist[i] = BitConverter.ToUInt32(bytes, 0);
                            totalindex += item.Key.ArrayItemSize * 8;
                            // (totalindex + 1) / 8 equals totalindex / 8 whenever the position is
                            // byte-aligned, as it is after whole-byte items.
                            index = (totalindex + 1) / 8;
                        }
                    }
                    else if (value is byte[] && !item.Key.IsFixArraySize)
                    {
                        // The length comes from another property named by ArraySizePropertyName,
                        // read by reflection. That property must have a lower Sequence so it is
                        // already parsed; in TraceLogMessage, BufferLength at Sequence 3 precedes
                        // Buffer at Sequence 4.
                        var sizeProperty = this.GetType().GetProperty(item.Key.ArraySizePropertyName);
                        if(sizeProperty == null)
                            throw new NotImplementedException();
                        var datalist = new byte[Convert.ToInt32(sizeProperty.GetValue(this))];
                        // If the size property says 5, exactly five bytes are copied; a context
                        // shorter than that makes Array.Copy throw.
                        System.Array.Copy(context, offset + index, datalist, 0, datalist.Length);
                        item.Value.SetValue(this, datalist);
                        totalindex += datalist.Length * 8;
                        index = (totalindex + 1) / 8;
                    }
                }
            }

            offset = offset + totalSize;
        }

        /// <summary>
        /// Starts from a zeroed array of the declared Size, ORs bit fields into it and copies byte
        /// fields to their positions.
        /// </summary>
        public virtual byte[] Serialize()
        {
            int totalSize = (this.GetType().GetCustomAttributes(typeof(Data), false).First() as Data).Size;
            byte[] result = new byte[totalSize];
            int totalindex = 0;
            var properties = GetDataList();
            foreach (var item in properties)
            {
                var index = totalindex / 8;
                var bindex = totalindex % 8;
                var value = item.Value.GetValue(this);
                if (item.Key.SizeType == DataSizeType.Bit)
                {
                    if (value is byte)
                    {
                        // Values are shifted to bindex and ORed without masking, so each value
                        // must fit its bit width or it spills into the neighbouring fields.
                        result[index] |= (byte)(Convert.ToByte(value) << bindex);
                    }
                    else if (value is bool)
                    {
                        result[index] |= (byte)(Convert.ToByte(value) << bindex);
                    }
                    else if (value is System.Enum)
                    {
                        if (item.Value.PropertyType.GetEnumUnderlyingType() == typeof(byte))
                            result[index] |= (byte)(Convert.ToByte(value) << bindex);
                        else
                            throw new NotImplementedException();
                    }
                    else if (value is Int32)
                    {
                        // Only the low byte of an Int32 is used, so bit fields of eight or more
                        // bits throw.
                        var temp = BitConverter.GetBytes((Int32)value);
                        if (item.Key.Size < 8)
                            result[index] |= (byte)(temp[0] << bindex);
                        else
                            throw new NotImplementedException();
                    }
                    else
                        throw new NotImplementedException();
                    totalindex += item.Key.Size;
                }
                else if (item.Key.SizeType == DataSizeType.Byte)
                {
                    if (value is byte)
                    {
                        // A plain assignment overwrites any bits already ORed into this byte.
                        result[index] = Convert.ToByte(value);
                    }
                    else if (value is uint)
                    {
                        // Writes the first Size bytes of the machine-order representation; on
                        // little-endian hardware, 0x00012345 with Size 2 becomes 0x45, 0x23, and
                        // the upper bytes are dropped. A Size over 4 throws.
                        var temp = BitConverter.GetBytes((uint)value);
                        if (temp.Length < item.Key.Size)
                            throw new NotImplementedException();
                        System.Array.Copy(temp, 0, result, index, item.Key.Size);
                    }
                    else if (value is Int32)
                    {
                        var temp = BitConverter.GetBytes((Int32)value);
                        if (temp.Length < item.Key.Size)
                            throw new NotImplementedException();
                        System.Array.Copy(temp, 0, result, index, item.Key.Size);
                    }
                    else if (value is System.Enum)
                    {
                        if (item.Value.PropertyType.GetEnumUnderlyingType() == typeof(byte))
                            result[index] |= (byte)(Convert.ToByte(value) << bindex);
                        else
                            throw new NotImplementedException();
                    }
                    else if (value is TracePackage)
                    {
                        // The nested package serializes on its own and must produce exactly this
                        // property's Size in bytes.
                        var temp = ((TracePackage)value).Serialize();
                        if (item.Key.Size != temp.Length)
                            throw new NotImplementedException();
                        System.Array.Copy(temp, 0, result, index, temp.Length);
                    }
                    else
                        throw new NotImplementedException();
                    totalindex += item.Key.Size * 8;
                }
                else if(item.Key.SizeType == DataSizeType.Array)
                {
                    // Each element contributes its first ArrayItemSize bytes, written back to back
                    // from the current byte. The position then advances by Size items whatever the
                    // array length, so the array should hold exactly Size elements.
                    if (value.GetType().IsArray && value.GetType().GetElementType().IsEquivalentTo(typeof(uint)))
                    {
                        var datalist = value as uint[];
                        var nindex = index;
                        foreach (var d in datalist)
                        {
                            var temp = BitConverter.GetBytes(d);
                            if (temp.Length < item.Key.ArrayItemSize)
                                throw new NotImplementedException();
                            System.Array.Copy(temp, 0, result, nindex, item.Key.ArrayItemSize);
                            nindex += item.Key.ArrayItemSize;
                        }
                    }
                    totalindex += item.Key.ArrayItemSize * item.Key.Size * 8;
                }
            }

            // The integer division means trailing bits that fill less than a byte pass the check;
            // for example, 17 bits still count as 2 bytes.
            if (totalindex / 8 != totalSize)
                throw new System.ApplicationException("The total size not match with serialize size!");

            return result;
        }
    }
}
