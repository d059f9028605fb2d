using System.IO;
using System.Xml.Serialization;
using Alnotor.GlyphDesigner.LabelDesign;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// The page template's XML for the label glyphs built (written for the print server's graphic labels:
    /// DesignPageSerializer, which writes and reads it in the designer, stays out with the table glyph it names): the
    /// serializer's form, root "Alnotor" in the "Alnotor.GlyphDesigner" namespace, the glyphs and bindings as its
    /// extra types, the members it leaves out left out. A page read back has its panels' glyphs restored.
    /// </summary>
    public static class DesignPageXml
    {
        static XmlSerializer GetXmlSerializer()
        {
            var ignore = new XmlAttributes { XmlIgnore = true };
            var overrides = new XmlAttributeOverrides();
            // The glyph's place (System.Drawing's rectangles beside Special.Drawing's points, one XML name each) comes
            // back from its saved data (GlyphInfo), as the panel's does from its Bounds.
            foreach (var member in new[] { "Cursor", "Theme", "Font", "Parent", "DefaultFont", "Bounds", "VirtualBounds", "ClientRectangle", "Location", "CenterPoint", "RotationCenter" })
                overrides.Add(typeof(Special.Gui.Glyph), member, ignore);
            overrides.Add(typeof(ShapeGlyph), "Pen", ignore);
            overrides.Add(typeof(ShapeGlyph), "Brush", ignore);
            overrides.Add(typeof(DevXGlyph), "XrControl", ignore);
            overrides.Add(typeof(DevXBarCodeGlyph), "BarCode", ignore);
            overrides.Add(typeof(DevXImageGlyph), "Picture", ignore);
            overrides.Add(typeof(DevXLabelGlyph), "Label", ignore);
            foreach (var member in new[] { "Text", "Symbology", "Resolution" })
                overrides.Add(typeof(Barcode2DGlyph), member, ignore);
            foreach (var member in new[] { "SymbolID", "CompositeMode", "DatabarExpandedSegments", "Module", "DataMatrixSize", "SeparatorGS1" })
                overrides.Add(typeof(ZintBarcodeGlyph), member, ignore);
            var types = new[] { typeof(RectangleGlyph), typeof(EllipseGlyph), typeof(LineGlyph), typeof(DevXBarCodeGlyph), typeof(DevXImageGlyph),
                typeof(DevXLabelGlyph), typeof(Barcode2DGlyph), typeof(ZintBarcodeGlyph), typeof(DataBinding), typeof(TextDataBinding) };
            return new XmlSerializer(typeof(DesignPageInfo), overrides, types, new XmlRootAttribute("Alnotor"), "Alnotor.GlyphDesigner");
        }

        public static string Serialize(DesignPageInfo pageInfo)
        {
            var writer = new StringWriter();
            GetXmlSerializer().Serialize(writer, pageInfo);
            return writer.ToString();
        }

        public static DesignPageInfo Deserialize(string xml)
        {
            var pageInfo = (DesignPageInfo)GetXmlSerializer().Deserialize(new StringReader(xml));
            foreach (TransformationPanelInfo panel in pageInfo.Panels)
                panel.Restore();
            return pageInfo;
        }
    }
}
