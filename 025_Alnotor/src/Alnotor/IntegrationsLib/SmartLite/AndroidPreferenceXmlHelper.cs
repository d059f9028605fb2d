/*
 * Reads and writes single entries of an XML preference file through the Java DOM API. Entries are
 * "string" elements holding text and "int" elements holding a value attribute, both keyed by a
 * name attribute. Every call parses the whole file again, finds the first element whose name
 * matches case-insensitively, and a write saves the whole document back to the same path.
 */
using System.Text;

using Java.IO;
using Javax.Xml.Parsers;
using Javax.Xml.Transform;
using Javax.Xml.Transform.Dom;
using Javax.Xml.Transform.Stream;

using Org.W3c.Dom;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.IntegrationsLib.SmartLite
{
    internal static class AndroidPreferenceXmlHelper
    {
        const string IntTag = "int";
        const string StringTag = "string";
        const string NameAttribute = "name";
        const string ValueAttribute = "value";
        const string Utf8Encoding = "utf-8";
        const string YesValue = "yes";
        const string XmlMethod = "xml";

        /// <summary>
        /// Scans "string" elements in document order and returns the text of the first one whose
        /// name attribute equals preferenceName, ignoring case. If none matches, it returns false
        /// and value stays null.
        /// </summary>
        public static bool TryGetStringValue(string fileName, string preferenceName, out string value)
        {
            value = null;

            using (IDocument d = LoadDocument(fileName))
            using (INodeList l = d.GetElementsByTagName(StringTag))
            {
                for (int i = 0; i < l.Length; ++i)
                {
                    using (var e = l.Item(i) as IElement)
                    {
                        if (e != null && (string.Compare(e.GetAttribute(NameAttribute), preferenceName, true) == 0))
                        {
                            value = e.TextContent;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Updates the first "int" element whose name matches, ignoring case, or adds one if none
        /// does. The value is written verbatim as the value attribute, then the whole file is
        /// rewritten. Elements that don't match are disposed during the scan; the chosen one is
        /// disposed after saving.
        /// </summary>
        public static void SetIntValue(string fileName, string preferenceName, string preferenceValue)
        {
            using (IDocument d = LoadDocument(fileName))
            using (INodeList l = d.GetElementsByTagName(IntTag))
            {
                IElement p = null;

                for (int i = 0; i < l.Length; ++i)
                {
                    var e = l.Item(i) as IElement;
                    if (e != null)
                    {
                        if (string.Compare(e.GetAttribute(NameAttribute), preferenceName, true) == 0)
                        {
                            p = e;
                            break;
                        }

                        e.Dispose();
                    }
                }

                // A missing preference becomes a new "int" element appended as the last child of
                // the root element.
                if (p == null)
                {
                    p = d.CreateElement(IntTag);

                    p.SetAttribute(NameAttribute, preferenceName);

                    using (var root = d.DocumentElement)
                        root.AppendChild(p);
                }

                p.SetAttribute(ValueAttribute, preferenceValue);

                SaveDocument(d, fileName);

                p.Dispose();
            }
        }

        /// <summary>
        /// Namespace awareness and entity expansion are turned off. Parsing errors from the builder
        /// are not caught here, so they reach the caller.
        /// </summary>
        static IDocument LoadDocument(string fileName)
        {
            using (var f = DocumentBuilderFactory.NewInstance())
            {
                f.NamespaceAware = false;
                f.ExpandEntityReferences = false;
                using (var b = f.NewDocumentBuilder())
                using (var file = new File(fileName))
                    return b.Parse(file);
            }
        }

        static void SaveDocument(IDocument document, string fileName)
        {
            // The output is written as UTF-8 XML with a standalone="yes" declaration and replaces
            // the file's previous contents.
            document.XmlStandalone = true;

            using (var f = TransformerFactory.NewInstance())
            using (var t = f.NewTransformer())
            using (var s = new DOMSource(document))
            using (var file = new File(fileName))
            using (var r = new StreamResult(file))
            {
                t.SetOutputProperty(OutputKeys.Method, XmlMethod);
                t.SetOutputProperty(OutputKeys.Encoding, Utf8Encoding);
                t.SetOutputProperty(OutputKeys.Standalone, YesValue);
                t.Transform(s, r);
            }
        }
    }
}
