namespace Special.Drawing
{
	/// <summary>
	/// A shape's fill pattern: None fills solid; any other value is GDI+'s HatchStyle of the same number (shapes cast
	/// it straight). Written from its callers, which name only None.
	/// </summary>
	public enum HatchStyle
	{
		None = -1,
	}
}
