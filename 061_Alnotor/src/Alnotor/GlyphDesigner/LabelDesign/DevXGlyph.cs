using Special.Gui;

namespace Alnotor.GlyphDesigner.LabelDesign
{
	/// <summary>
	/// The base of the label glyphs over a report control (DevXLabelGlyph, TableGlyph). Written from its callers:
	/// the report control it shows and the lock that every glyph's drawing takes.
	/// </summary>
	public class DevXGlyph : Glyph
	{
		public static readonly object LockForRender = new object();

		public DevExpress.XtraReports.UI.XRControl XrControl { get; set; }
	}
}
