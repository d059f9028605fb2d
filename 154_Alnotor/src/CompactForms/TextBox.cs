namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' text box: the WinForms text box with the error mark the forms draw a red border around
	/// (FormControl.OnPaint). Written from its callers.
	/// </summary>
	public class TextBox : System.Windows.Forms.TextBox
	{
		private bool contentError;

		public bool ContentError
		{
			get { return contentError; }
			set
			{
				contentError = value;
				if (Parent != null)
					Parent.Invalidate();
			}
		}
	}
}
