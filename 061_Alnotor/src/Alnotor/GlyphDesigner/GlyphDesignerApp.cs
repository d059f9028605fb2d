using Special.Design;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// The label designer's design application: the designer providers of the glyphs, the designer's settings and its active page.
	/// Written from its callers.
	/// </summary>
	public class GlyphDesignerApp : DesignApplication
	{
		private static readonly Settings settings = new Settings();

		public static Settings Settings
		{
			get { return settings; }
		}

		/// <summary>
		/// The page being worked on (printed).
		/// </summary>
		public GlyphDesignerPage ActivePage { get; set; }
	}
}
