/*
 * Shows a dialog that edits an ordered list of rows in a DevExpress grid, in one of three modes:
 * StringEntry pairs copied from a StringEntryCollection, clones of a KeyToActionCollection, or
 * StringEntry pairs built from a list of key/value pairs. The caller picks a mode by calling
 * SetDictionary, SetKeyToActionCollection, SetListKeyValuePair or InitConnectorHandler, then reads
 * the edits back with FillDictionary, GetKeyToActionCollection or GetListKeyValuePair. Every
 * handler works on the shared working list that is bound as the grid's data source. Toolbar
 * buttons add, remove and reorder items in that list and then refresh the view. Ellipsis buttons
 * in the cells open a StringEditorForm for one text property of the row.
 */
namespace Alnotor.Warehouse.Design
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Alnotor.Warehouse;
	using DevExpress.XtraBars;
	using DevExpress.XtraEditors;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraGrid.Views.Base;

	internal class ButtonActionsEditorForm : Form
	{
		private Button okBtn;
		private Button cancelBtn;

		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn keyColumn;
		private DevExpress.XtraGrid.Columns.GridColumn valueColumn;
		private DevExpress.XtraGrid.Columns.GridColumn visibilityColumn;
		private DevExpress.XtraGrid.Columns.GridColumn availabilityColumn;
		private BarManager barManager1;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private Bar bar1;
		private BarButtonItem addButton;
		private BarButtonItem removeButton;
		private RepositoryItemComboBox repositoryItemComboBox1;
		private BarButtonItem upButton;
		private BarButtonItem downButton;
		private RepositoryItemButtonEdit repositoryItemButtonEdit1;
		private RepositoryItemButtonEdit repositoryItemButtonVisible;
		private RepositoryItemButtonEdit repositoryItemButtonAvailable;
		
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// When true, ValidateRow skips the duplicate-key check for StringEntry rows.
		/// </summary>
		private readonly bool canRepeatKeys;
		private bool isInDocument;
		/// <summary>
		/// docType and host are only passed on to the StringEditorForm opened by EditString.
		/// </summary>
		private IActivity docType;
		private EnvironmentHost host;
		/// <summary>
		/// The caller's collection from SetDictionary. FillDictionary clears and refills this same
		/// instance, so the caller's object is changed in place.
		/// </summary>
		private StringEntryCollection dictionary;
		/// <summary>
		/// Working copy bound to the grid. It holds either StringEntry or KeyToAction objects, and
		/// addButton_ItemClick uses the type of element 0 to decide which kind of blank row to
		/// append.
		/// </summary>
		private ArrayList list;

		/// <summary>
		/// The handlers are attached after InitializeComponent because the designer fields are null
		/// until then. SetKeyToActionCollection later forces both condition columns visible,
		/// whatever these flags say.
		/// </summary>
		public ButtonActionsEditorForm(IActivity docType, EnvironmentHost host, bool isInDocument, bool showVisibilityColumn, bool showAvailabilityColumn, bool canRepeatKeys)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.docType = docType;
			this.host = host;
			this.isInDocument = isInDocument;
			this.canRepeatKeys = canRepeatKeys;

			this.visibilityColumn.Visible = showVisibilityColumn;
			this.availabilityColumn.Visible = showAvailabilityColumn;

			this.repositoryItemButtonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit1_ButtonClick);
			this.gridView1.ValidateRow += new ValidateRowEventHandler(this.gridView1_ValidateRow);
			this.gridView1.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
			this.repositoryItemComboBox1.FormatEditValue += new ConvertEditValueEventHandler(this.repositoryItemComboBox1_FormatEditValue);
			this.repositoryItemButtonVisible.ButtonClick += new ButtonPressedEventHandler(RepositoryItemButtonVisible_ButtonClick);
			this.repositoryItemButtonAvailable.ButtonClick += new ButtonPressedEventHandler(RepositoryItemButtonAvailable_ButtonClick);

		}

		/// <summary>
		/// Shows both condition columns and rejects duplicate keys.
		/// </summary>
		public ButtonActionsEditorForm(IActivity docType, EnvironmentHost host, bool isInDocument) 
			: this(docType, host, isInDocument, true, true, false)
		{
		}

		/// <summary>
		/// Turns the stored action name into its display name while the combo editor is active.
		/// Setting Handled keeps the converted text instead of the default formatting.
		/// </summary>
		private void repositoryItemComboBox1_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
		{
			e.Value = ActionReferenceTypeConverter.NameToDisplayName(e.Value as string, isInDocument);
			e.Handled = true;
		}

		/// <summary>
		/// Applies the same name-to-display-name conversion to non-editing cells of the value
		/// column, so they match what the combo editor shows.
		/// </summary>
		private void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			if (e.Column == this.valueColumn)
			{
				e.DisplayText = ActionReferenceTypeConverter.NameToDisplayName(e.DisplayText, isInDocument);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ButtonActionsEditorForm));
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.keyColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemButtonVisible = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.repositoryItemButtonAvailable = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.valueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.visibilityColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.availabilityColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barManager1 = new DevExpress.XtraBars.BarManager();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.addButton = new DevExpress.XtraBars.BarButtonItem();
			this.removeButton = new DevExpress.XtraBars.BarButtonItem();
			this.upButton = new DevExpress.XtraBars.BarButtonItem();
			this.downButton = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonVisible)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonAvailable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point(408, 312);
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "OK";
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(488, 312);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 1;
			this.cancelBtn.Text = MultiLang.TR.Translate("BLIKZA-1349", "Cancel");
			// 
			// gridControl
			// 
			this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.First.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.Last.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.NextPage.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
			this.gridControl.EmbeddedNavigator.Name = "";
			this.gridControl.EmbeddedNavigator.TextLocation = DevExpress.XtraEditors.NavigatorButtonsTextLocation.None;
			this.gridControl.Location = new System.Drawing.Point(4, 24);
			this.gridControl.MainView = this.gridView1;
			this.gridControl.Name = "gridControl";
			this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																												this.repositoryItemComboBox1,
																												this.repositoryItemButtonEdit1,
																												this.repositoryItemButtonVisible,
																												this.repositoryItemButtonAvailable});
			this.gridControl.Size = new System.Drawing.Size(564, 280);
			this.gridControl.TabIndex = 4;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																									   this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.ActiveFilterEnabled = false;
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																							 this.keyColumn,
																							 this.valueColumn,
																							 this.visibilityColumn,
																							 this.availabilityColumn});
			this.gridView1.GridControl = this.gridControl;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsNavigation.AutoFocusNewRow = true;
			this.gridView1.OptionsView.ShowFilterPanel = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// keyColumn
			// 
			this.keyColumn.Caption = MultiLang.TR.Translate("BLIKZg-1359", "Button");
			this.keyColumn.ColumnEdit = this.repositoryItemButtonEdit1;
			this.keyColumn.FieldName = "Key";
			this.keyColumn.Name = "keyColumn";
			this.keyColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.keyColumn.OptionsFilter.AllowAutoFilter = false;
			this.keyColumn.OptionsFilter.AllowFilter = false;
			this.keyColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.keyColumn.Visible = true;
			this.keyColumn.VisibleIndex = 0;
			// 
			// repositoryItemButtonEdit1
			// 
			this.repositoryItemButtonEdit1.AutoHeight = false;
			this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
			// 
			// repositoryItemButtonVisible
			// 
			this.repositoryItemButtonVisible.AutoHeight = false;
			this.repositoryItemButtonVisible.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																													  new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemButtonVisible.Name = "repositoryItemButtonVisible";
			// 
			// repositoryItemButtonAvailable
			// 
			this.repositoryItemButtonAvailable.AutoHeight = false;
			this.repositoryItemButtonAvailable.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																														new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemButtonAvailable.Name = "repositoryItemButtonAvailable";
			// 
			// valueColumn
			// 
			this.valueColumn.Caption = MultiLang.TR.Translate("BLIKZg-1361", "Action");
			this.valueColumn.ColumnEdit = this.repositoryItemComboBox1;
			this.valueColumn.FieldName = "Value";
			this.valueColumn.Name = "valueColumn";
			this.valueColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.valueColumn.OptionsFilter.AllowAutoFilter = false;
			this.valueColumn.OptionsFilter.AllowFilter = false;
			this.valueColumn.Visible = true;
			this.valueColumn.VisibleIndex = 1;
			// 
			// visibilityColumn
			// 
			this.visibilityColumn.Caption = MultiLang.TR.Translate("BLIKZg-1363", "Visibility condition");
			this.visibilityColumn.ColumnEdit = this.repositoryItemButtonVisible;
			this.visibilityColumn.FieldName = "Visible";
			this.visibilityColumn.Name = "visibilityColumn";
			this.visibilityColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.visibilityColumn.OptionsFilter.AllowAutoFilter = false;
			this.visibilityColumn.OptionsFilter.AllowFilter = false;
			this.visibilityColumn.Visible = false;
			this.visibilityColumn.VisibleIndex = 2;
			// 
			// availabilityColumn
			// 
			this.availabilityColumn.Caption = MultiLang.TR.Translate("BLIKZg-1365", "Availability condition");
			this.availabilityColumn.ColumnEdit = this.repositoryItemButtonAvailable;
			this.availabilityColumn.FieldName = "Condition";
			this.availabilityColumn.Name = "availabilityColumn";
			this.availabilityColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.availabilityColumn.OptionsFilter.AllowAutoFilter = false;
			this.availabilityColumn.OptionsFilter.AllowFilter = false;
			this.availabilityColumn.Visible = false;
			this.availabilityColumn.VisibleIndex = 3;
			// 
			// repositoryItemComboBox1
			// 
			this.repositoryItemComboBox1.AutoHeight = false;
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
			// 
			// barManager1
			// 
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
																			 this.bar1});
			this.barManager1.DockControls.Add(this.barDockControlTop);
			this.barManager1.DockControls.Add(this.barDockControlBottom);
			this.barManager1.DockControls.Add(this.barDockControlLeft);
			this.barManager1.DockControls.Add(this.barDockControlRight);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
																				  this.addButton,
																				  this.removeButton,
																				  this.upButton,
																				  this.downButton});
			this.barManager1.MaxItemId = 4;
			// 
			// bar1
			// 
			this.bar1.BarName = "Custom 1";
			this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 1;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.addButton),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.removeButton),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.upButton),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.downButton)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableClose = true;
			this.bar1.OptionsBar.DisableCustomization = true;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.Text = "Custom 1";
			// 
			// addButton
			// 
			this.addButton.Caption = MultiLang.TR.Translate("BLIKZg-1367", "Add");
			this.addButton.Glyph = ((System.Drawing.Image)(resources.GetObject("addButton.Glyph")));
			this.addButton.Id = 0;
			this.addButton.Name = "addButton";
			this.addButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButton_ItemClick);
			// 
			// removeButton
			// 
			this.removeButton.Caption = MultiLang.TR.Translate("BLIKZg-1368", "Remove");
			this.removeButton.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButton.Glyph")));
			this.removeButton.Id = 1;
			this.removeButton.Name = "removeButton";
			this.removeButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButton_ItemClick);
			// 
			// upButton
			// 
			this.upButton.Caption = MultiLang.TR.Translate("BLIKZg-1369", "Up");
			this.upButton.Glyph = ((System.Drawing.Image)(resources.GetObject("upButton.Glyph")));
			this.upButton.Id = 2;
			this.upButton.Name = "upButton";
			this.upButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.upButton_ItemClick);
			// 
			// downButton
			// 
			this.downButton.Caption = MultiLang.TR.Translate("BLIKZg-1370", "Down");
			this.downButton.Glyph = ((System.Drawing.Image)(resources.GetObject("downButton.Glyph")));
			this.downButton.Id = 3;
			this.downButton.Name = "downButton";
			this.downButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.downButton_ItemClick);
			// 
			// ButtonActionsEditorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(576, 342);
			this.Controls.Add(this.gridControl);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.okBtn);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ButtonActionsEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonVisible)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonAvailable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Copies each entry, so grid edits do not touch the caller's collection until
		/// FillDictionary writes them back.
		/// </summary>
		public void SetDictionary(StringEntryCollection dictionary, string[] actions)
		{
			if (dictionary == null)
			{
				throw new ArgumentNullException("dictionary");
			}
			this.list = new ArrayList();
			foreach (StringEntry entry in dictionary)
			{
				StringEntry copyEntry = new StringEntry(entry.Key, entry.Value);
				list.Add(copyEntry);
			}

			// An empty source still gets one blank row, so the grid has a row to edit and the add
			// button has an element 0 to take its type from.
			if (this.list.Count == 0)
			{
				this.list.Add(new StringEntry());
			}

			this.dictionary = dictionary;

			this.gridControl.DataSource = this.list;
			
			// Adding the items after list assignation
			// would cause an editor to set the current edited
			// text to the first async item above the current,
			// which would cause problems with editing (renaming) it.
			this.repositoryItemComboBox1.Items.AddRange(actions);
		}

		/// <summary>
		/// Rows are clones, so the caller's items stay unchanged while editing. The key and value
		/// columns are rebound to Alias and Action before the list becomes the data source.
		/// </summary>
		public void SetKeyToActionCollection(KeyToActionCollection buttons, string[] actions)
		{
			if (buttons == null)
			{
				throw new ArgumentNullException("buttons");
			}
			this.list = new ArrayList();
			foreach (KeyToAction button in buttons)
			{
				KeyToAction copyButton = button.Clone();
				list.Add(copyButton);
			}

			if (this.list.Count == 0)
			{
				this.list.Add(new KeyToAction());
			}

			this.visibilityColumn.Visible = true;
			this.availabilityColumn.Visible = true;

			this.keyColumn.FieldName = "Alias";
			this.valueColumn.FieldName = "Action";

			this.gridControl.DataSource = this.list;
			
			// use the same edit as for action type to set the list of items that is valid for list-to-list
			this.repositoryItemComboBox1.Items.AddRange(actions);
		}

		/// <summary>
		/// Does not set the stored dictionary field, so edits made in this mode are read back
		/// through GetListKeyValuePair.
		/// </summary>
		public void SetListKeyValuePair(List<KeyValuePair<string, string>> dictionary)
		{
			if (dictionary == null)
			{
				throw new ArgumentNullException("dictionary");
			}
			this.list = new ArrayList();
			foreach (KeyValuePair<string, string> entry in dictionary)
			{
				StringEntry copyEntry = new StringEntry(entry.Key, entry.Value);
				list.Add(copyEntry);
			}

			if (this.list.Count == 0)
			{
				this.list.Add(new StringEntry());
			}

			this.gridControl.DataSource = this.list;
		}

		/// <summary>
		/// Replaces the key column's ellipsis editor with a new combo box offering the given
		/// strings. After this, repositoryItemButtonEdit1_ButtonClick is no longer reached from the
		/// key column.
		/// </summary>
		public void SetKeyValues(string[] list)
		{
			RepositoryItemComboBox comboBox = new RepositoryItemComboBox();
			comboBox.Items.AddRange(list);
			this.gridControl.RepositoryItems.Add(comboBox);
			this.keyColumn.ColumnEdit = comboBox;
		}

		/// <summary>
		/// A null dictionary is treated as empty, which yields one blank row. Clearing ColumnEdit
		/// lets the value column take free text instead of the action combo.
		/// </summary>
		public void InitConnectorHandler(List<KeyValuePair<string, string>> dictionary, string[] list)
		{
			if (dictionary == null)
			{
				dictionary = new List<KeyValuePair<string, string>>();
			}
			SetListKeyValuePair(dictionary);
			SetKeyValues(list);
			
			this.keyColumn.Caption = MultiLang.TR.Translate("BLIKXw-905", "ID");
			this.valueColumn.Caption = MultiLang.TR.Translate("BLJTMg-2169", "Method name");
			this.valueColumn.ColumnEdit = null;
		}

		/// <summary>
		/// Returns the rows in grid order and drops any row whose key is null or empty, such as the
		/// blank placeholder row. Duplicate keys are kept.
		/// </summary>
		public List<KeyValuePair<string, string>> GetListKeyValuePair()
		{
			List<KeyValuePair<string, string>> dictionary = new List<KeyValuePair<string, string>>();
			foreach (StringEntry entry in this.list)
			{
				if (entry.Key != null && entry.Key != string.Empty)
				{
					dictionary.Add(new KeyValuePair<string, string>(entry.Key, entry.Value));
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Clears the stored collection first, then adds new copies of rows with a non-empty key.
		/// If an exception occurs, it is swallowed and the same instance is returned in whatever
		/// state it had reached.
		/// </summary>
		public StringEntryCollection FillDictionary()
		{
			try
			{
				this.dictionary.Clear();
				foreach (StringEntry entry in this.list)
				{
					if (entry.Key != null && entry.Key != string.Empty)
					{
						this.dictionary.Add(new StringEntry(entry.Key, entry.Value));
					}
				}
			}
			catch
			{
				// just don't fill the collection in case of exception
			}
			return this.dictionary;
		}

		/// <summary>
		/// Non-KeyToAction objects and rows with an empty Alias are skipped. Action is turned back
		/// from a display name into a name on the row object itself, and that object is added.
		/// </summary>
		public KeyToActionCollection GetKeyToActionCollection()
		{
			KeyToActionCollection collection = new KeyToActionCollection();
			foreach (object entry in this.list)
			{
				if (entry is KeyToAction)
				{
					KeyToAction copyEntry = entry as KeyToAction;
					if (!String.IsNullOrEmpty(copyEntry.Alias))
					{
						copyEntry.Action = ActionReferenceTypeConverter.DisplayNameToName(copyEntry.Action);
						collection.Add(copyEntry);
					}
				}
			}
			return collection;
		}

		private void addButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Commits the pending cell edit before the list changes.
			this.gridView1.UpdateCurrentRow();
			object firstItem = null;
			if (this.list.Count > 0)
			{
				firstItem = this.list[0];
			}
			// An empty list gets nothing appended. For example, a list starting with a StringEntry
			// gets a blank StringEntry.
			if (firstItem != null)
			{
				if (firstItem is StringEntry)
				{
					this.list.Add(new StringEntry());
				}
				if (firstItem is KeyToAction)
				{
					this.list.Add(new KeyToAction());
				}
			}
			this.gridView1.RefreshData();
		}

		/// <summary>
		/// Compares grid row handles with list indexes. Sorting and filtering are disabled on every
		/// column, so both follow the list order.
		/// </summary>
		private void removeButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			this.gridView1.UpdateCurrentRow();
			int[] selectedRows = this.gridView1.GetSelectedRows();
			if (selectedRows == null)
			{
				return;
			}
			foreach (int index in selectedRows)
			{
				object rowObject = this.gridView1.GetRow(index);
				if (rowObject != null)
				{
					// Rows that are not at the list's last index are removed. The row at the last
					// index is blanked instead. For example, in a three-row list, selecting row 0
					// removes it, while selecting row 2 empties its fields.
					if (index != (this.list.Count - 1))
					{
						this.list.Remove(rowObject);
					}
					else
					{
						if (rowObject is StringEntry)
						{
							StringEntry entry = rowObject as StringEntry;
							entry.Key = "";
							entry.Value = "";
						}

						if (rowObject is KeyToAction)
						{
							KeyToAction entry = rowObject as KeyToAction;
							entry.Alias = "";
							entry.Action = "";
							entry.Visible = "";
						}
					}
				}
			}
			this.gridView1.RefreshData();
		}

		/// <summary>
		/// An empty key is rejected first. The duplicate search compares by reference, so the
		/// edited row does not match itself. KeyToAction rows only need a non-empty Alias and have
		/// no duplicate check.
		/// </summary>
		private void gridView1_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			if (e.Row is StringEntry)
			{
				StringEntry rowCopy = e.Row as StringEntry;
				if (rowCopy.Key == null || rowCopy.Key == string.Empty)
				{
					e.ErrorText = MultiLang.TR.Translate("BLI7Xg-2069", "The key cannot be empty");
					e.Valid = false;
					return;
				}
				if (this.canRepeatKeys)
				{
					return;
				}
				foreach (StringEntry entry in this.list)
				{
					if (rowCopy != entry && entry.Key == rowCopy.Key)
					{
						e.ErrorText = MultiLang.TR.Translate("BLI7YQ-2070", "Keys cannot be repeated"); 
						e.Valid = false;
						return;
					}
				}
			}
			else if (e.Row is KeyToAction)
			{
				KeyToAction collectionItem = e.Row as KeyToAction;
				if (String.IsNullOrEmpty(collectionItem.Alias))
				{
					e.ErrorText = "The text cannot be empty.";
					e.Valid = false;
				}
			}
		}

		private void upButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			int[] selectedRows = this.gridView1.GetSelectedRows();
			// Moving applies only to a single selected row.
			if (selectedRows == null || selectedRows.Length > 1)
			{
				return;
			}
			object rowObject = this.gridView1.GetRow(selectedRows[0]);
			int index = this.list.IndexOf(rowObject);
			// Index 0 cannot move up, and -1 (row not in the list) is ignored as well. For
			// example, index 2 is removed and reinserted at 1.
			if (index < 1)
			{
				return;
			}
			this.list.RemoveAt(index);
			this.list.Insert(index - 1, rowObject);
			this.gridView1.RefreshData();
			// Moves the focus up so it follows the moved row.
			this.gridView1.MovePrev();
		}

		private void downButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			int[] selectedRows = this.gridView1.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length > 1)
			{
				return;
			}
			object rowObject = this.gridView1.GetRow(selectedRows[0]);
			int index = this.list.IndexOf(rowObject);
			// The last row cannot move down. For example, in a four-row list, index 3 stays where
			// it is.
			if (index == this.list.Count - 1)
			{
				return;
			}
			this.list.RemoveAt(index);
			this.list.Insert(index + 1, rowObject);
			this.gridView1.RefreshData();
			this.gridView1.MoveNext();
		}

		/// <summary>
		/// Reads the named property of the first selected row through reflection, so propertyName
		/// must be a public string property of that row's type. The new text is written back and
		/// the view refreshed only when the editor returns OK.
		/// </summary>
		private void EditString(string propertyName)
		{
			int[] selectedRows = this.gridView1.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length == 0)
			{
				return;
			}
			StringEditorForm form = new StringEditorForm(true, this.docType, this.host);
			object rowObject = gridView1.GetRow(selectedRows[0]);
			// KeyToAction rows are edited in single-line mode with RemoveFigures enabled.
			if (rowObject is KeyToAction)
			{
				form.SingleLineMode = true;
				form.RemoveFigures = true;
			}
			form.EditText = rowObject.GetType().GetProperty(propertyName).GetValue(rowObject, null) as string;
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				rowObject.GetType().GetProperty(propertyName).SetValue(rowObject, form.EditText, null);
				this.gridView1.RefreshData();
			}
		}

		private void repositoryItemButtonEdit1_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			int[] selectedRows = this.gridView1.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length == 0)
			{
				return;
			}
			object rowObject = this.gridView1.GetRow(selectedRows[0]);
			// Edits Key or Alias, matching the field the key column is bound to in each mode.
			if (rowObject is StringEntry)
			{
				EditString("Key");
				return;
			}
			if (rowObject is KeyToAction)
			{
				EditString("Alias");
				return;
			}
		}
		
		/// <summary>
		/// Only KeyToAction rows have a Visible property; clicks on StringEntry rows do nothing.
		/// </summary>
		private void RepositoryItemButtonVisible_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			int[] selectedRows = gridView1.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length == 0)
			{
				return;
			}
			object rowObject = this.gridView1.GetRow(selectedRows[0]);
			if (rowObject is KeyToAction)
			{
				EditString("Visible");
				return;
			}
		}
		/// <summary>
		/// Edits Condition, the field bound to the availability column. StringEntry rows are
		/// ignored.
		/// </summary>
		private void RepositoryItemButtonAvailable_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			int[] selectedRows = this.gridView1.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length == 0)
			{
				return;
			}
			object rowObject = this.gridView1.GetRow(selectedRows[0]);
			if (rowObject is KeyToAction)
			{
				EditString("Condition");
				return;
			}
		}
	}
}
