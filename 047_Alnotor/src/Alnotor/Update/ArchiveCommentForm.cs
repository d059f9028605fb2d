using System.Windows.Forms;

namespace Alnotor.Update
{
	/// <summary>
	/// Комментарий к создаваемой резервной копии
	/// </summary>
	public class ArchiveCommentForm : Form
	{
		private readonly TextBox textBoxComment = new TextBox();

		public ArchiveCommentForm()
		{
			Text = "Создание архивной копии";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(360, 150);
			var label = new Label { Text = "Комментарий:", Location = new System.Drawing.Point(10, 12), AutoSize = true };
			textBoxComment.Multiline = true;
			textBoxComment.SetBounds(10, 30, 340, 80);
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new System.Drawing.Point(194, 118) };
			var cancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(275, 118) };
			Controls.AddRange(new Control[] { label, textBoxComment, ok, cancel });
			CancelButton = cancel;
		}

		public string Comment
		{
			get { return textBoxComment.Text; }
		}
	}
}
