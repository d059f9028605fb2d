namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' check box: the WinForms check box (the Android one wraps the native view). Written from the
	/// screens that use it (PrinterSelectAction's filter).
	/// </summary>
	public class CheckBox : System.Windows.Forms.CheckBox
	{
	}
}
