namespace Special.Gui
{
	/// <summary>
	/// A push-button glyph (in no part; written from its one caller, DesignPageSerializer, which lists it among the
	/// glyphs a saved page may hold).
	/// </summary>
	public class Button : Glyph
	{
	}
}
