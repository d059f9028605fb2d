/*
 * Declares a RichTextBox that adds nothing to TextBoxBase and only forwards its three
 * constructors.
 */
namespace Alnotor.CompactForms
{
	public class RichTextBox : System.Windows.Forms.TextBoxBase
	{
		public RichTextBox() : base() { }
		public RichTextBox(bool ownview) : base(ownview) { }
		public RichTextBox(Android.Content.Context context) : base(context) { }
	}
}
