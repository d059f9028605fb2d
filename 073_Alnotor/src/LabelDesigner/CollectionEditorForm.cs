using System;
using System.Collections;
using System.Windows.Forms;

namespace Alnotor.LabelDesigner
{
	/// <summary>
	/// The dialog of the designer's list editors (ListEditor, ListToStringEditor): the list's items a line each,
	/// edited as text; GetList gives a new list of the given list's type with the lines. Written from its callers.
	/// </summary>
	public class CollectionEditorForm : Form
	{
		private readonly TextBox textBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, AcceptsReturn = true, WordWrap = false, Dock = DockStyle.Fill };
		private IList list;

		public CollectionEditorForm()
		{
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			Controls.Add(textBox);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public void SetList(IList list)
		{
			this.list = list;
			var lines = new string[list.Count];
			for (int i = 0; i < list.Count; i++)
				lines[i] = Convert.ToString(list[i]);
			textBox.Lines = lines;
		}

		public IList GetList()
		{
			IList result = (IList)Activator.CreateInstance(list.GetType());
			foreach (string line in textBox.Lines)
				result.Add(line);
			return result;
		}
	}
}
