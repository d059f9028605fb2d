/*
 * Edits a UnitsBook in a DevExpress grid. Units are read and written through the StorageConnector
 * when one is given, and otherwise from an XML file named after the UnitsBook type in the current
 * data storage folder. Toolbar items add, remove, save and reload rows. Adds, removes and cell
 * edits set a changed flag that appends " *" to the caption, and a successful load or save clears
 * it. Closing with pending changes and no dialog result asks whether to save, and an OK result
 * saves. With AutoLoad off, SetUnits must run before the form is used, since SelectedUnit and
 * AddRecord read the units book.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
  internal class UnitsForm : System.Windows.Forms.Form, ITabForm
  {
    private DevExpress.XtraBars.BarManager barManager1;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.Bar bar1;
    private DevExpress.XtraBars.BarButtonItem addButtonItem;
    private DevExpress.XtraBars.BarButtonItem removeButtonItem;
    private DevExpress.XtraGrid.GridControl gridControl;
    private DevExpress.XtraGrid.Views.Grid.GridView unitsView;
    private DevExpress.XtraEditors.SimpleButton cancelButton;
    private DevExpress.XtraEditors.SimpleButton okButton;
    private DevExpress.XtraGrid.Columns.GridColumn idColumn;
    private DevExpress.XtraGrid.Columns.GridColumn nameColumn;
    private DevExpress.XtraGrid.Columns.GridColumn isWeightColumn;
    private DevExpress.XtraGrid.Columns.GridColumn qntColumn;
    private DevExpress.XtraBars.BarButtonItem saveButtonItem;
    private DevExpress.XtraBars.BarButtonItem refreshButtonItem;
    private SearchPanel searchPanel1;

    private Alnotor.Warehouse.StorageConnector connector;
    private Alnotor.Warehouse.UnitsBook units;
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// When false, OnLoad skips LoadUnits and the caller supplies data through SetUnits.
    /// </summary>
    private bool autoLoad = true;
    /// <summary>
    /// Lets OnActivated scroll to the focused row on the first activation only.
    /// </summary>
    private bool activated = false;
    private bool closeOnDblClk = false;
    /// <summary>
    /// Set by any add, remove or cell edit. It drives the caption marker, the close prompt and
    /// whether Save writes anything.
    /// </summary>
    private bool changed = false;



    private UnitsForm()
    {
      InitializeComponent();

      this.Icon = LocalizationResources.GetIcon("iconAdmin.ico");

      searchPanel1.SetGridView(unitsView);
    }
    public UnitsForm(StorageConnector connector): this()
    {
      // A null connector switches loading and saving to the XML file.
      this.connector = connector;
    }



    #region Windows.Forms Methods
    protected override void Dispose( bool disposing )
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    public bool AutoLoad
    {
      get { return autoLoad; }
      set { autoLoad = value; }
    }
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad (e);
      if (autoLoad) LoadUnits();
    }
    private void LoadUnits()
    {
      UnitsBook units = null;
      Cursor.Current = Cursors.WaitCursor;


      // On an exception the message is shown and the method returns, so the grid keeps its
      // previous units and the changed flag is left as it was.
      try
      {
        if (connector != null)
          units = connector.GetUnits();
        else
        {
          string storageDir = Settings.CurrentSettings.CurrentDataStorage;
          // With the storage folder as the base, the file name is
          // "Alnotor.Warehouse.UnitsBook.xml". Save builds the same path, so the two must stay in
          // step.
          string filePath = Path.Combine(storageDir, typeof(UnitsBook).FullName + ".xml");

          if (File.Exists(filePath))
          {
            units = DataUtil.LoadObjectFromFile(filePath) as UnitsBook;
          }
          else
          {
            // A missing file gives an empty book, and the first save then creates the file.
            units = new UnitsBook();
          }
        }
      }
      catch (Exception ex)
      {
        Log.Write(ex);
        Cursor.Current = Cursors.Default;
        MessageBox.Show(string.Format(LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:104"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
        return;
      }

      // A file that does not hold a UnitsBook leaves the grid and the changed
      // flag as they were.
      if (units == null) return;

      SetUnits(units);
      // Freshly loaded data counts as unchanged, so the caption marker is stripped.
      SetUnchanged();
      Cursor.Current = Cursors.Default;
    }
    protected override void OnActivated(EventArgs e)
    {
      if (!activated)
      {
        // A negative handle means no row is focused, so there is nothing to scroll to.
        if (unitsView.FocusedRowHandle >= 0)
          unitsView.MakeRowVisible(unitsView.FocusedRowHandle, true);
        activated = true;
      }
      base.OnActivated (e);
    }
    #endregion

    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UnitsForm));
      this.barManager1 = new DevExpress.XtraBars.BarManager();
      this.bar1 = new DevExpress.XtraBars.Bar();
      this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.refreshButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.addButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.removeButtonItem = new DevExpress.XtraBars.BarButtonItem();
      this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
      this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
      this.gridControl = new DevExpress.XtraGrid.GridControl();
      this.unitsView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.idColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.isWeightColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.qntColumn = new DevExpress.XtraGrid.Columns.GridColumn();
      this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
      this.okButton = new DevExpress.XtraEditors.SimpleButton();
      this.searchPanel1 = new SearchPanel();
      ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.unitsView)).BeginInit();
      this.SuspendLayout();
      // 
      // barManager1
      // 
      this.barManager1.AllowCustomization = false;
      this.barManager1.AllowQuickCustomization = false;
      this.barManager1.AllowShowToolbarsPopup = false;
      this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                                                                     this.bar1});
      this.barManager1.DockControls.Add(this.barDockControlTop);
      this.barManager1.DockControls.Add(this.barDockControlBottom);
      this.barManager1.DockControls.Add(this.barDockControlLeft);
      this.barManager1.DockControls.Add(this.barDockControlRight);
      this.barManager1.Form = this;
      this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                                                                          this.addButtonItem,
                                                                          this.removeButtonItem,
                                                                          this.saveButtonItem,
                                                                          this.refreshButtonItem});
      this.barManager1.MaxItemId = 4;
      // 
      // bar1
      // 
      this.bar1.BarName = "Custom 1";
      this.bar1.DockCol = 0;
      this.bar1.DockRow = 1;
      this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
      this.bar1.FloatLocation = new System.Drawing.Point(357, 248);
      this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                                                                                      new DevExpress.XtraBars.LinkPersistInfo(this.saveButtonItem),
                                                                                      new DevExpress.XtraBars.LinkPersistInfo(this.refreshButtonItem),
                                                                                      new DevExpress.XtraBars.LinkPersistInfo(this.addButtonItem, true),
                                                                                      new DevExpress.XtraBars.LinkPersistInfo(this.removeButtonItem)});
      this.bar1.OptionsBar.AllowQuickCustomization = false;
      this.bar1.OptionsBar.DrawDragBorder = false;
      this.bar1.Text = "Custom 1";
      // 
      // saveButtonItem
      // 
      this.saveButtonItem.Caption = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:202");
      this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
      this.saveButtonItem.Hint = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:204");
      this.saveButtonItem.Id = 2;
      this.saveButtonItem.Name = "saveButtonItem";
      this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveButtonItem_ItemClick);
      // 
      // refreshButtonItem
      // 
      this.refreshButtonItem.Caption = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:211");
      this.refreshButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshButtonItem.Glyph")));
      this.refreshButtonItem.Id = 3;
      this.refreshButtonItem.Name = "refreshButtonItem";
      this.refreshButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshButtonItem_ItemClick);
      // 
      // addButtonItem
      // 
      this.addButtonItem.Caption = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:219");
      this.addButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addButtonItem.Glyph")));
      this.addButtonItem.Hint = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:221");
      this.addButtonItem.Id = 0;
      this.addButtonItem.Name = "addButtonItem";
      this.addButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
      this.addButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButtonItem_ItemClick);
      // 
      // removeButtonItem
      // 
      this.removeButtonItem.Caption = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:229");
      this.removeButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
      this.removeButtonItem.Hint = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:231");
      this.removeButtonItem.Id = 1;
      this.removeButtonItem.Name = "removeButtonItem";
      this.removeButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
      this.removeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButtonItem_ItemClick);
      // 
      // gridControl
      // 
      this.gridControl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.Edit.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.First.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.Last.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.Next.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.NextPage.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.Prev.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
      this.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
      this.gridControl.EmbeddedNavigator.Name = "";
      this.gridControl.Location = new System.Drawing.Point(0, 48);
      this.gridControl.MainView = this.unitsView;
      this.gridControl.Name = "gridControl";
      this.gridControl.Size = new System.Drawing.Size(684, 144);
      this.gridControl.TabIndex = 4;
      this.gridControl.UseEmbeddedNavigator = true;
      this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                                                                                               this.unitsView});
      // 
      // unitsView
      // 
      this.unitsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                                                                                     this.idColumn,
                                                                                     this.nameColumn,
                                                                                     this.isWeightColumn,
                                                                                     this.qntColumn});
      this.unitsView.GridControl = this.gridControl;
      this.unitsView.Name = "unitsView";
      this.unitsView.OptionsView.ShowGroupPanel = false;
      this.unitsView.ViewCaption = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:276");
      this.unitsView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.unitsView_CellValueChanged);
      this.unitsView.DoubleClick += new System.EventHandler(this.unitsView_DoubleClick);
      // 
      // idColumn
      // 
      this.idColumn.Caption = "ID";
      this.idColumn.FieldName = "Id";
      this.idColumn.Name = "idColumn";
      this.idColumn.OptionsFilter.AllowAutoFilter = false;
      this.idColumn.OptionsFilter.AllowFilter = false;
      this.idColumn.Visible = true;
      this.idColumn.VisibleIndex = 0;
      // 
      // nameColumn
      // 
      this.nameColumn.Caption = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:292");
      this.nameColumn.FieldName = "Name";
      this.nameColumn.Name = "nameColumn";
      this.nameColumn.OptionsFilter.AllowAutoFilter = false;
      this.nameColumn.OptionsFilter.AllowFilter = false;
      this.nameColumn.Visible = true;
      this.nameColumn.VisibleIndex = 1;
      // 
      // isWeightColumn
      // 
      this.isWeightColumn.Caption = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:302");
      this.isWeightColumn.FieldName = "IsWeight"; 
      this.isWeightColumn.Name = "isWeightColumn";
      this.isWeightColumn.OptionsFilter.AllowAutoFilter = false;
      this.isWeightColumn.OptionsFilter.AllowFilter = false;
      this.isWeightColumn.Visible = true;
      this.isWeightColumn.VisibleIndex = 2;
      // 
      // qntColumn
      // 
      this.qntColumn.Caption = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:312");
      this.qntColumn.FieldName = "Quantity";
      this.qntColumn.Name = "qntColumn";
      this.qntColumn.OptionsFilter.AllowAutoFilter = false;
      this.qntColumn.OptionsFilter.AllowFilter = false;
      this.qntColumn.Visible = true;
      this.qntColumn.VisibleIndex = 3;
      // 
      // cancelButton
      // 
      this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelButton.Location = new System.Drawing.Point(600, 200);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.Size = new System.Drawing.Size(80, 24);
      this.cancelButton.TabIndex = 5;
      this.cancelButton.Text = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:328");
      // 
      // okButton
      // 
      this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.okButton.Location = new System.Drawing.Point(512, 200);
      this.okButton.Name = "okButton";
      this.okButton.Size = new System.Drawing.Size(80, 24);
      this.okButton.TabIndex = 6;
      this.okButton.Text = "OK";
      // 
      // searchPanel1
      // 
      this.searchPanel1.BackColor = System.Drawing.SystemColors.HighlightText;
      this.searchPanel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.searchPanel1.Location = new System.Drawing.Point(0, 25);
      this.searchPanel1.Name = "searchPanel1";
      this.searchPanel1.Size = new System.Drawing.Size(688, 24);
      this.searchPanel1.TabIndex = 7;
      // 
      // UnitsForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.BackColor = System.Drawing.SystemColors.ControlLightLight;
      this.ClientSize = new System.Drawing.Size(688, 230);
      this.Controls.Add(this.searchPanel1);
      this.Controls.Add(this.okButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.gridControl);
      this.Controls.Add(this.barDockControlLeft);
      this.Controls.Add(this.barDockControlRight);
      this.Controls.Add(this.barDockControlBottom);
      this.Controls.Add(this.barDockControlTop);
      this.Name = "UnitsForm";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.Text = LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:364");
      ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.unitsView)).EndInit();
      this.ResumeLayout(false);

    }

    public bool ShowButtons
    {
      get { return okButton.Visible; }
      set 
      { 
        // Both buttons share one visibility, and the getter reads only the OK button.
        okButton.Visible = cancelButton.Visible = value;
      }
    }


    public UnitsBook Units{ get { return units; } }
    public Unit SelectedUnit
    {
      get
      {
        // The row handle is mapped to the list index. A negative handle means no row is
        // focused and gives null.
        int index = unitsView.FocusedRowHandle >= 0 ? unitsView.GetDataSourceRowIndex(unitsView.FocusedRowHandle) : -1;
        if (index >= 0 && index < units.Units.Count)
          return units.Units[index];
        else
          return null;
      }
      set
      {
        if (value == null)
          unitsView.FocusedRowHandle = -1;
        else
        {
          // IndexOf gives the list position, and GetRowHandle maps it to the view's handle, which
          // can differ once the view is sorted. A unit not in the list leaves focus unchanged.
          int i = units.Units.IndexOf(value);
          if (i >= 0)
          {
            int handle = unitsView.GetRowHandle(i);
            unitsView.FocusedRowHandle = handle;
            unitsView.MakeRowVisible(handle, true);
          }
        }
      }
    }

    public bool CloseOnDblClk
    {
      get { return closeOnDblClk; }
      set { closeOnDblClk = value; }
    }

    /// <summary>
    /// Only rebinds the grid and leaves the changed flag alone. LoadUnits calls SetUnchanged
    /// afterwards.
    /// </summary>
    public void SetUnits(UnitsBook units)
    {
      this.units = units;
      gridControl.DataSource = units.Units;
    }


    #region Controller

    private void AddRecord()
    {
      try
      {
        ResetFocus();
        Unit u = new Unit();
        int count = 1;

        while (true)
        {
          // The search starts at the count plus one. With 3 units it tries "unit4", and if that id
          // is taken it tries "unit5", and so on until FindById finds no match. The free id also
          // becomes the name.
          string str = "unit" + (units.Units.Count + count).ToString();
          if (units.Units.FindById(str) == null)
          {
            u.Id = str;
            u.Name = str;
            break;
          }
          else count++;
        }
        units.Units.Add(u);

        SetChanged();
        unitsView.RefreshData();
        // The new unit was appended, so its row is taken to be the last handle, RowCount - 1.
        unitsView.MakeRowVisible(unitsView.RowCount - 1, true);
        unitsView.FocusedRowHandle = unitsView.RowCount - 1;
      }
      catch (Exception e)
      {
        Log.Write(e);
        MessageBox.Show(this, string.Format(LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:460"), e.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
      }
    }
    private void RemoveRecord()
    {
      try
      {
        // The selection is read before ResetFocus moves focus off every row.
        int[] selectedRows = unitsView.GetSelectedRows();
        ResetFocus();
        if (selectedRows == null || selectedRows.Length == 0) return;

        int rowHandle;
        foreach (int selectedRow in selectedRows)
        {
          rowHandle = selectedRow;
          unitsView.DeleteRow(rowHandle);
        }
        SetChanged();
      }
      catch (Exception e)
      {
        Log.Write(e);
        MessageBox.Show(this, string.Format(LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:485"), e.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
      }
    }

    public bool Changed { get { return changed; } }
    private void SetChanged()
    {
      // The guard keeps the " *" marker from being appended more than once.
      if (!changed)
      {
        changed = true;
        this.Text += " *";
      }
    }

    #endregion


    #region Component Event handlers
    private void addButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      AddRecord();
    }

    private void removeButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      RemoveRecord();
    }

    private void unitsView_DoubleClick(object sender, EventArgs e)
    {
      // A double-click acts like OK only when CloseOnDblClk is set, so OnClosing then saves any
      // changes.
      if (closeOnDblClk)
      {
        this.DialogResult = DialogResult.OK;
        Close();
      }
    }

    private void unitsView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
    {
      SetChanged();
    }
    #endregion

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      // None means the form is closing without the OK or Cancel button, for example from the title
      // bar. Yes becomes OK, No becomes Cancel, and Cancel keeps the form open.
      if (DialogResult == DialogResult.None)
      {
        if (changed)
        {
          DialogResult answer = MessageBox.Show(this,
            LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:533"),
            this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

          if (answer == DialogResult.Yes) this.DialogResult = DialogResult.OK;
          else if (answer == DialogResult.No) this.DialogResult = DialogResult.Cancel;
          else if (answer == DialogResult.Cancel) e.Cancel = true;
        }
      }

      // OK comes from the OK button, a double-click or a Yes answer, and changes are saved only
      // then. Save reports its own failures.
      if (DialogResult == DialogResult.OK)
      {
        if (changed)
        {
          Save();
        }
      }



      base.OnClosing (e);
    }

    private void SetUnchanged()
    {
      changed = false;
      // Strips every trailing asterisk and space, which removes the " *" marker added by
      // SetChanged.
      this.Text = this.Text.TrimEnd(new char[]{'*', ' '});
    }

    private void Save()
    {
      ResetFocus();
      // With no changes, Save does nothing.
      if (changed)
      {
        this.Cursor = Cursors.WaitCursor;
        try 
        { 
          if (connector != null)
            connector.SetUnits(units);
          else
          {
            string storageDir = Settings.CurrentSettings.CurrentDataStorage;
            string filePath = Path.Combine(storageDir, typeof(UnitsBook).FullName + ".xml");
            DataUtil.SaveObjectToFile(units, filePath);
          }
        }
        catch (Exception e)
        {
          Log.Write(e);
          this.Cursor = Cursors.Default;
          MessageBox.Show(string.Format(LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:574"),
            e.Message + "\r\n" + e.StackTrace), 
            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
          // Returning before SetUnchanged keeps the flag and marker, so a later save can try
          // again.
          return;
        }
        this.Cursor = Cursors.Default;
        SetUnchanged();
      }
    }
    public void RefreshUnits()
    {
      ResetFocus();
      // Reloading would discard edits, so the user is asked first. No is the default button, and
      // choosing it keeps the current data.
      if (changed)
      {
        DialogResult answer = MessageBox.Show(this,
          LocalizationResources.GetString("Design\\DocumentEditor\\UnitsForm.cs:591"), 
          this.Text, 
          MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

        if (answer == DialogResult.No) return;
      }
      LoadUnits();
    }

    private void ResetFocus()
    {
      // If the focused view is not a GridView, nothing is changed.
      GridView view = this.gridControl.FocusedView as GridView;

      if (view != null)
      {
        view.FocusedRowHandle = -1;
      }
    }

    private void saveButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      Save();
    }

    private void refreshButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
    {
      RefreshUnits();
    }
  }

}
