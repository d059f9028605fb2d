/*
 * Classifies text or a stream as a label format by reading it as XML with a shared set of lenient
 * reader settings. IsMinimallyValidXml reports only whether the text reads to the end without an
 * XmlException. The two GetTypeLabel methods stop at the first node that marks a XAML template or
 * that belongs to the Alnotor.GlyphDesigner namespace. Malformed input counts as plain text, while
 * empty text counts as XML.
 */
using System.Xml;
using System.IO;

namespace System
{
    /// <summary>
    /// String маски
    /// </summary>
    public static class String_Extensions2
    {
        public static string FlagIsLabelText = "EECAC2E8-AD3E-4AB7-931E-8AA4D573E686";

        /// <summary>
        /// Builds new settings for each call: comments, processing instructions and whitespace are
        /// skipped, no schema validation runs, and CloseInput is false so the caller's reader or
        /// stream stays open after the XmlReader is disposed.
        /// </summary>
        private static XmlReaderSettings GetSetting()
        {
            return new XmlReaderSettings
            {
                CheckCharacters = true,
                ConformanceLevel = ConformanceLevel.Document,
                IgnoreComments = true,
                IgnoreProcessingInstructions = true,
                IgnoreWhitespace = true,
                ValidationFlags = System.Xml.Schema.XmlSchemaValidationFlags.None,
                ValidationType = ValidationType.None,
                CloseInput = false,
            };
        }

        /// <summary>
        /// Проверка на строку, как XML
        /// </summary>
        /// <returns>Если строка является валидной"true" иначе "false"</returns>
        public static bool IsMinimallyValidXml(this string text)
        {
            // Null or empty text is treated as valid.
            if (string.IsNullOrEmpty(text)) return true;
            using (StringReader stringReader = new StringReader(text))
            {
                XmlReaderSettings settings = GetSetting();
                using (XmlReader reader = XmlReader.Create(stringReader, settings))
                {
                    try
                    {
                        // Reading every node is what checks well-formedness; no node is inspected.
                        while (reader.Read())
                        { }
                        return true;
                    }
                    catch (System.Xml.XmlException)
                    {
                        return false;
                    }
                }
            }
        }


        /// <summary>
        /// Returns Xaml when the first non-declaration node is named FlowDocumentReportTemplate,
        /// Xml when a node in the Alnotor.GlyphDesigner namespace appears first, and Text
        /// otherwise, including malformed input. For example, "&lt;a
        /// xmlns=\"Alnotor.GlyphDesigner\"/&gt;" gives Xml, while "&lt;a/&gt;" gives Text.
        /// </summary>
        public static LabelTypes GetTypeLabel(this string text)
        {
            // Empty text is classed as Xml, not Text.
            if (string.IsNullOrEmpty(text)) return LabelTypes.Xml;
            using (StringReader stringReader = new StringReader(text))
            {
                XmlReaderSettings settings = GetSetting();

                bool isFirst = true;
                using (XmlReader reader = XmlReader.Create(stringReader, settings))
                {
                    try
                    {
                        while (reader.Read())
                        {
                            // XAML is recognised only when the root element is the first node
                            // read after the XML declaration; the settings skip comments,
                            // processing instructions and whitespace before it.
                            if (isFirst && reader.LocalName == "FlowDocumentReportTemplate")
                            {
                                return LabelTypes.Xaml;
                            }
                            else if (reader.NamespaceURI == "Alnotor.GlyphDesigner")
                            {
                                return LabelTypes.Xml;
                            }

                            if (reader.NodeType != XmlNodeType.XmlDeclaration)
                                isFirst = false;
                        }

                    }
                    catch (System.Xml.XmlException)
                    {
                        return LabelTypes.Text;
                    }
                }
            }
            // Well-formed XML with neither marker is Text.
            return LabelTypes.Text;
        }

        /// <summary>
        /// Runs the same test on a caller-owned stream, which stays open and is left wherever
        /// reading stopped. Unlike the string version, a well-formed document without either marker
        /// is classed as Xml here.
        /// </summary>
        public static LabelTypes GetTypeLabel(StreamReader stream)
        {
            XmlReaderSettings settings = GetSetting();

            bool isFirst = true;
            using (XmlReader reader = XmlReader.Create(stream, settings))
            {
                try
                {
                    while (reader.Read())
                    {
                        if (isFirst && reader.LocalName == "FlowDocumentReportTemplate")
                        {
                            return LabelTypes.Xaml;
                        }
                        else if (reader.NamespaceURI == "Alnotor.GlyphDesigner")
                        {
                            return LabelTypes.Xml;
                        }

                        if (reader.NodeType != XmlNodeType.XmlDeclaration)
                            isFirst = false;
                    }
                }
                catch (System.Xml.XmlException)
                {
                    // Malformed content is Text here too.
                    return LabelTypes.Text;
                }
            }

            return LabelTypes.Xml;
        }
    }
}
