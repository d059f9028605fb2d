/*
 * Converts a designer page to XML text and back, and reads or writes that XML as files. Saving
 * goes from the page to a DesignPageInfo snapshot, then through XmlSerializer into a string; file
 * saves reparse that string into an XmlDocument before writing it. Loading reads the file's text,
 * deserializes a DesignPageInfo and has it rebuild the page for a GlyphDesignerApp. Every path
 * gets its serializer from GetXmlSerializer, so reading and writing share one set of overrides,
 * one list of known glyph types, the "Alnotor" root element and the "Alnotor.GlyphDesigner"
 * default namespace. Arrays of TransformationPanelInfo go through the same machinery with the
 * array as the root type.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Alnotor.Barcoding;
using Alnotor.Reporting;
using DevExpress.XtraReports.UI;
using Special.Design;
using Special.Drawing;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    public class DesignPageSerializer 
    {
        public DesignPageSerializer()
        {
        }

        #region Methods

        /// <summary>
        /// Lists the types the serializer must know besides the root type, because pages hold
        /// glyphs and bindings through base-typed members such as Glyph; a glyph class missing here
        /// cannot be written or read. It is virtual so a subclass can extend the list, and a
        /// subclass should keep these entries so that XML already written still loads.
        /// </summary>
        protected virtual Type[] GetAdditionalTypes() 
        {
            return new Type[] {
                typeof(RectangleGlyph)
                ,typeof(Special.Gui.Button)
                ,typeof(EllipseGlyph)
                ,typeof(LineGlyph)
                ,typeof(Special.Gui.TextGlyph)
                ,typeof(Alnotor.GlyphDesigner.LabelDesign.DevXBarCodeGlyph)
                ,typeof(Alnotor.GlyphDesigner.LabelDesign.DevXImageGlyph)
                ,typeof(Alnotor.GlyphDesigner.LabelDesign.DevXLabelGlyph)
                ,typeof(TableGlyph)
                ,typeof(Alnotor.GlyphDesigner.LabelDesign.Barcode2DGlyph)
                ,typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph)
                ,typeof(Alnotor.GlyphDesigner.DataBinding)
                ,typeof(Alnotor.GlyphDesigner.TextDataBinding)
                ,typeof(Alnotor.GlyphDesigner.TableDataBinding)
           };
        }

        protected XmlSerializer GetXmlSerializer()
        {
            return GetXmlSerializer(typeof(DesignPageInfo));
        }
        /// <summary>
        /// Builds a serializer for rootType whose overrides apply to every nested Glyph-derived
        /// object. RotationCenter on Glyph is written as a Point element in the "Drawing"
        /// namespace, and the other listed members (fonts, cursor, theme, parent link, pens,
        /// brushes and the wrapped DevExpress controls) are left out of the XML. The Barcode2DGlyph
        /// and ZintBarcodeGlyph settings ignored here are not lost: GlyphInfo stores them as binary
        /// entries, and GlyphInfo.Restore sets them back.
        /// </summary>
        protected virtual XmlSerializer GetXmlSerializer(Type rootType)
        {
            XmlAttributes xmlElements = new XmlAttributes();

            XmlElementAttribute xml = new XmlElementAttribute();
            xml.Namespace = "Drawing";
            xml.Type = typeof(System.Drawing.Point);
            xml.ElementName = "RotationCenter";

            xmlElements.XmlElements.Add(xml);

            // One XmlAttributes instance with XmlIgnore set is shared by every member that must be
            // omitted; adding another member to omit only needs another Add call with this
            // instance.
            XmlAttributes xmlAttributes = new XmlAttributes();
            xmlAttributes.XmlIgnore = true;

            XmlAttributeOverrides xmlOverrides = new XmlAttributeOverrides();
            xmlOverrides.Add(typeof(Special.Gui.Glyph), "RotationCenter", xmlElements);
            xmlOverrides.Add(typeof(Special.Gui.Glyph), "Cursor", xmlAttributes);
            xmlOverrides.Add(typeof(Special.Gui.Glyph), "Theme", xmlAttributes);
            xmlOverrides.Add(typeof(Special.Gui.Glyph), "Font", xmlAttributes);
            xmlOverrides.Add(typeof(Special.Gui.Glyph), "Parent", xmlAttributes);
            xmlOverrides.Add(typeof(Special.Gui.Glyph), "DefaultFont", xmlAttributes);
            xmlOverrides.Add(typeof(ShapeGlyph), "Pen", xmlAttributes);
            xmlOverrides.Add(typeof(ShapeGlyph), "Brush", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.DevXGlyph), "XrControl", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.DevXBarCodeGlyph), "BarCode", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.DevXImageGlyph), "Picture", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.DevXLabelGlyph), "Label", xmlAttributes);
            xmlOverrides.Add(typeof(TableGlyph), "Table", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.Barcode2DGlyph), "Text", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.Barcode2DGlyph), "Symbology", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.Barcode2DGlyph), "Resolution", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), "SymbolID", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), "CompositeMode", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), "DatabarExpandedSegments", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), "Module", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), "DataMatrixSize", xmlAttributes);
            xmlOverrides.Add(typeof(Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph), "SeparatorGS1", xmlAttributes);

            Type[] types = GetAdditionalTypes();

            // XmlRootAttribute("Alnotor") replaces the root element name for any rootType, so a
            // single page and a panel array are both written under an Alnotor element; the last
            // argument is the default namespace for the elements.
            XmlSerializer serializer = new XmlSerializer(rootType, xmlOverrides, types, new XmlRootAttribute("Alnotor"), "Alnotor.GlyphDesigner");

            return serializer;
        }

        /// <summary>
        /// Serializes a DesignPageInfo snapshot of the page, so only what DesignPageInfo captures
        /// reaches the XML. The text is built in memory and returned; nothing is written to disk.
        /// </summary>
        public string Serialize(GlyphDesignerPage designPage)
        {
            if (designPage == null)
              throw new ArgumentNullException("designPage");

            DesignPageInfo pageInfo = new DesignPageInfo(designPage);

            XmlSerializer serializer = GetXmlSerializer();
            System.IO.StringWriter stringWriter = new StringWriter();

            XmlTextWriter writer = new XmlTextWriter(stringWriter);
            serializer.Serialize(writer, pageInfo);

            return stringWriter.ToString();
        }

        /// <summary>
        /// Serializes a set of host panels on their own. Each panel is wrapped in a
        /// TransformationPanelInfo, which reads its bounds, rotation, glyph and component name from
        /// designPage. panels must not be null, and each panel must have a design block in
        /// designPage because the wrapper looks the block up there. DeserializeVisuals reads this
        /// form back.
        /// </summary>
        public string Serialize(TransformationHostPanel[] panels, GlyphDesignerPage designPage)
        {
            // The array keeps the order of panels; index advances once per panel.
            TransformationPanelInfo[] panelInfos = new TransformationPanelInfo[panels.Length];
            int index = 0;
            foreach (TransformationHostPanel panel in panels)
            {
                TransformationPanelInfo panelInfo = new TransformationPanelInfo(panel, designPage);
                panelInfos[index++] = panelInfo;
            }

            XmlSerializer serializer = GetXmlSerializer(typeof(TransformationPanelInfo[]));
            System.IO.StringWriter stringWriter = new StringWriter();

            XmlTextWriter writer = new XmlTextWriter(stringWriter);
            serializer.Serialize(writer, panelInfos);

            return stringWriter.ToString();
        }

        /// <summary>
        /// Writes the same XML that Serialize returns. Because the string is parsed by LoadXml
        /// first, malformed output throws before the file is touched. An empty path throws
        /// ArgumentNullException, just as a null one does.
        /// </summary>
        public void SaveToFile(string filePath, GlyphDesignerPage designPage)
        {
            if (filePath == null || filePath == string.Empty)
              throw new ArgumentNullException("filePath");
         
            string xml = Serialize(designPage);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            doc.LoadXml(xml);

            doc.Save(filePath);
        }

        /// <summary>
        /// Reverses Serialize: it parses a DesignPageInfo and has it rebuild a live page bound to
        /// designApp. An empty xml string is rejected like a null one. Start and end are logged at
        /// debug level; the end message is in finally, so it is written even when an argument check
        /// or the parse throws.
        /// </summary>
        public GlyphDesignerPage Deserialize(string xml, GlyphDesignerApp designApp)
        {
            try
            {
                Log.Write("DesignPageSerializer.Deserialize начало", Log.LogType.Debug);
                if (xml == null || xml == string.Empty)
                  throw new ArgumentNullException("xml");

                if (designApp == null)
                  throw new ArgumentNullException("designApp");

                XmlSerializer serializer = GetXmlSerializer();
                StringReader strReader = new StringReader(xml);

                // Reading uses the same overrides and known types that writing used, because both
                // come from GetXmlSerializer.
                DesignPageInfo pageInfo = serializer.Deserialize(strReader) as DesignPageInfo;

                GlyphDesignerPage designPage = pageInfo.RestoreDesignPage(designApp);
                return designPage;
            }
            finally
            {
                Log.Write("DesignPageSerializer.Deserialize конец", Log.LogType.Debug);
            }
        }


        /// <summary>
        /// Reads back the panel array written by Serialize(panels, designPage). The infos come back
        /// as data only: Matrix stays null and the stored glyph values are not applied until
        /// Restore is called on each info.
        /// </summary>
        public TransformationPanelInfo[] DeserializeVisuals(string xml)
        {
            XmlSerializer serializer = GetXmlSerializer(typeof(TransformationPanelInfo[]));
            StringReader strReader = new StringReader(xml);

            TransformationPanelInfo[] mms = serializer.Deserialize(strReader) as TransformationPanelInfo[];
            return mms;
        }

        /// <summary>
        /// Reads the whole file as text and hands it to Deserialize, so the same checks and logging
        /// apply and the result is a live page.
        /// </summary>
        public GlyphDesignerPage  LoadFromFile(string filePath, GlyphDesignerApp designApp)
        {
            if (filePath == null || filePath == string.Empty)
                throw new ArgumentNullException("filePath");
            

            string xml;

            using (StreamReader reader = new StreamReader(filePath))
            {
                xml = reader.ReadToEnd();
            }
            return Deserialize(xml, designApp);
        }

        /// <summary>
        /// Reads the file the same way as the other overload, but stops at the DesignPageInfo, with
        /// no GlyphDesignerApp and no rebuilt page.
        /// </summary>
        public DesignPageInfo LoadFromFile(string filePath)
        {
            if (filePath == null || filePath == string.Empty)
                throw new ArgumentNullException("filePath");

            string xml;

            using (StreamReader reader = new StreamReader(filePath))
            {
                xml = reader.ReadToEnd();
            }
            XmlSerializer serializer = GetXmlSerializer();
            StringReader strReader = new StringReader(xml);

            DesignPageInfo pageInfo = serializer.Deserialize(strReader) as DesignPageInfo;
            return pageInfo;
        }

        /// <summary>
        /// Writes an existing DesignPageInfo directly, without the snapshot step that Serialize
        /// performs; the rest follows the same route from string to XmlDocument to file.
        /// </summary>
        public void SaveToFile(string filePath, DesignPageInfo pageInfo)
        {
            if (filePath == null || filePath == string.Empty)
                throw new ArgumentNullException("filePath");

            if (filePath == null || filePath == string.Empty)
                throw new ArgumentNullException("filePath");


            XmlSerializer serializer = GetXmlSerializer();
            System.IO.StringWriter stringWriter = new StringWriter();

            XmlTextWriter writer = new XmlTextWriter(stringWriter);
            serializer.Serialize(writer, pageInfo);
            String xml = stringWriter.ToString();
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            doc.LoadXml(xml);

            doc.Save(filePath);
        }

        /// <summary>
        /// A page template read as its info, its panels' glyphs restored (the print server draws them: PrintingRaw),
        /// each in its host panel at the panel's bounds on one page panel, as the designer holds them (a table draws at
        /// its host panel's place on the page panel: TableXRControl).
        /// </summary>
        public DesignPageInfo DeserializeInfo(string xml)
        {
            // The cast throws if the root does not deserialize as a DesignPageInfo.
            DesignPageInfo pageInfo = (DesignPageInfo)GetXmlSerializer().Deserialize(new StringReader(xml));
            // A page panel with no owner collects one host panel per stored panel.
            var pagePanel = new PageTransformPanel(null);
            foreach (TransformationPanelInfo panel in pageInfo.Panels)
            {
                var host = new TransformationHostPanel { Bounds = panel.Bounds };
                // Restore rebuilds the info's Matrix from MatrixElements and applies the stored
                // binary values to its glyph. GlyphInfo.Restore returns the same glyph object that
                // the info holds, so the returned pageInfo carries the restored glyphs.
                host.Children.Add(panel.Restore());
                pagePanel.Children.Add(host);
            }
            return pageInfo;
        }
        #endregion
    }
}
