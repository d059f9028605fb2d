using Special.Design;
using Special.Gui;

namespace Alnotor.GlyphDesigner.LabelDesign
{
	/// <summary>
	/// The model designer of the glyphs over a report control (in no part; written from its callers, the table's and
	/// the section's designers, which make their own bindings): a field bound to such a glyph sets its Text; its page is a label page.
	/// </summary>
	public class DevXGlyphModelDesigner : GlyphModelDesigner
	{
		public DevXGlyphModelDesigner(Glyph glyph, DesignPage designPage)
			: base(glyph, designPage)
		{
		}

		public new GlyphDesignerPage DesignPage
		{
			get { return base.DesignPage as GlyphDesignerPage; }
		}

		protected virtual DataBinding CreateDataBinding(string bindingName, string componentName)
		{
			return new TextDataBinding(componentName, bindingName);
		}
	}
}
