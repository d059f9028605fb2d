namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' label (AdvLabel's base): the WinForms label. Written from the forms that use it.
	/// </summary>
	public class Label : System.Windows.Forms.Label
	{
	}
}
