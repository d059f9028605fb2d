namespace Special.Gui
{
	/// <summary>
	/// A ruler along an edge of the label designer's panel, and the bar where the two rulers meet (DesignPanel
	/// creates them). Written from their callers, which only make and place them.
	/// </summary>
	public class Ruler : Glyph
	{
	}

	public class RulerBar : Glyph
	{
	}
}
