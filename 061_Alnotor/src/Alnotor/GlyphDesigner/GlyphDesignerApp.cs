using Special.Design;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// The label designer's design application: the designer providers of the glyphs and the designer's settings.
	/// Written from its callers.
	/// </summary>
	public class GlyphDesignerApp : DesignApplication
	{
		private static readonly Settings settings = new Settings();

		public static Settings Settings
		{
			get { return settings; }
		}
	}
}
