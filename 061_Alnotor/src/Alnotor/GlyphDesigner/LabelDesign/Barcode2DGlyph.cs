using Special.Gui;
using ZintNet;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    /// <summary>
    /// The older two-dimensional barcode glyph a saved page may hold. Written from its callers (GlyphInfo saves
    /// these three values): its text, symbology and resolution.
    /// </summary>
    public class Barcode2DGlyph : Glyph
    {
        public string Text { get; set; }

        public Symbology Symbology { get; set; }

        public int Resolution { get; set; }
    }
}
