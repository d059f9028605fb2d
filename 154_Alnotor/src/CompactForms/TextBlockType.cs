namespace Alnotor.CompactForms
{
	/// <summary>
	/// Type of a markuper internal block representation
	/// </summary>
	public enum TextBlockType
	{
		/// <summary>
		/// This enum has no member with value 0. default(TextBlockType), such as an unassigned
		/// field, is an unnamed value, not Unknown. Unknown must be set explicitly.
		/// </summary>
		Unknown = -1,
		Base = 1,
		CDATA = 2,
		/// <summary>
		/// Implicit numbering continues from CDATA = 2, so InplaceControl = 3 through Text = 12.
		/// Inserting a member here renumbers every later one.
		/// </summary>
		InplaceControl,
		Br,
		Button,
		Expression,
		Hr,
		Html,
		Image,
		Input,
		NewLine,
		SysFormat,
		Text,
	}
}
