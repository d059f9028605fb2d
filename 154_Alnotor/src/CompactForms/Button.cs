namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' button (AdvButton's base): the WinForms button. Written from the forms that use it.
	/// </summary>
	public class Button : System.Windows.Forms.Button
	{
	}
}
