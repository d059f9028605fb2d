/*
 * Works as a debugger watch panel: the user types an expression or template, it is evaluated
 * through Debugger.Instance, and each distinct text is kept as a SessionPair shown in a DevExpress
 * grid. The Evaluate button and the Enter key both go through _btnEvaluate_Click, which records
 * history and then calls OnKeyEnter. Grid views are configured as they register, and each data
 * source change rebuilds a trailing Buttons column whose Refresh and Delete buttons re-evaluate or
 * drop a row.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Security;
using System.Windows.Forms;
using Alnotor.Warehouse.Compact;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using MultiLang;

namespace Alnotor.Warehouse.Design
{
	public partial class EvaluateControl : UserControl
	{
		/// <summary>
		/// Holds one entry per distinct expression text; it is the grid's data source, and each
		/// entry's tag keeps its evaluation type.
		/// </summary>
		SessionPairCollection _sessionPairs = new SessionPairCollection();

		public EvaluateControl()
		{
			InitializeComponent();
		}

		void OnKeyEnter()
		{
			// With no debugger connection nothing is evaluated and the grid is left unchanged.
			if (Debugger.Instance.Connected == false)
				return;

			string strExpression = _cbEvaluate.Text;
			Debugger.EvaluateType type = Debugger.EvaluateType.Expression;

			if (this.rbTemplate.Checked)
			{
				type = Debugger.EvaluateType.Template;
				if (this._cbToFormattedString.Checked)
					type = Debugger.EvaluateType.TemplateToFormattedString;
			}


			object objEvaluate = Debugger.Instance.Evaluate(strExpression, type);

			// Matching is by exact text; an existing pair gets the new value but keeps the tag set
			// when it was added, so Refresh later uses that first type.
			SessionPair pair = _sessionPairs.Find(x => x.Key == strExpression);
			if (pair == null)
			{
				pair = new SessionPair(strExpression, objEvaluate);
				pair.SetTag(type);
				_sessionPairs.Add(pair);
			}
			else
			{
				pair.Object = objEvaluate;
			}

			_gcResult.DataSource = _sessionPairs;
			_gcResult.RefreshDataSource(); 
		}

		private void rbTemplate_CheckedChanged(object sender, EventArgs e)
		{
			_cbToFormattedString.Enabled = this.rbTemplate.Checked;
		}

		private void _gcResult_ViewRegistered(object sender, ViewOperationEventArgs e)
		{
			GridView mdv = (GridView)e.View;
			mdv.OptionsDetail.SmartDetailExpand = false;
			mdv.DetailHeight *= 5;
			mdv.OptionsView.ShowIndicator = false;
			mdv.OptionsView.ShowGroupPanel = false;
			mdv.OptionsView.ShowColumnHeaders = false;
			// Only the main view turns off ColumnAutoWidth, because _gcResult_DataSourceChanged
			// sets its column widths by hand; nested views size their columns automatically.
			if (e.View == _gcResult.MainView)
				mdv.OptionsView.ColumnAutoWidth = false;
			else
				mdv.OptionsView.ColumnAutoWidth = true;
			// These handlers are detached in _gcResult_ViewRemoved, so a view that is removed and
			// registered again is not hooked twice.
			mdv.CustomColumnDisplayText += gv_CustomColumnDisplayText;
			mdv.ShowingEditor += gv_ShowingEditor;
		}

		private void gv_ShowingEditor(object sender, CancelEventArgs e)
		{
			GridView gv = (GridView)sender;
			// Only the Buttons column may open an editor, which keeps evaluated values uneditable
			// while the Refresh and Delete buttons stay clickable.
			if (gv.FocusedColumn.Name != "Buttons")
				e.Cancel = true;
		}

		private void _gcResult_ViewRemoved(object sender, ViewOperationEventArgs e)
		{
			GridView gv = (GridView)e.View;
			gv.CustomColumnDisplayText -= gv_CustomColumnDisplayText;
			gv.ShowingEditor -= gv_ShowingEditor;
		}

		void gv_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			// The first matching type wins; known domain types show a translated label instead of
			// ToString, and null shows empty text.
			if (e.Value is Document)
				e.DisplayText = TR.Translate("BLIWZw-1781", "Document");
			else if (e.Value is DocumentItem)
				e.DisplayText = TR.Translate("BLIWaA-1782", "Document line");
			else if (e.Value is DocumentItemCollection)
				e.DisplayText = TR.Translate("BLIWaQ-1783", "Collection of document lines");
			else if (e.Value is Product)
				e.DisplayText = TR.Translate("BLIWbg-1784", "Product");
			else if (e.Value is PackedProduct)
				e.DisplayText = TR.Translate("BLIWbw-1785", "Product with packaging");
			else if (e.Value is Packing)
				e.DisplayText = TR.Translate("BLIKXw-989", "Packaging");
			else if (e.Value is PackingCollection)
				e.DisplayText = TR.Translate("BLIWbw-1786", "Collection of packages");
			else if (e.Value is FieldValue)
				e.DisplayText = TR.Translate("BLIKeQ-1560", "Field");
			else if (e.Value is FieldValueCollection)
				e.DisplayText = TR.Translate("BLIWbw-1787", "Collection of fields");
			else if (e.Value is Pallet)
				e.DisplayText = TR.Translate("BLIWbw-1788", "Pallet");
			else if (e.Value is StringCollection)
				e.DisplayText = TR.Translate("BLIWbw-1789", "String Collection");
			else if (e.Value is Row)
				e.DisplayText = TR.Translate("BLIWbw-1790", "Document Table row");
			else if (e.Value is RowCollection)
				e.DisplayText = TR.Translate("BLIWbw-1791", "Collection of document table rows");
			else if (e.Value is InvokeResult)
				e.DisplayText = TR.Translate("BLIWbw-1792", "Result of calling an external system");
			else if (e.Value is QuantityItemCollection)
				e.DisplayText = TR.Translate("BLIWbw-1793", "Collection of the number of packages");
			else if (e.Value is null)
				e.DisplayText = string.Empty;
			else
				e.DisplayText = e.Value.ToString();
			// Any IList value also shows its count, e.g. a value labelled X that holds three items
			// is displayed as "X [3]".
			if (e.Value is IList)
			{
				var list = (IList)e.Value;
				e.DisplayText += " [" + list.Count.ToString() + "]";
			}
		}

		private void _cbExpression_KeyDown(object sender, KeyEventArgs e)
		{
			var key = e.KeyCode;
			switch (key)
			{
				case Keys.Return:
					_btnEvaluate_Click(sender, e);
					break;
				default:
					break;
			}
		}

		private void _btnEvaluate_Click(object sender, EventArgs e)
		{
			// Empty text is ignored; any other text is inserted at the top of the drop-down
			// history, repeats included, before evaluation.
			if (string.IsNullOrEmpty(_cbEvaluate.Text))
				return;

			_cbEvaluate.Items.Insert(0, _cbEvaluate.Text);

			OnKeyEnter();
		}

		private void _gcResult_DataSourceChanged(object sender, EventArgs e)
		{
			var gv = (GridView)_gcResult.MainView;
			var ribe = new RepositoryItemButtonEdit();
			ribe.Buttons.Clear();

			var imageRefresh = ImageStorage.GetImage("Обновить");
			var imageDelete = ImageStorage.GetImage("Удаление");
			var btnRefresh = new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Refresh", imageRefresh.Width, true, true, false, DevExpress.Utils.HorzAlignment.Center, imageRefresh);
			var btnDelete = new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Delete", imageDelete.Width, true, true, false, DevExpress.Utils.HorzAlignment.Center, imageDelete);
			ribe.Buttons.Add(btnRefresh);
			ribe.Buttons.Add(btnDelete);

			ribe.Name = "RefreshBtn";
			ribe.ReadOnly = true;
			ribe.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			ribe.ButtonClick += ribe_ButtonClick;
			// Any earlier Buttons column is removed first, so repeated data source changes leave a
			// single one.
			var col = gv.Columns.ColumnByName("Buttons");
			if (col != null)
				gv.Columns.Remove(col);
			var newCol = new GridColumn();
			newCol.Name = "Buttons";
			newCol.ColumnEdit = ribe;
			newCol.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			newCol.VisibleIndex = gv.Columns.Count;
			newCol.Visible = true;
			newCol.MinWidth = imageRefresh.Width + imageDelete.Width;
			// The button column is twice as wide as both icons combined, e.g. two 16-pixel icons
			// give MinWidth 32 and Width 64.
			newCol.Width = newCol.MinWidth * 2;

			var col_width = gv.ViewRect.Width - 5;

			col_width -= newCol.Width;
			// The remaining width is split evenly, with integer division, over the columns present
			// before the Buttons column is added: a 718-pixel view with two data columns gives
			// (718 - 5 - 64) / 2 = 324 each.
			col_width /= gv.Columns.Count;

			foreach (GridColumn column in gv.Columns)
			{
				column.Width = col_width;
			}
			gv.Columns.Add(newCol);
		}

		private void ribe_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// The focused view may be a nested detail view; its focused row is cast to SessionPair
			// and acted on.
			var gv = (GridView)_gcResult.FocusedView;
			var pair = (SessionPair)gv.GetRow(gv.FocusedRowHandle);
			if (e.Button.Caption == "Refresh")
			{
				try
				{
					// Refresh re-evaluates the pair's text with the type stored in its tag; on an
					// exception the message is shown and the old value stays.
					var tag = (Debugger.EvaluateType)pair.GetTag();
					var value = Debugger.Instance.Evaluate(pair.Key, tag);
					pair.Object = value;
					Refresher.Refresh(_gcResult);
				}
				catch (Exception ex)
				{
					System.Windows.Forms.MessageBox.Show(ex.Message);
				}
			}
			else if (e.Button.Caption == "Delete")
			{
				_sessionPairs.Remove(pair);
			}
			// Runs after either button so the grid shows the refreshed value or the removed row.
			_gcResult.RefreshDataSource();
		}
	}
}
