using Special.Design;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// A label page of the label designer: a design page with its data bindings, its modified mark and the property
	/// grid the designer window keeps in step with it. Written from its callers, so far those that build: its surface
	/// is the glyph panel (GlyphPanel), which is not built yet, so the page has none.
	/// </summary>
	public class GlyphDesignerPage : DesignPage
	{
		private readonly DataBindingTable bindingTable = new DataBindingTable();

		public GlyphDesignerPage(GlyphDesignerApp designApp)
			: base(designApp)
		{
		}

		public override Glyph DesignSurface
		{
			get { return null; }
		}

		public DataBindingTable BindingTable
		{
			get { return bindingTable; }
		}

		public PropertyGridSync PropertyGridSync { get; set; }

		public bool Modified { get; set; }
	}
}
