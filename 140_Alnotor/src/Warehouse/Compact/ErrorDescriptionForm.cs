namespace Alnotor.Warehouse.Compact
{
	using System.Windows.Forms;

	/// <summary>
	/// The description of an error the user adds (ErrorAddAction, for an error that asks for one); in no part for the
	/// WinForms build (InfoForm.cs holds Android's), written from its caller: the error's description in a box,
	/// Enter keeps what was typed and closes.
	/// </summary>
	public class ErrorDescriptionForm : Form
	{
		private readonly TextBox box = new TextBox { Multiline = true, Dock = DockStyle.Fill };
		private Error error;

		public ErrorDescriptionForm()
		{
			Controls.Add(box);
			box.KeyDown += (sender, e) =>
			{
				if (e.KeyCode != Keys.Enter)
					return;
				error.Description = box.Text;
				Close();
			};
		}

		public Error Error
		{
			get { return error; }
			set { error = value; box.Text = value.Description; }
		}
	}
}
