/*
 * Turns XML into nested Dictionary<string, object> and List<object> values. ParseXML loads text or
 * a stream and passes the root element to Parse, which recurses over the children and writes each
 * result into its parent through AddProperty. Attributes become trimmed string entries, and
 * childless elements without attributes become their trimmed text. The Read helpers pull typed
 * values back out by key.
 */
namespace Alnotor.XmlExtension
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    public static class XmlToDynamic
    {
        /// <summary>
        /// Key under which an element's own trimmed text is stored when the element also has
        /// attributes, e.g. &lt;a id="1"&gt;x&lt;/a&gt; gives id = "1" and ___content = "x".
        /// </summary>
        public const string ElementText = "___content";

        public static void Parse(object parent, XElement node)
        {
            if (node.HasElements)
            {
                var name = node.Elements().First().Name.LocalName;

                // Only the first child's name decides list mode. For <r><i>1</i><i>2</i></r>, r
                // maps to a dictionary whose "i" key holds the list ["1", "2"]. Children with
                // other names join that list and lose their names.
                if (node.Elements(name).Count() > 1)
                {
                    var item = new Dictionary<string, object>();
                    var list = new List<object>();
                    foreach (var element in node.Elements())
                        Parse(list, element);

                    if (node.HasAttributes)
                    {
                        foreach (var attribute in node.Attributes())
                            AddProperty(item, attribute.Name.ToString(), attribute.Value.Trim());
                        // node.Value joins the text of all descendants, so here the content
                        // includes the children's text too.
                        if (node.Value != null && !string.IsNullOrEmpty(node.Value.Trim()))
                            AddProperty(item, ElementText, node.Value.Trim());
                    }

                    AddProperty(item, name, list);

                    AddProperty(parent, node.Name.ToString(), item);
                }
                else
                {
                    var item = new Dictionary<string, object>();

                    foreach (var attribute in node.Attributes())
                        AddProperty(item, attribute.Name.ToString(), attribute.Value.Trim());

                    // Children are written by key, so a repeated name that is not first overwrites
                    // earlier entries and the last one wins. A child named like an attribute
                    // replaces that attribute's value.
                    foreach (var element in node.Elements())
                        Parse(item, element);

                    AddProperty(parent, node.Name.ToString(), item);
                }
            }
            else
            {
                if (node.HasAttributes)
                {
                    var item = new Dictionary<string, object>();
                    foreach (var attribute in node.Attributes())
                        AddProperty(item, attribute.Name.ToString(), attribute.Value.Trim());

                    if (node.Value != null && !string.IsNullOrEmpty(node.Value.Trim()))
                        AddProperty(item, ElementText, node.Value.Trim());

                    AddProperty(parent, node.Name.ToString(), item);
                }
                else
                    AddProperty(parent, node.Name.ToString(), node.Value.Trim());
            }
        }

        /// <summary>
        /// A list parent gets the value appended and the name ignored. Any other parent is treated
        /// as a string-keyed dictionary and assigned by key.
        /// </summary>
        private static void AddProperty(object parent, string name, object value)
        {
            if (parent is List<object>)
            {
                (parent as List<object>).Add(value);
            }
            else
            {
                (parent as IDictionary<string, object>)[name] = value;
            }
        }

        public static Dictionary<string, object> ParseXML(this string text)
        {
            var xdoc = XDocument.Parse(text);
            var obj = new Dictionary<string, object>();
            // Only the document's root element is parsed. Malformed XML throws from
            // XDocument.Parse.
            Parse(obj, xdoc.Elements().First());
            return obj;
        }

        public static Dictionary<string, object> ParseXML(this Stream stream)
        {
            // The reader is disposed here, but the stream itself is left open.
            using (XmlReader rd = XmlReader.Create(stream))
            {
                XDocument xdoc = XDocument.Load(rd);
                var obj = new Dictionary<string, object>();
                Parse(obj, xdoc.Elements().First());
                return obj;
            }
        }

        /// <summary>
        /// Returns null when the key is missing or the value is not a string, e.g. a nested
        /// dictionary.
        /// </summary>
        public static string ReadString(this IDictionary<string, object> self, string key)
        {
            if (!self.ContainsKey(key)) return null;
            return self[key] as string;
        }

        /// <summary>
        /// Returns 0 for a missing key, a non-string value or unparsable text, so a stored "0"
        /// cannot be told apart from these cases.
        /// </summary>
        public static int ReadInt(this IDictionary<string, object> self, string key)
        {
            if (!self.ContainsKey(key)) return 0;
            var txt = self[key] as string;
            try
            {
                return int.Parse(txt);
            }
            catch
            {
                // ignored
            }
            return 0;
        }

        /// <summary>
        /// Same fallback pattern as ReadInt: false is returned when the key is missing or the text
        /// is not a boolean.
        /// </summary>
        public static bool ReadBool(this IDictionary<string, object> self, string key)
        {
            if (!self.ContainsKey(key)) return false;
            var txt = self[key] as string;
            try
            {
                return bool.Parse(txt);
            }
            catch
            {
                // ignored
            }
            return false;
        }
    }
}
