/*
 * Turns a received trace log message into one text line: a bracketed prefix of priority, timestamp
 * and component name, followed by the message text. String messages are decoded as UTF-8. A
 * catalog message carries a 4-byte id, which is looked up in a table loaded once from
 * TraceCatalog.xml. The printf-style conversions in the catalog string are then filled from the
 * argument bytes after the id. Component names come from TraceComponentManager.
 */
using ISHDiagnosticTool.Transport.Trace.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace ISHDiagnosticTool.Transport.Trace
{
    public class TraceCatalogParser
    {
        private static TraceCatalogParser instance;
        /// <summary>
        /// Keyed by the id attribute exactly as written in the XML, so ids there must match the
        /// form GetMessage builds: 0x followed by 8 lowercase hex digits.
        /// </summary>
        private static Dictionary<string, string> dicCatalog;
        private TraceCatalogParser()
        {
            dicCatalog = new Dictionary<string, string>();

            XmlDocument document = new XmlDocument();
            // The relative path is resolved against the process's current directory.
            document.Load(@".\Resource\TraceCatalog.xml");

            XmlNodeList TraceCatalogList = document.GetElementsByTagName("catalog");
            // Only the first catalog element is read, and each of its child nodes must be an
            // element, because every one is cast to XmlElement. Entry names match
            // case-insensitively, and for duplicate ids the first entry wins.
            for (int i = 0; i < TraceCatalogList[0].ChildNodes.Count; i++)
            {
                XmlElement entryElement = (XmlElement)TraceCatalogList[0].ChildNodes[i];
                if (entryElement.Name.ToLower() == "catalog_entry")
                { 
                    string id = entryElement.GetAttribute(@"id");
                    string str = entryElement.GetAttribute(@"string");
                    if (!dicCatalog.ContainsKey(id))
                        dicCatalog.Add(id, str);
                }
            }
        }

        /// <summary>
        /// The catalog is loaded on the first call only.
        /// </summary>
        public static TraceCatalogParser GetInstance()
        {
            if (instance == null)
            {
                instance = new TraceCatalogParser();
            }
            return instance;
        }

        /// <summary>
        /// Error results replace the prefix and end with a newline, while formatted messages keep
        /// the prefix and have no trailing newline.
        /// </summary>
        public string GetMessage(TraceLogMessage traceLogMessage)
        {
            string componentName = TraceComponentManager.GetComponentsById(traceLogMessage.Attribute.Component.Id);

            string result = "[" + traceLogMessage.Attribute.Priority.ToString() + ":" + traceLogMessage.Timestamp.ToString() + ":" + componentName + "]";

            if (traceLogMessage.Attribute.MessageType == 0) // if trace message type is STRING, just convert byte[] to string
                result += Encoding.UTF8.GetString(traceLogMessage.Buffer);
            else if (traceLogMessage.Attribute.MessageType == 1) // if trace message type is CATALOG, extract catalog id and convert catalog id to string
            {
                byte[] catalogId = new byte[4];
                Array.Copy(traceLogMessage.Buffer, catalogId, catalogId.Length);
                // The first 4 bytes are read in machine byte order and printed as 8 lowercase hex
                // digits. On a little-endian machine, bytes 34 12 00 00 give the key 0x00001234.
                string catalogKey = "0x" + BitConverter.ToUInt32(catalogId, 0).ToString("x8");

                if (dicCatalog.ContainsKey(catalogKey))
                {
                    string catalogString = dicCatalog[catalogKey];
                    if (traceLogMessage.Buffer.Length == 4) // if length of catalog message is 4, there is no variable arguments.
                        result += catalogString.Replace("%%", "%");
                    else
                    {
                        // offset walks messageArgs as each conversion takes its argument.
                        // Arguments are packed back to back: 4 bytes for d, i, o, u, x, X and p, 8
                        // for ld, 1 for c, and a zero-terminated run for s.
                        int offset = 0;
                        byte[] messageArgs = new byte[traceLogMessage.Buffer.Length - catalogId.Length];
                        Array.Copy(traceLogMessage.Buffer, catalogId.Length, messageArgs, 0, messageArgs.Length);
                        // convert variable arguments to string
                        string[] items = catalogString.Split('%');
                        // items[0] is the text before the first percent sign, and each later item
                        // begins with its conversion letter. For example, "Val %d of %s" with
                        // argument bytes 05 00 00 00 61 62 00 splits into "Val ", "d of " and "s",
                        // and produces "Val 5 of ab".
                        result += items[0];
                        for (int i = 1; i < items.Length; i++)
                        {
                            if (items[i].Length == 0) // "%%" leaves an empty item: a percent sign, then plain text
                            {
                                result += "%";
                                if (i + 1 < items.Length) result += items[++i];
                            }
                            else if (items[i][0] == 's')
                            {
                                // The string runs from offset to the next zero byte, which must
                                // exist. offset then moves past the string and its terminator, so
                                // 61 62 00 read at offset 4 gives "ab" and moves offset to 7.
                                byte[] sz = new byte[Array.IndexOf<byte>(messageArgs, 0, offset) - offset];
                                Array.Copy(messageArgs, offset, sz, 0, sz.Length);
                                result += Encoding.UTF8.GetString(sz);
                                result += items[i].Remove(0, 1);
                                offset += sz.Length + 1;
                            }
                            else if (items[i][0] == 'd' || items[i][0] == 'i')
                            {
                                int temp = BitConverter.ToInt32(messageArgs, offset);
                                result += Convert.ToString(temp, TraceConst.DECIMAL);
                                result += items[i].Remove(0, 1);
                                offset += sizeof(Int32);
                            }
                            else if (items[i][0] == 'o')
                            {
                                int temp = BitConverter.ToInt32(messageArgs, offset);
                                result += Convert.ToString(temp, TraceConst.OCTAL);
                                result += items[i].Remove(0, 1);
                                offset += sizeof(Int32);
                            }
                            else if (items[i][0] == 'u')
                            {
                                uint temp = BitConverter.ToUInt32(messageArgs, offset);
                                result += Convert.ToString(temp, TraceConst.DECIMAL);
                                result += items[i].Remove(0, 1);
                                offset += sizeof(UInt32);
                            }
                            else if (items[i][0] == 'x')
                            {
                                uint temp = BitConverter.ToUInt32(messageArgs, offset);
                                result += Convert.ToString(temp, TraceConst.HEXA_DECIMAL).ToLower();
                                result += items[i].Remove(0, 1);
                                offset += sizeof(UInt32);
                            }
                            else if (items[i][0] == 'X')
                            {
                                uint temp = BitConverter.ToUInt32(messageArgs, offset);
                                result += Convert.ToString(temp, TraceConst.HEXA_DECIMAL).ToUpper();
                                result += items[i].Remove(0, 1);
                                offset += sizeof(UInt32);
                            }
                            else if (items[i][0] == 'p')
                            {
                                uint temp = BitConverter.ToUInt32(messageArgs, offset);
                                // Shown as 8 upper-case hex digits with leading zeros and no 0x
                                // prefix.
                                result += temp.ToString("X8");
                                result += items[i].Remove(0, 1);
                                offset += sizeof(UInt32);
                            }
                            else if (items[i][0] == 'c')
                            {
                                result += string.Concat((char)messageArgs[offset]);
                                result += items[i].Remove(0, 1);
                                offset += 1;
                            }
                            else if (items[i][0] == 'n')
                            {
                                // Takes no argument and prints nothing for the conversion, only
                                // the text after the letter.
                                result += items[i].Remove(0, 1);
                            }
                            else if (items[i][0] == '%')
                            {
                                result += items[i];
                            }
                            else if (items[i].StartsWith("ld"))
                            {
                                // Checked after the single-letter cases; "l" matches none of them,
                                // so ld arrives here and takes 8 bytes.
                                long temp = BitConverter.ToInt64(messageArgs, offset);
                                result += Convert.ToString(temp, TraceConst.DECIMAL);
                                result += items[i].Remove(0, 2);
                                offset += sizeof(Int64);
                            }
                            else
                            {
                                result += "Invalid arguments: %" + items[i];
                                break; // the size of its argument is unknown, so the ones after it cannot be found
                            }
                        }
                    }
                }
                else
                {
                    // An unknown id drops the prefix, and this line is returned alone.
                    result = "Invalid catalog ID: " + catalogKey + System.Environment.NewLine;
                }
            }
            else
            {
                result = "Unsupported trace message type: " + traceLogMessage.Attribute.MessageType.ToString() + System.Environment.NewLine;
            }

            return result;
        }
    }
}
