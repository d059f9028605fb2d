using System.Drawing;

namespace Alnotor.CompactForms
{
	/// <summary>
	/// The forms' label (AdvLabel's base): the WinForms label. Written from the forms that use it.
	/// </summary>
	public class Label : System.Windows.Forms.Label
	{
		/// <summary>
		/// Sets the text only when it differs, so a caller sees from RealSize whether the label changed (ActionSession's
		/// header and footer); the text is shown as given.
		/// </summary>
		public void SetOrUpdateTemplatedText(string text)
		{
			if (Text != text)
				Text = text;
		}

		/// <summary>
		/// The size the text needs at the label's width.
		/// </summary>
		public Size RealSize
		{
			get { return GetPreferredSize(new Size(Width, 0)); }
		}

		public int RealHeight
		{
			get { return RealSize.Height; }
		}
	}
}
