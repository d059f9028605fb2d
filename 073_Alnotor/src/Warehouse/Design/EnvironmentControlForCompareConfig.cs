/*
 * Supports two side-by-side trees and property grids for comparing configurations, with IsOne
 * marking the first side. The control forwards double-clicks to CompareConfigForm on the first
 * side only. On right-click it focuses the node, informs the form and shows the host's context
 * commands plus one compare item: Replace on the first side, Move on the second. The host fills
 * the property grid with wrappers of the selected objects and gives the grid a site that marks
 * changed properties. Invoking a mark opens the form's diff view of both sides' values.
 */
using System.Collections.Generic;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace Alnotor.Warehouse.Design
{
	internal class EnvironmentControlForCompareConfig : EnvironmentControl
	{
		#region Fields
		/// <summary>
		/// True enables double-click forwarding and the Replace item; false gives Move instead.
		/// </summary>
		internal bool IsOne;
		CompareConfigForm compareConfigForm;
		#endregion

		#region Constructors
		public EnvironmentControlForCompareConfig(CompareConfigForm compareConfigForm, bool IsOne = true)
			: base(compareConfigForm)
		{
			this.compareConfigForm = compareConfigForm;
			this.IsOne = IsOne;
			TreeList.OptionsBehavior.AutoNodeHeight = false;
			TreeList.Appearance.Row.BackColor = Color.White;
			TreeList.Appearance.SelectedRow.BackColor = Color.FromArgb(191, 205, 219);
			TreeList.Appearance.FocusedRow.BackColor = TreeList.Appearance.SelectedRow.BackColor;
			TreeList.forCompareConfig = true;
		}
		#endregion

		#region Other
		protected override void OnTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Ignored on the second side, and while the tree or the command manager does not exist
			// yet.
			if (TreeList == null || cmdsManager == null || !IsOne)
				return;
			compareConfigForm.OnTreeList_MouseDoubleClick();
		}

		protected override void OnTreeList_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				DevExpress.XtraTreeList.TreeListHitInfo hitInfo = TreeList.CalcHitInfo(new Point(e.X, e.Y));
				TreeListNode targetNode = hitInfo.Node;
				if (targetNode != null)
				{
					TreeList.FocusedNode = targetNode;
					compareConfigForm.SelectNode(targetNode, TreeList);
				}
				// Right-clicking inside a multi-selection keeps it; otherwise only the clicked
				// node stays selected.
				if (targetNode != null && !TreeList.Selection.Contains(targetNode))
				{
					TreeList.Selection.Clear();
					TreeList.Selection.Add(targetNode);
				}
				// Edits are committed and the selection change is raised first, so the context
				// commands see the new selection.
				TreeList.EndCurrentEdit();
				this.OnSelectionChanged();
				// Host commands come first and the compare item after them; the menu opens only if
				// it has at least one link.
				cmdsManager.BuildPopup(popupMenu, this.EnvironmentHost.GetContextCommands());
				this.BuildPopup(popupMenu, targetNode);
				if (popupMenu.ItemLinks.Count > 0)
				{
					popupMenu.ShowPopup(barManager1, TreeList.PointToScreen(new Point(e.X, e.Y)));
					return;
				}
			}
			else
				base.OnTreeList_MouseDown(sender, e);
		}

		public void BuildPopup(PopupMenu popupMenu, TreeListNode targetNode)
		{
			// Only nodes the form lists as changed (first side) or added (second side) get the
			// compare item.
			if (IsOne && !compareConfigForm.ChangeNodes1.Contains(targetNode))
				return;
			if (!IsOne && !compareConfigForm.AddedNodes2.Contains(targetNode))
				return;

			popupMenu.Manager.BeginInit();
			string caption = MultiLang.TR.Translate("BLLnvA-2470", "Replace");
			// Caption and handler start as Replace and are switched to Move on the second side
			// before subscribing, so exactly one handler is attached.
			ItemClickEventHandler itemClick = new ItemClickEventHandler(this.item_ItemClick);
			BarButtonItem item = new BarButtonItem(barManager1, caption);
			item.ItemShortcut = new BarShortcut((Keys.LButton | Keys.MButton | Keys.Space | Keys.Control));
			if (!IsOne)
			{
				caption = MultiLang.TR.Translate("BLLnug-2469", "Move");
				itemClick = new ItemClickEventHandler(this.item_ItemMove);
			}
			item.Caption = caption;
			item.Enabled = true;
			item.ItemClick += itemClick;
			item.PaintStyle = BarItemPaintStyle.CaptionGlyph;
			popupMenu.Manager.Items.Add(item);
			// The begin-group flag is true only when this is the manager's sole item.
			popupMenu.LinksPersistInfo.Add(new LinkPersistInfo(item, popupMenu.Manager.Items.Count == 1));
			popupMenu.Manager.EndInit();
		}

		void item_ItemClick(object sender, ItemClickEventArgs e)
		{
			compareConfigForm.ReplaceAction();
		}

		void item_ItemMove(object sender, ItemClickEventArgs e)
		{
			compareConfigForm.CopyNode();
		}
		#endregion
	}

	public class EnviropmentHostForCompareConfig : EnvironmentHost
	{
		#region Fields
		public CompareConfigForm compareConfigForm;
		public bool IsOne = true;
		#endregion

		#region Constructors
		public EnviropmentHostForCompareConfig(DevExpress.XtraTreeList.TreeList treeList, CompareConfigForm compareConfigForm)
			: base(treeList)
		{
			this.compareConfigForm = compareConfigForm;
			this.MainForm = this.compareConfigForm.EditorMainForm;
		}
		#endregion

		#region Other
		void ShowCompareForm(ITypeDescriptorContext context, PropertyDescriptor propDesc, PropertyValueUIItem item)
		{
			if (!IsOne)
				return;
			// The descriptor must be a PropertyDescriptorBase to reach the owner. The second value
			// comes from the form by property name, and null values become empty strings.
			object owner = ((Special.Design.PropertyDescriptorBase)propDesc).PropertyOwner;
			object target = propDesc.GetValue(owner);
			string value1 = target == null ? "" : (string)propDesc.Converter.ConvertTo(target, typeof(string));
			object target2 = compareConfigForm.GetPropValue2Object(propDesc.Name);
			string value2 = target2 == null ? "" : (string)propDesc.Converter.ConvertTo(target2, typeof(string));
			Diff.Net.Options.CompareType = Diff.Net.CompareType.Char;
			bool saveObject = false;
			// For this marker text, both objects are instead serialized with DataUtil and diffed
			// line by line. Otherwise the static diff options stay on character comparison.
			if (value1 == "(Коллекция)")
			{
				Log.Write(owner.ToString());
				value1 = target == null ? "" : DataUtil.SaveObjectToString(target);
				value2 = target2 == null ? "" : DataUtil.SaveObjectToString(target2);
				saveObject = true;
				Diff.Net.Options.CompareType = Diff.Net.CompareType.Line;
			}
			compareConfigForm.ShowDiffForm(propDesc,value1, value2, saveObject);
		}

		void SetChangeProp(PropertyGrid pg, object obj, List<string> ChangingProps)
		{
			ForAddService fAddService = new ForAddService(ChangingProps, new PropertyValueUIItemInvokeHandler(ShowCompareForm));
			pg.Site = fAddService.GetSite();
		}

		void CheckChangeProp(PropertyGrid pg, IObjectManager objMngr, object obj)
		{
			// A null list from the form clears the site, so no property is marked.
			if (!(objMngr is ObjectManager))
				return;
			var props = compareConfigForm.GetChangedProps();
			if (props == null)
			{
				pg.Site = null;
				return;
			}
			SetChangeProp(pg, obj, props);
		}

		public void RefreshPropertyGrid()
		{
			this.OnSelectedManagersChanged();
		}
		#endregion

		#region From EnvironmentHost
		/// <summary>
		/// CheckChangeProp reassigns the site for each ObjectManager, so the last one in the
		/// selection decides which properties are marked.
		/// </summary>
		protected override void OnSelectedManagersChanged()
		{
			if (this.CurrentEditControl is PropertyGrid)
			{
				PropertyGrid pg = this.CurrentEditControl as PropertyGrid;

				object[] obj = new object[this.SelectedManagers.Length];
				for (int nID = 0; nID < obj.Length; nID++)
				{
					IObjectManager om = SelectedManagers[nID];
					if (om is ObjectManager)
						obj[nID] = GetComponentWrapper((om as ObjectManager).PropertiesObject);
					else
						obj[nID] = GetComponentWrapper(om.Object);

					CheckChangeProp(pg, om, obj[nID]);
				}

				(this.CurrentEditControl as PropertyGrid).SelectedObjects = obj;
			}
		}

		public override void SelectNewNode(DevExpress.XtraTreeList.Nodes.TreeListNode newNode)
		{
			this.TreeList.Selection.Clear();
			this.TreeList.Selection.Add(newNode);
			this.TreeList.FocusedNode = newNode;
		}
		#endregion
	}
}
