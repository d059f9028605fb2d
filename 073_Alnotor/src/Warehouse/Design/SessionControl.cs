using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The debugger's session panel: the handheld's session values, by name (Debugger.SessionControl). In no part;
	/// written from its callers.
	/// </summary>
	internal class SessionControl : UserControl
	{
		private readonly Debugger debugger;
		private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details };

		public SessionControl(Debugger debugger)
		{
			this.debugger = debugger;
			list.Columns.Add("Name", 150);
			list.Columns.Add("Value", 300);
			Controls.Add(list);
		}

		/// <summary>The session values by name.</summary>
		public System.Collections.IDictionary Session
		{
			get { return (System.Collections.IDictionary)debugger.Session; }
		}

		/// <summary>The list shows the values the handheld sent last.</summary>
		public void UpdateList()
		{
			list.Items.Clear();
			foreach (var pair in debugger.Session)
				list.Items.Add(new ListViewItem(new[] { pair.Key, pair.Value }));
		}
	}
}
