/*
 * Loads component names from TraceComponents.xml and maps a numeric component id to its name for
 * the prefix that TraceCatalogParser builds. Loading runs during type initialization, because the
 * static instance field calls the constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ISHDiagnosticTool.Transport.Trace
{
    public class TraceComponentManager
    {
        private static Dictionary<KeyValuePair<string, string>, Dictionary<string, string>> components = new Dictionary<KeyValuePair<string, string>, Dictionary<string, string>>();
        private static Dictionary<int, string> dicComponentsById = new Dictionary<int, string>();
        /// <summary>
        /// Must stay after the two dictionaries, since static initializers run in textual order and
        /// the constructor fills those dictionaries.
        /// </summary>
        private static TraceComponentManager instance = new TraceComponentManager();

        private TraceComponentManager()
        {
            XmlDocument document = new XmlDocument();
            document.Load(@".\Resource\TraceComponents.xml");

            XmlNodeList TraceConfigList = document.GetElementsByTagName("TraceConfig");
            // Only the first TraceConfig element is read. Its children and their children are each
            // cast to XmlElement, so only element nodes may appear there.
            for (int i = 0; i < TraceConfigList[0].ChildNodes.Count; i++)
            {
                XmlElement item = (XmlElement)TraceConfigList[0].ChildNodes[i];
                KeyValuePair<string, string> pairIpMap = new KeyValuePair<string,string>(item.GetAttribute(@"Index"), item.GetAttribute(@"Name"));
                Dictionary<string, string> pairMaskMap = new Dictionary<string, string>();

                for (int j = 0; j < item.ChildNodes.Count; j++)
                {
                    XmlElement child = (XmlElement)item.ChildNodes[j];
                    pairMaskMap.Add(child.GetAttribute(@"MaskIndex"), child.GetAttribute(@"Name"));

                    // The parent Index is shifted above a 4-bit MaskIndex, so Index 3 with
                    // MaskIndex 5 gives 0x35, which is 53. A MaskIndex above 15 spills into the
                    // next Index's range.
                    int id = System.Convert.ToInt32((item.GetAttribute(@"Index"))) << 4 | System.Convert.ToInt32((child.GetAttribute(@"MaskIndex"))); //id size = MaskIndex 4
                    string name = child.GetAttribute(@"Name");
                    // Add throws on a duplicate id, and during type initialization that surfaces
                    // as a TypeInitializationException.
                    dicComponentsById.Add(id, name);
                }
                components.Add(pairIpMap, pairMaskMap);
            }
        }

        public static TraceComponentManager GetInstance()
        {
            if (instance == null)
            {
                instance = new TraceComponentManager();
            }
            return instance;
        }

        public static string GetComponentsById(int id)
        {
            string result = string.Empty;
            if(dicComponentsById.ContainsKey(id))
            {
                result = dicComponentsById[id];
            }
            else
            {
                result = "UNKNOWN_COMPONENT";
            }
            return result;
        }
    }
}
