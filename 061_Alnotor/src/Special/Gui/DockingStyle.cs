namespace Special.Gui
{
	/// <summary>
	/// How a glyph is laid out in its parent: None keeps its bounds, Fill and All take the parent's whole client area.
	/// Written from its callers.
	/// </summary>
	public enum DockingStyle
	{
		None,
		Fill,
		All,
	}
}
