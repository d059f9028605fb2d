namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' button (AdvButton's base): the WinForms button. Written from the forms that use it.
	/// </summary>
	public class Button : System.Windows.Forms.Button
	{
		/// <summary>
		/// Gives the button the width its text needs (FormControl.CalcSystemButtons then fits the row to the form).
		/// </summary>
		public void RecalcSizeOfSystemButtonsDependingOnText()
		{
			Width = GetPreferredSize(System.Drawing.Size.Empty).Width;
		}
	}
}
