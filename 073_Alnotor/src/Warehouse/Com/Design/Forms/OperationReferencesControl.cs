/*
 * Shows a list of found references in a grid and passes the item under a double-clicked row to the
 * supplied callback. Clicking a column header re-sorts by binding a new sorted list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MultiLang;

namespace Alnotor.Warehouse.Com.Design.Forms
{
	public partial class OperationReferencesControl : UserControl
	{
		Action<Com.Design.EnvironmentTree.FindItem> SelectNode;

		public OperationReferencesControl(List<Com.Design.EnvironmentTree.FindItem> items, Action<Alnotor.Warehouse.Com.Design.EnvironmentTree.FindItem> SelectNode)
		{
			InitializeComponent();
			this.dataGridView1.RowHeadersVisible = false;

			// Only the designer-defined columns appear; none are generated from FindItem's
			// properties.
			this.dataGridView1.AutoGenerateColumns = false;

			this.dataGridView1.DataSource = items;

			this.dataGridView1.AutoResizeColumns();
			this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			// TypeError gets a small share of the fill width with an 80-pixel floor; the
			// three-argument constructor can make it visible but never hides it.
			this.TypeError.FillWeight = 0.2f;
			this.TypeError.MinimumWidth = 80;
			this.SelectNode = SelectNode;
		}

		public OperationReferencesControl(List<Alnotor.Warehouse.Com.Design.EnvironmentTree.FindItem> items, Action<Alnotor.Warehouse.Com.Design.EnvironmentTree.FindItem> SelectNode, bool useTypeColumn)
			: this(items, SelectNode)
		{
			if (useTypeColumn)
				TypeError.Visible = true;
		}

		private void dataGridView1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.RowIndex < 0)
				return;
			// Row indices map straight into the bound list because sorting is done by replacing
			// the data source, not by the grid itself.
			var list = (List<EnvironmentTree.FindItem>)this.dataGridView1.DataSource;
			var item = list[e.RowIndex];
			this.SelectNode(item);
		}

		private void DataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			var source = this.dataGridView1.DataSource as List<EnvironmentTree.FindItem>;
			// Column 1 sorts by DisplayName then PropertyName, and any other column by
			// PropertyName then DisplayName; sorting is always ascending, so repeated clicks do
			// not reverse it.
			if (e.ColumnIndex == 1)
				source = source.OrderBy((d) => d.DisplayName).ThenBy((d) => d.PropertyName).ToList();
			else
				source = source.OrderBy((d) => d.PropertyName).ThenBy((d) => d.DisplayName).ToList();
			this.dataGridView1.DataSource = source;
		}
	}
}
