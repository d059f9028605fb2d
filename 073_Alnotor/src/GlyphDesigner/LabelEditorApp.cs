using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alnotor.Warehouse;

namespace Alnotor.GlyphDesigner.Editor
{
	/// <summary>
	/// The designer's label editor window (written from its callers, EnvLabels and the main window; the window of
	/// 061's visual label designer is in no part): the label's template code edited as text. Save hands the code
	/// to the label's node while the window stays open (the node saves it), Yes gives it back on closing.
	/// </summary>
	public class LabelEditorApp
	{
		static readonly List<Form> openForms = new List<Form>();

		/// <summary>Closes the open label editors; false when one of them stays open.</summary>
		public static bool CloseOpenEditorLabelForms()
		{
			foreach (Form form in openForms.ToArray())
				form.Close();
			return openForms.Count == 0;
		}

		public DialogResult OpenDocument(StorageConnector connector, PrintersBook printers, LabelTemplate label, out string code, System.Action<string, HashSet<string>> setTemplateCode)
		{
			using (Form form = new Form())
			{
				TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = label.TemplateCode };
				Button save = new Button { Text = MultiLang.TR.Translate("BLIKaw-1399", "Save"), Dock = DockStyle.Bottom };
				bool saved = false;
				save.Click += (s, e) => { setTemplateCode(text.Text, null); saved = true; };
				form.Text = label.Name;
				form.Controls.Add(text);
				form.Controls.Add(save);
				form.FormClosed += (s, e) => openForms.Remove(form);
				openForms.Add(form);
				form.ShowDialog();
				code = text.Text;
				return saved ? DialogResult.Yes : DialogResult.No;
			}
		}
	}
}
