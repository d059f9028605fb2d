/*
 * Designer for text glyphs that fills in translated default text when the glyph has none.
 */
using Special.Design;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
	public class TextGlyphModelDesigner : GlyphModelDesigner
	{
		public TextGlyphModelDesigner(Glyph textGlyph, DesignPage designPage)
			: base(textGlyph, designPage)
		{
			// This needs a TextGlyph, because the hiding Component property below yields null
			// otherwise.
			if (string.IsNullOrEmpty(Component.Text))
				Component.Text = MultiLang.TR.Translate("BLLsuw-24", "Text");
		}

		public new TextGlyph Component => base.Component as TextGlyph;
	}
}
