/*
 * Gets or sets a glyph's visibility as a string value.
 */
namespace Alnotor.GlyphDesigner
{
    public interface IGlyphVisible
    {
        string GlyphVisible { get; set; }
    }
}
