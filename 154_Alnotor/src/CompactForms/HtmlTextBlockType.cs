namespace Alnotor.CompactForms
{
	/// <summary>
	/// Types of HTML to render in HTML-style text manarkup.
	/// </summary>
	public enum HtmlTextBlockType
	{
		Default,
		Regular,
		Bold,
		Italic,
		Underline
	}
}
