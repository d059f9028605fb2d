/*
 * Edits the list of user-added products in a master-detail grid, where each product row expands
 * into its packings and its extra field values. Products are read from the storage connector when
 * one is present, or else from an XML file in the current data storage folder, and are saved back
 * the same way. Edits are tracked in a dirty flag and in lists of changed products, removed
 * products and renamed ids. A separate collection maps old product and packing ids to replacement
 * ids; the replacement columns are drawn and edited from it. The add and remove toolbar buttons
 * follow whichever grid view was last focused, expanded or edited.
 */
using System;
using MultiLang;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;


namespace Alnotor.Warehouse.Design
{	
    /// <summary>
    /// The form can stand alone with OK and Cancel buttons, or be hosted inside another control, in
    /// which case ShowButtons can hide them.
    /// </summary>
    internal class NewProductsForm : System.Windows.Forms.Form, ITabForm
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// Products the user deleted from the top-level view since the last load or save; exposed
        /// through RemovedProducts and cleared by SetUnchanged.
        /// </summary>
        private ProductCollection removedProducts = new ProductCollection();

        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView productsView;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;

        /// <summary>
        /// Set only by the public constructor; the private one leaves these null, so LoadProducts
        /// and Save fall back to the XML file when connector is null.
        /// </summary>
        private EnvironmentHost envHost;
        private StorageConnector connector;
        /// <summary>
        /// Supplies the product schema used by the fields detail view; fieldsGridView_ShowingEditor
        /// fetches it again from envHost before each edit.
        /// </summary>
        private Environment envr;
        /// <summary>
        /// When true, OnLoad reads the products itself; callers that set it false are expected to
        /// supply data through SetProducts.
        /// </summary>
        private bool autoLoad = true;
        /// <summary>
        /// Makes OnActivated scroll to the focused row only on the first activation.
        /// </summary>
        private bool activated = false;

        private DevExpress.XtraGrid.Columns.GridColumn idColumn;
        private DevExpress.XtraGrid.Columns.GridColumn nameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn unitRateColumn;
        private DevExpress.XtraGrid.Columns.GridColumn barcodeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn basePackingColumn;
        private DevExpress.XtraGrid.Columns.GridColumn quantityPolicyColumn;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem addButtonItem;
        private DevExpress.XtraBars.BarButtonItem removeButtonItem;

        /// <summary>
        /// The collection bound to the grid; it stays null until LoadProducts or SetProducts runs.
        /// </summary>
        private ProductCollection products = null;
        /// <summary>
        /// Old-to-new id mappings for products and packings, edited through the unbound replacement
        /// columns and saved together with the products.
        /// </summary>
        private IdReplacementCollection idReplacement = null;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox packComboBox;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit quantityPolicyButtonEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView packingView;
        private DevExpress.XtraGrid.Columns.GridColumn packIdColumn;
        private DevExpress.XtraGrid.Columns.GridColumn packBarcodeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn packUnutsQntColumn;
        private DevExpress.XtraGrid.Columns.GridColumn packWghtColumn;
        private DevExpress.XtraGrid.Columns.GridColumn packVolumeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn packNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn markingColumn;
        private DevExpress.XtraGrid.Columns.GridColumn packMarkingColumn;
        private DevExpress.XtraBars.BarButtonItem saveButtonItem;
        private DevExpress.XtraBars.BarButtonItem refreshButtonItem;
        private DevExpress.XtraBars.PopupMenu addPopupMenu;
        private DevExpress.XtraGrid.Columns.GridColumn replIdColumn;
        private DevExpress.XtraGrid.Columns.GridColumn packReplIdColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit replIdTextEdit;

        /// <summary>
        /// Products touched since the last save; filled by AddFocusedProductToChanged and by new
        /// product rows.
        /// </summary>
        private ProductCollection changedProducts = new ProductCollection();
        /// <summary>
        /// Ids that product rows had before they were edited in the Id column, captured in
        /// productsView_CellValueChanging.
        /// </summary>
        private StringCollection changedProdIds = new StringCollection();

        private DevExpress.XtraGrid.Views.Grid.GridView fieldsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn fieldNameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn fieldValueColumn;
        private GridTextEditRepositoryItem fieldViewTextEdit;

        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox fieldNameComboBox;

        private SearchPanel searchPanel1;
        
        /// <summary>
        /// Dirty flag; set only through SetChanged and cleared only through SetUnchanged, which
        /// also keep the title suffix and the save button in step.
        /// </summary>
        private bool changed = false;

        private Panel panel1;
        /// <summary>
        /// The grid view the add and remove buttons currently target; OnExpandedViewChanged
        /// overwrites it with whatever view it is passed.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView expandedView;

        /// <summary>
        /// Holds a product's Id between CellValueChanging and CellValueChanged; empty or null means
        /// there is no pending rename.
        /// </summary>
        private string oldProductId = null;

        /// <summary>
        /// Builds the controls, then puts in place the editors and handlers that the designer code
        /// does not set up.
        /// </summary>
        private NewProductsForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Replaces the plain text editor created by InitializeComponent with a
            // GridTextEditRepositoryItem, whose editors expose the focused row that the
            // replacement-id handlers need.
            this.replIdTextEdit = new GridTextEditRepositoryItem();
            this.replIdTextEdit.AutoHeight = false;
            this.replIdTextEdit.Name = "replIdTextEdit";
            this.replIdTextEdit.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.replIdTextEdit_FormatEditValue);
            this.replIdTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.replIdTextEdit_ParseEditValue);

            // Both replacement columns share this one editor; its handlers tell product rows from
            // packing rows by the type of the focused row.
            this.gridControl.RepositoryItems.Add(this.replIdTextEdit);
            this.replIdColumn.ColumnEdit = this.replIdTextEdit;
            this.packReplIdColumn.ColumnEdit = this.replIdTextEdit;

            // The policy column gets a QuantityPolicyRepositoryItem in place of the designer's
            // button edit, and the click and format handlers are attached to this new instance.
            this.quantityPolicyButtonEdit = new QuantityPolicyRepositoryItem();
            this.quantityPolicyColumn.ColumnEdit = this.quantityPolicyButtonEdit;
            this.quantityPolicyButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.quantityPolicyButtonEdit_ButtonClick);
            this.quantityPolicyButtonEdit.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.quantityPolicyButtonEdit_FormatEditValue);

            this.gridControl.RepositoryItems.Add(this.quantityPolicyButtonEdit);

            // The icon comes from an embedded resource in the assembly that holds EditorMainForm.
            System.IO.Stream sIcon = typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
            this.Icon = new Icon(sIcon);

            // Fixes the number of detail relations per product row at two, matching the two nodes
            // of the level tree.
            this.productsView.MasterRowGetRelationCount += new MasterRowGetRelationCountEventHandler(this.productsView_MasterRowGetRelationCount);

            // Field values are typed by the product schema, so this editor converts the typed text
            // in fieldViewTextEdit_ParseEditValue.
            this.fieldViewTextEdit = new GridTextEditRepositoryItem();
            this.gridControl.RepositoryItems.Add(this.fieldViewTextEdit);
            this.fieldValueColumn.ColumnEdit = this.fieldViewTextEdit;
            this.fieldViewTextEdit.AutoHeight = false;
            this.fieldViewTextEdit.Name = "fieldViewTextEdit";
            this.fieldViewTextEdit.ParseEditValue += new ConvertEditValueEventHandler(this.fieldViewTextEdit_ParseEditValue);


            this.SuspendLayout();

            // Moves the grid into panel1 and fills it, so the padding set in OnShown frames the
            // grid.
            this.panel1.Controls.Add(this.gridControl);
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;

            this.ResumeLayout();
        }

        /// <summary>
        /// Takes the connector and environment from the host; a null Connector makes loading and
        /// saving use the XML file instead.
        /// </summary>
        public NewProductsForm(EnvironmentHost envHost): this()
        {
            this.envHost = envHost;
            this.connector = envHost.Connector;
            this.envr = envHost.LinkEnvironmentWhereChanged();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the OK button's visibility; setting it shows or hides the OK and Cancel buttons
        /// together.
        /// </summary>
        public bool ShowButtons
        {
            get { return this.okButton.Visible; }
            set 
            { 
                this.okButton.Visible = value;
                this.cancelButton.Visible = value;
            }
        }

        /// <summary>
        /// On the first activation only, scrolls the focused product into view, which matters when
        /// SelectedProduct was set before the form was shown.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (!this.activated)
            {
                if (productsView.FocusedRowHandle >= 0)
                {
                    productsView.MakeRowVisible(productsView.FocusedRowHandle, true);
                }
                this.activated = true;
            }

            base.OnActivated(e);
        }
        
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProductsForm));
            this.packingView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.packIdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packBarcodeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packMarkingColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packUnutsQntColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packWghtColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packVolumeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packReplIdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.fieldsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.fieldNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.fieldNameComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.fieldValueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.productsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.idColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.replIdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.markingColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.unitRateColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barcodeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.basePackingColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.packComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.quantityPolicyColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.quantityPolicyButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.replIdTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.removeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.searchPanel1 = new Alnotor.Warehouse.Design.SearchPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.packingView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.productsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.packComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.quantityPolicyButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.replIdTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // packingView
            // 
            this.packingView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.packIdColumn,
            this.packNameColumn,
            this.packBarcodeColumn,
            this.packMarkingColumn,
            this.packUnutsQntColumn,
            this.packWghtColumn,
            this.packVolumeColumn,
            this.packReplIdColumn});
            this.packingView.GridControl = this.gridControl;
            this.packingView.Name = "packingView";
            this.packingView.OptionsView.ShowGroupPanel = false;
            this.packingView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.productsView_CustomDrawCell);
            this.packingView.MasterRowExpanded += new CustomMasterRowEventHandler(this.productsView_MasterRowExpanded);
            this.packingView.MasterRowCollapsed += new CustomMasterRowEventHandler(this.productsView_MasterRowCollapsed);
            this.packingView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.productsView_FocusedRowChanged);
            this.packingView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.productsView_CellValueChanged);
            // 
            // packIdColumn
            // 
            this.packIdColumn.Caption = "ID";
            this.packIdColumn.FieldName = "Id";
            this.packIdColumn.Name = "packIdColumn";
            this.packIdColumn.OptionsFilter.AllowAutoFilter = false;
            this.packIdColumn.OptionsFilter.AllowFilter = false;
            this.packIdColumn.Visible = true;
            this.packIdColumn.VisibleIndex = 0;
            // 
            // packNameColumn
            // 
            this.packNameColumn.Caption = TR.Translate("BLIKXw-672", "Name");
            this.packNameColumn.FieldName = "Name";
            this.packNameColumn.Name = "packNameColumn";
            this.packNameColumn.OptionsFilter.AllowAutoFilter = false;
            this.packNameColumn.OptionsFilter.AllowFilter = false;
            this.packNameColumn.Visible = true;
            this.packNameColumn.VisibleIndex = 2;
            // 
            // packBarcodeColumn
            // 
            this.packBarcodeColumn.Caption = TR.Translate("BLIKXw-978", "Barcode");
            this.packBarcodeColumn.FieldName = "Barcode";
            this.packBarcodeColumn.Name = "packBarcodeColumn";
            this.packBarcodeColumn.OptionsFilter.AllowAutoFilter = false;
            this.packBarcodeColumn.OptionsFilter.AllowFilter = false;
            this.packBarcodeColumn.Visible = true;
            this.packBarcodeColumn.VisibleIndex = 3;
            // 
            // packMarkingColumn
            // 
            this.packMarkingColumn.Caption = TR.Translate("BLIKdw-1521", "Article number");
            this.packMarkingColumn.FieldName = "Marking";
            this.packMarkingColumn.Name = "packMarkingColumn";
            this.packMarkingColumn.OptionsFilter.AllowAutoFilter = false;
            this.packMarkingColumn.OptionsFilter.AllowFilter = false;
            this.packMarkingColumn.Visible = true;
            this.packMarkingColumn.VisibleIndex = 4;
            // 
            // packUnutsQntColumn
            // 
            this.packUnutsQntColumn.Caption = TR.Translate("BLIKdw-1523", "Number of units of measurement");
            this.packUnutsQntColumn.FieldName = "UnitsQuantity";
            this.packUnutsQntColumn.Name = "packUnutsQntColumn";
            this.packUnutsQntColumn.OptionsFilter.AllowAutoFilter = false;
            this.packUnutsQntColumn.OptionsFilter.AllowFilter = false;
            this.packUnutsQntColumn.Visible = true;
            this.packUnutsQntColumn.VisibleIndex = 5;
            // 
            // packWghtColumn
            // 
            this.packWghtColumn.Caption = TR.Translate("BLIKdw-1525", "Weight");
            this.packWghtColumn.FieldName = "SelfWeight";
            this.packWghtColumn.Name = "packWghtColumn";
            this.packWghtColumn.OptionsFilter.AllowAutoFilter = false;
            this.packWghtColumn.OptionsFilter.AllowFilter = false;
            this.packWghtColumn.Visible = true;
            this.packWghtColumn.VisibleIndex = 6;
            // 
            // packVolumeColumn
            // 
            this.packVolumeColumn.Caption = TR.Translate("BLIKdw-1527", "Volume");
            this.packVolumeColumn.FieldName = "SelfVolume";
            this.packVolumeColumn.Name = "packVolumeColumn";
            this.packVolumeColumn.OptionsFilter.AllowAutoFilter = false;
            this.packVolumeColumn.OptionsFilter.AllowFilter = false;
            this.packVolumeColumn.Visible = true;
            this.packVolumeColumn.VisibleIndex = 7;
            // 
            // packReplIdColumn
            // 
            this.packReplIdColumn.Caption = TR.Translate("BLIKdw-1528", "ID Replacement");
            this.packReplIdColumn.Name = "packReplIdColumn";
            this.packReplIdColumn.OptionsFilter.AllowAutoFilter = false;
            this.packReplIdColumn.OptionsFilter.AllowFilter = false;
            this.packReplIdColumn.Visible = true;
            this.packReplIdColumn.VisibleIndex = 1;
            // 
            // gridControl
            // 
            this.gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.EnabledAutoRepeat = false;
            this.gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.First.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Last.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.NextPage.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gridControl.EmbeddedNavigator.Name = "";
            gridLevelNode1.LevelTemplate = this.packingView;
            gridLevelNode1.RelationName = "Packing";
            gridLevelNode2.LevelTemplate = this.fieldsGridView;
            gridLevelNode2.RelationName = "Fields";
            this.gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2});
            this.gridControl.Location = new System.Drawing.Point(7, 112);
            this.gridControl.MainView = this.productsView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.packComboBox,
            this.quantityPolicyButtonEdit,
            this.replIdTextEdit,
            this.fieldNameComboBox});
            this.gridControl.Size = new System.Drawing.Size(737, 143);
            this.gridControl.TabIndex = 0;
            this.gridControl.UseEmbeddedNavigator = true;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.fieldsGridView,
            this.productsView,
            this.packingView});
            this.gridControl.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(this.gridControl_FocusedViewChanged);
            // 
            // fieldsGridView
            // 
            this.fieldsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.fieldNameColumn,
            this.fieldValueColumn});
            this.fieldsGridView.GridControl = this.gridControl;
            this.fieldsGridView.Name = "fieldsGridView";
            this.fieldsGridView.OptionsView.ShowGroupPanel = false;
            this.fieldsGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.fieldsGridView_ShowingEditor);
            // 
            // fieldNameColumn
            // 
            this.fieldNameColumn.Caption = TR.Translate("BLIKXw-672", "Name");
            this.fieldNameColumn.ColumnEdit = this.fieldNameComboBox;
            this.fieldNameColumn.FieldName = "FieldName";
            this.fieldNameColumn.Name = "fieldNameColumn";
            this.fieldNameColumn.OptionsFilter.AllowAutoFilter = false;
            this.fieldNameColumn.OptionsFilter.AllowFilter = false;
            this.fieldNameColumn.Visible = true;
            this.fieldNameColumn.VisibleIndex = 0;
            // 
            // fieldNameComboBox
            // 
            this.fieldNameComboBox.AutoHeight = false;
            this.fieldNameComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fieldNameComboBox.Name = "fieldNameComboBox";
            // 
            // fieldValueColumn
            // 
            this.fieldValueColumn.Caption = TR.Translate("BLIKbQ-1420", "Value");
            this.fieldValueColumn.FieldName = "Value";
            this.fieldValueColumn.Name = "fieldValueColumn";
            this.fieldValueColumn.OptionsFilter.AllowAutoFilter = false;
            this.fieldValueColumn.OptionsFilter.AllowFilter = false;
            this.fieldValueColumn.Visible = true;
            this.fieldValueColumn.VisibleIndex = 1;
            // 
            // productsView
            // 
            this.productsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.idColumn,
            this.replIdColumn,
            this.nameColumn,
            this.markingColumn,
            this.unitRateColumn,
            this.barcodeColumn,
            this.basePackingColumn,
            this.quantityPolicyColumn});
            this.productsView.GridControl = this.gridControl;
            this.productsView.Name = "productsView";
            this.productsView.OptionsNavigation.AutoFocusNewRow = true;
            this.productsView.OptionsView.ShowGroupPanel = false;
            this.productsView.ViewCaption = TR.Translate("BLIKdw-1529", "Product");
            this.productsView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.productsView_CustomDrawCell);
            this.productsView.MasterRowExpanded += new CustomMasterRowEventHandler(this.productsView_MasterRowExpanded);
            this.productsView.MasterRowCollapsed += new CustomMasterRowEventHandler(this.productsView_MasterRowCollapsed);
            this.productsView.MasterRowGetLevelDefaultView += new MasterRowGetLevelDefaultViewEventHandler(this.productsView_MasterRowGetLevelDefaultView);
            this.productsView.MasterRowGetChildList += new MasterRowGetChildListEventHandler(this.productsView_MasterRowGetChildList);
            this.productsView.MasterRowGetRelationDisplayCaption += new MasterRowGetRelationNameEventHandler(this.productsView_MasterRowGetRelationDisplayCaption);
            this.productsView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.productsView_ShowingEditor);
            this.productsView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.productsView_FocusedRowChanged);
            this.productsView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.productsView_CellValueChanged);
            this.productsView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.productsView_CellValueChanging);
            this.productsView.RowUpdated += new RowObjectEventHandler(this.productsView_RowUpdated);
            this.productsView.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.productsView_CustomColumnDisplayText);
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
            // replIdColumn
            // 
            this.replIdColumn.Caption = TR.Translate("BLIKdw-1530", "ID Replacement");
            this.replIdColumn.Name = "replIdColumn";
            this.replIdColumn.OptionsFilter.AllowAutoFilter = false;
            this.replIdColumn.OptionsFilter.AllowFilter = false;
            this.replIdColumn.Visible = true;
            this.replIdColumn.VisibleIndex = 1;
            // 
            // nameColumn
            // 
            this.nameColumn.Caption = TR.Translate("BLIKXw-672", "Name");
            this.nameColumn.FieldName = "Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.OptionsFilter.AllowAutoFilter = false;
            this.nameColumn.OptionsFilter.AllowFilter = false;
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 2;
            // 
            // markingColumn
            // 
            this.markingColumn.Caption = TR.Translate("BLIKdw-1521", "Article number");
            this.markingColumn.FieldName = "Marking";
            this.markingColumn.Name = "markingColumn";
            this.markingColumn.OptionsFilter.AllowAutoFilter = false;
            this.markingColumn.OptionsFilter.AllowFilter = false;
            this.markingColumn.Visible = true;
            this.markingColumn.VisibleIndex = 6;
            // 
            // unitRateColumn
            // 
            this.unitRateColumn.Caption = TR.Translate("BLIKdw-1532", "Conversion coefficient");
            this.unitRateColumn.FieldName = "UnitConvertionRate";
            this.unitRateColumn.Name = "unitRateColumn";
            this.unitRateColumn.OptionsFilter.AllowAutoFilter = false;
            this.unitRateColumn.OptionsFilter.AllowFilter = false;
            this.unitRateColumn.Visible = true;
            this.unitRateColumn.VisibleIndex = 4;
            // 
            // barcodeColumn
            // 
            this.barcodeColumn.Caption = TR.Translate("BLIKXw-978", "Barcode");
            this.barcodeColumn.FieldName = "Barcode";
            this.barcodeColumn.Name = "barcodeColumn";
            this.barcodeColumn.OptionsFilter.AllowAutoFilter = false;
            this.barcodeColumn.OptionsFilter.AllowFilter = false;
            this.barcodeColumn.Visible = true;
            this.barcodeColumn.VisibleIndex = 3;
            // 
            // basePackingColumn
            // 
            this.basePackingColumn.Caption = TR.Translate("BLIKdw-1534", "Basic packaging");
            this.basePackingColumn.ColumnEdit = this.packComboBox;
            this.basePackingColumn.FieldName = "BasePackingId";
            this.basePackingColumn.Name = "basePackingColumn";
            this.basePackingColumn.OptionsFilter.AllowAutoFilter = false;
            this.basePackingColumn.OptionsFilter.AllowFilter = false;
            this.basePackingColumn.Visible = true;
            this.basePackingColumn.VisibleIndex = 5;
            // 
            // packComboBox
            // 
            this.packComboBox.AutoHeight = false;
            this.packComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.packComboBox.Name = "packComboBox";
            this.packComboBox.ParseEditValue += new ConvertEditValueEventHandler(this.packComboBox_ParseEditValue);
            this.packComboBox.FormatEditValue += new ConvertEditValueEventHandler(this.packComboBox_FormatEditValue);
            // 
            // quantityPolicyColumn
            // 
            this.quantityPolicyColumn.Caption = TR.Translate("BLIKdw-1536", "Accounting Policy");
            this.quantityPolicyColumn.ColumnEdit = this.quantityPolicyButtonEdit;
            this.quantityPolicyColumn.FieldName = "QuantityPolicy";
            this.quantityPolicyColumn.Name = "quantityPolicyColumn";
            this.quantityPolicyColumn.OptionsFilter.AllowAutoFilter = false;
            this.quantityPolicyColumn.OptionsFilter.AllowFilter = false;
            this.quantityPolicyColumn.Visible = true;
            this.quantityPolicyColumn.VisibleIndex = 7;
            // 
            // quantityPolicyButtonEdit
            // 
            this.quantityPolicyButtonEdit.AutoHeight = false;
            this.quantityPolicyButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.quantityPolicyButtonEdit.Name = "quantityPolicyButtonEdit";
            this.quantityPolicyButtonEdit.ReadOnly = true;
            this.quantityPolicyButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.quantityPolicyButtonEdit_ButtonClick);
            this.quantityPolicyButtonEdit.FormatEditValue += new ConvertEditValueEventHandler(this.quantityPolicyButtonEdit_FormatEditValue);
            // 
            // replIdTextEdit
            // 
            this.replIdTextEdit.AutoHeight = false;
            this.replIdTextEdit.Name = "replIdTextEdit";
            this.replIdTextEdit.FormatEditValue += new ConvertEditValueEventHandler(this.replIdTextEdit_FormatEditValue);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(671, 323);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 24);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = TR.Translate("BLIKZA-1349", "Cancel");
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(583, 323);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 24);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControl1);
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
            this.saveButtonItem.Caption = TR.Translate("BLIKaw-1399", "Save");
            this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
            this.saveButtonItem.Hint = TR.Translate("BLIKaw-1399", "Save");
            this.saveButtonItem.Id = 2;
            this.saveButtonItem.Name = "saveButtonItem";
            this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveButtonItem_ItemClick);
            // 
            // refreshButtonItem
            // 
            this.refreshButtonItem.Caption = TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshButtonItem.Glyph")));
            this.refreshButtonItem.Hint = TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Id = 3;
            this.refreshButtonItem.Name = "refreshButtonItem";
            this.refreshButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshButtonItem_ItemClick);
            // 
            // addButtonItem
            // 
            this.addButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.addButtonItem.Caption = TR.Translate("BLIKZg-1367", "Add");
            this.addButtonItem.DropDownControl = this.addPopupMenu;
            this.addButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addButtonItem.Glyph")));
            this.addButtonItem.Hint = TR.Translate("BLIKZg-1367", "Add");
            this.addButtonItem.Id = 0;
            this.addButtonItem.Name = "addButtonItem";
            this.addButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.addButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButtonItem_ItemClick);
            // 
            // addPopupMenu
            // 
            this.addPopupMenu.Manager = this.barManager1;
            this.addPopupMenu.Name = "addPopupMenu";
            // 
            // removeButtonItem
            // 
            this.removeButtonItem.Caption = TR.Translate("BLIKZg-1368", "Remove");
            this.removeButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
            this.removeButtonItem.Hint = TR.Translate("BLIKZg-1368", "Remove");
            this.removeButtonItem.Id = 1;
            this.removeButtonItem.Name = "removeButtonItem";
            this.removeButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.removeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButtonItem_ItemClick);
            // 
            // searchPanel1
            // 
            this.searchPanel1.BackColor = System.Drawing.SystemColors.HighlightText;
            this.searchPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.searchPanel1.Location = new System.Drawing.Point(0, 0);
            this.searchPanel1.Name = "searchPanel1";
            this.searchPanel1.Size = new System.Drawing.Size(759, 24);
            this.searchPanel1.TabIndex = 5;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(0, 47);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(759, 270);
            this.panel1.TabIndex = 7;
            // 
            // NewProductsForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(759, 353);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.searchPanel1);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControl1);
            this.Name = "NewProductsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = TR.Translate("BLIKdw-1516", "New products");
            ((System.ComponentModel.ISupportInitialize)(this.packingView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.productsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.packComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.quantityPolicyButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.replIdTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addPopupMenu)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Closing first asks whether to save when the form has unsaved edits and no dialog result
        /// is set. Yes maps to OK, No to Cancel, and Cancel stops the close. Unless the result is
        /// Cancel, the products are then checked and saved, and any failure keeps the form open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // DialogResult is already OK or Cancel when the form is closed by those buttons, so
            // the question is asked only when it closes another way.
            if (this.DialogResult == System.Windows.Forms.DialogResult.None && changed)
            {
                DialogResult res = MessageBox.Show(this, TR.Translate("BLIYXw-1834", "Save changes?"), this.Text,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (res == System.Windows.Forms.DialogResult.Yes)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                }
                else if (res == System.Windows.Forms.DialogResult.No)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
                else if (res == System.Windows.Forms.DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }

            // When the user picked Cancel in the question, e.Cancel is already true, so the check
            // below still runs but Save is skipped.
            if (DialogResult != System.Windows.Forms.DialogResult.Cancel && changed)
            {
                try
                {
                    // A product set that fails the check throws here; the close is cancelled and
                    // the error is shown, so the user can correct the data.
                    StorageConnector.CheckProducts(products);
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write(ex);
                    e.Cancel = true;
                    MessageBox.Show(this, string.Format(TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);                    
                }
                
                if (!e.Cancel)
                {
                    // Save leaves changed set when it fails, so a true flag afterwards means the
                    // save did not happen and the form must stay open.
                    Save();
                    if (this.changed)
                    {
                        e.Cancel = true;
                    }
                }
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// A parent control means the form is hosted inside another control rather than shown as a
        /// window, and the grid gets a different margin for each case.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
 	        base.OnShown(e);
            if (this.Parent != null)
            {
                this.panel1.Padding = new Padding(0, 0, 17, 4);
            }
            else
            {
                this.panel1.Padding = new Padding(0, 5, 0, 0);
            }
        }

        
        /// <summary>
        /// Filled by RemoveRecord and emptied on every load and successful save, so after Save it
        /// is always empty.
        /// </summary>
        public ProductCollection RemovedProducts
        {
            get
            {
                return removedProducts;

            }
        }

        
        /// <summary>
        /// Rebinds the grid to the given collection; null is rejected because the add, select and
        /// save code index into products without checking it.
        /// </summary>
        public void SetProducts(ProductCollection products)
        {
            if (products == null)
            {
                throw new ArgumentNullException("products");
            }
            this.products = products;
            this.gridControl.DataSource = this.products;
        }

        public ProductCollection GetProducts()
        {
            return this.products;
        }

        public bool AutoLoad
        {
            get { return this.autoLoad; }
            set { this.autoLoad = value; }
        }

        /// <summary>
        /// Loads data before the first button update, so the add and remove buttons start in the
        /// state of the focused view.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.autoLoad) LoadProducts();
            UpdateButtons(this.ActiveView);
        }

        /// <summary>
        /// Reads the products and id replacements from the connector, or else from the XML file in
        /// the current data storage folder. A missing file gives an empty list. On any failure it
        /// reports the error and returns, keeping whatever data the grid already shows.
        /// </summary>
        private void LoadProducts()
        {
            ProductCollection products = null;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (this.connector != null)
                {
                    // The false argument is passed through unchanged to the connector.
                    products = connector.GetUserAddedProducts(false);
                    idReplacement = connector.GetIdReplacementsForUserAddedProducts();
                }
                else
                {
                    string dataStorageLocation = Settings.CurrentSettings.CurrentDataStorage;
                    string sessionFilename = System.IO.Path.Combine(dataStorageLocation, "Alnotor.Warehouse.UserAddedProducts.xml");
                    if (System.IO.File.Exists(sessionFilename))
                    {
                        // If the file holds some other type, the cast yields null and the next
                        // line throws; the catch below reports that as a load failure.
                        UserAddedProducts userAddedProducts = DataUtil.LoadObjectFromFile(sessionFilename) as UserAddedProducts;
                        products = userAddedProducts.Products;
                        this.idReplacement = userAddedProducts.IdReplacements;
                    }
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show(string.Format(TR.Translate("BLIxfQ-1859", "Failed to upload new products. Error: {0}."), ex.Message), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Both collections are always non-null after a successful load, which the drawing and
            // replacement-id handlers rely on.
            if (products == null) products = new ProductCollection();
            if (this.idReplacement == null) this.idReplacement = new IdReplacementCollection();

            this.removedProducts.Clear();

            this.SetProducts(products);

            // A fresh load counts as unsaved-free, so the dirty flag, the tracking lists and the
            // title suffix are all reset.
            this.SetUnchanged();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The getter returns the item of products whose index equals the focused row handle, or
        /// null when no row in range is focused.
        /// </summary>
        public Product SelectedProduct
        {
            get
            {
                if (productsView.FocusedRowHandle >= 0 && productsView.FocusedRowHandle < products.Count)
                {
                    return products[productsView.FocusedRowHandle];
                }
                return null;
            }
            set
            {
                // Null clears the focus; a product not found in the collection leaves the focus as
                // it is.
                if (value == null)
                {
                    productsView.FocusedRowHandle = -1;
                    return;
                }

                int i = products.IndexOf(value);
                if (i >= 0)
                {
                    productsView.FocusedRowHandle = i;
                    productsView.MakeRowVisible(i, true);
                }
            }
        }

        /// <summary>
        /// Deletes the selected rows of the focused view. Product rows are moved into
        /// removedProducts and dropped from the change lists; packing or field rows instead mark
        /// their parent product as changed.
        /// </summary>
        private void RemoveRecord()
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                if (gridView != null)
                {
                    // Focus is moved off the rows before the selection is read and rows are
                    // deleted.
                    ResetFocus();

                    int[] rows = gridView.GetSelectedRows();

                    // With nothing selected the method returns before SetChanged, so the form is
                    // not marked dirty.
                    if (rows == null || rows.Length == 0) return;

                    foreach (int rowIndex in rows)
                    {
                        // Only top-level product rows are tracked; rows of detail views are simply
                        // deleted from their child collections.
                        if (gridView == this.productsView)
                        {
                            Product prod = gridView.GetRow(rowIndex) as Product;
                            if (prod != null)
                            {
                                if (!removedProducts.Contains(prod))
                                {
                                    removedProducts.Add(prod);
                                }

                                if (changedProducts.Contains(prod))
                                {
                                    changedProducts.Remove(prod);
                                }

                                if (changedProdIds.Contains(prod.Id))
                                {
                                    changedProdIds.Remove(prod.Id);
                                }
                            }
                        }
                        gridView.DeleteRow(rowIndex);
                    }
                    // The parent product is taken from the focused row of productsView, which is
                    // the product whose detail view was edited.
                    if (gridView != this.productsView)
                    {
                        AddFocusedProductToChanged();
                    }
                    this.SetChanged();
                    this.OnExpandedViewChanged(gridView);
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
                MessageBox.Show(this, string.Format(TR.Translate("BLIYyw-1840", "Error deleting record: {0}"), ex.Message), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// A view captured by expansion or editing wins over the grid's focused view, so Add acts
        /// on the detail list the user last opened.
        /// </summary>
        public void AddRecord()
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (expandedView != null) gridView = expandedView;
            AddRecord(gridView);
        }

        /// <summary>
        /// Adds a row to the given view's list. A view with no SourceView is the top-level product
        /// view; detail views are clones whose SourceView is the packing or fields template, which
        /// picks the kind of record to create.
        /// </summary>
        private void AddRecord(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView gv = gridView;

                if (gv != null)
                {
                    ResetFocus();

                    object ds = gv.DataSource;
                    DevExpress.XtraGrid.Views.Grid.GridView sourceView = gv.SourceView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (sourceView == null)
                    {
                        // Each new product gets a GUID id and a numbered name; the loop raises the
                        // number until neither id nor name is taken. With 3 products and no
                        // product named "New product3", the name is "New product3".
                        Product newprod = new Product();
                        int i = 0;
                        while (true)
                        {
                            string id = Guid.NewGuid().ToString();
                            string name = TR.Translate("BN53TQ-2539", "New product") + (products.Count + i).ToString();

                            if (products.FindById(id) == null && products.FindByName(name).Count == 0)
                            {
                                newprod.Id = id;
                                newprod.Name = name;

                                products.Add(newprod);
                                break;
                            }
                            i++;
                        }
                        // New products go straight into the changed list, since no cell edit has
                        // touched them yet.
                        changedProducts.Add(newprod);
                    }
                    else if (sourceView == this.packingView)
                    {
                        PackingCollection packings = gv.DataSource as PackingCollection;
                        Packing newpack = new Packing();
                        // Packing ids start one past the current count: with 2 packings the first
                        // try is "new_packing3", then "new_packing4" if that id exists. The name
                        // starts out equal to the id.
                        int i = 1;
                        while (true)
                        {
                            string id = "new_packing" + (packings.Count + i).ToString();

                            if (packings.FindById(id) == null)
                            {
                                newpack.Id = id;
                                newpack.Name = id;
                                packings.Add(newpack);
                                break;
                            }
                            i++;
                        }
                    }
                    else if (sourceView == this.fieldsGridView)
                    {
                        FieldValueCollection fields = ds as FieldValueCollection;
                        FieldValue newFld = new FieldValue();

                        string firstFieldName = null;
                        DevExpress.XtraGrid.Views.Grid.GridView masterView = gv.ParentView as DevExpress.XtraGrid.Views.Grid.GridView;

                        // The new field takes the first schema field the product does not have
                        // yet, so every schema field can be added once before generic names are
                        // used.
                        foreach (FieldInfo fldInfo in envr.ProductSchema.Fields)
                        {
                            if (fields.FindByFieldName(fldInfo.FieldName) == null)
                            {
                                firstFieldName = fldInfo.FieldName;
                                break;
                            }
                        }

                        // When every schema field is present, names "field" plus a number are
                        // tried from the current count upward; with 2 fields the first try is
                        // "field2".
                        if (firstFieldName == null)
                        {
                            int i = 0;
                            do
                            {
                                firstFieldName = "field" + (fields.Count + i).ToString();
                                i++;
                            } while (fields.ContainsField(firstFieldName));
                        }

                        newFld.FieldName = firstFieldName;
                        fields.Add(newFld);
                    }

                    this.SetChanged();

                    // Rows added in detail views mark the owning product changed, through the
                    // focused row of productsView.
                    if (sourceView != null)
                    {
                        this.AddFocusedProductToChanged();
                    }

                    // The new row is last after the refresh, so it is scrolled into view, focused,
                    // and its first column opened for editing.
                    gv.RefreshData();
                    gv.MakeRowVisible(gv.RowCount - 1, true);
                    gv.FocusedRowHandle = gv.RowCount - 1;

                    if (gv.Columns.Count > 0)
                    {
                        gv.FocusedColumn = gv.Columns[0];
                        gv.ShowEditor();
                    }

                    // Adding can change the row count, so the remove button and search panel are
                    // refreshed for this view.
                    this.OnExpandedViewChanged(gv);
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
                MessageBox.Show(this, string.Format(TR.Translate("BLIYwg-1837", "Error adding an entry: {0}"), ex.Message), this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void removeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            RemoveRecord();
        }

        /// <summary>
        /// Tag holds the target view, set by UpdateButtons or by picking an entry in the drop-down
        /// menu.
        /// </summary>
        private void addButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = e.Item.Tag as DevExpress.XtraGrid.Views.Grid.GridView;
            this.AddRecord(gv);
        }

        /// <summary>
        /// Turns the chosen combo item back into the packing id stored in BasePackingId; a packing
        /// with a null id is stored as an empty string.
        /// </summary>
        private void packComboBox_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            PackingListItem item = e.Value as PackingListItem;
            if (item != null)
            {
                if (item.Pack.Id == null)
                {
                    e.Value = string.Empty;
                }                
                else
                {
                    e.Value = item.Pack.Id;    
                }                
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows a base packing id as the name of that packing in the focused product; empty ids,
        /// or ids not found in the product's packings, are left as raw text.
        /// </summary>
        private void packComboBox_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            if (e.Value is string)
            {
                string str = e.Value as string;
                if (str == null || str == string.Empty)
                    return;

                DevExpress.XtraGrid.Views.Grid.GridView gv = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                Product prod = gv.GetRow(gv.FocusedRowHandle) as Product;
                if (prod != null)
                {
                    Packing pack = prod.Packings.FindById(str);
                    if (pack != null)
                    {
                        if (pack.Name == null)
                        {
                            e.Value = string.Empty;
                        }                                    
                        else
                        {
                            e.Value = pack.Name;
                        }

                        e.Handled = true;
                    }
                }
            }
        }

        

        /// <summary>
        /// Before the base packing editor opens, the combo is refilled with the packings of the
        /// product being edited, so its choices always match that row.
        /// </summary>
        private void productsView_ShowingEditor(object sender, CancelEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gv != null)
            {
                if (gv.FocusedColumn.FieldName == "BasePackingId")
                {
                    this.packComboBox.Items.Clear();

                    Product prod = gv.GetRow(gv.FocusedRowHandle) as Product;
                    if (prod != null)
                    {
                        foreach (Packing pack in prod.Packings)
                        {
                            PackingListItem item = new PackingListItem(pack);
                            this.packComboBox.Items.Add(item);
                        }
                    }
                }
            }

            // Opening any editor also makes the sender the target view of the add and remove
            // buttons.
            DevExpress.XtraGrid.Views.Grid.GridView newExpandedView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            this.expandedView = newExpandedView;
            this.OnExpandedViewChanged(newExpandedView);
            
        }

        /// <summary>
        /// Wraps a packing for the base packing combo: the combo shows ToString, the name, while
        /// the parse handler reads the id from Pack.
        /// </summary>
        internal class PackingListItem
        {
            private Packing pack;

            public PackingListItem(Packing pack)
            {
                this.pack = pack;
            }

            public Packing Pack
            {
                get { return this.pack; }
            }

            public override string ToString()
            {
                if (this.pack.Name == null)
                {
                    return string.Empty;
                }

                return this.pack.Name;
            }

        }


        /// <summary>
        /// Cell drawing only overrides display text. Policy cells show a fixed placeholder rather
        /// than the object, and both replacement columns, which are unbound, show the first new id
        /// mapped to the row's own id.
        /// </summary>
        private void productsView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                bool valid = true;

                DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                if (e.Column.FieldName == "QuantityPolicy" && e.CellValue != null)
                {
                    e.DisplayText = TR.Translate("BLIxjA-1860", "<Quantity Entry Policy>");
                }
                
                if (e.Column.Name == this.replIdColumn.Name)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                    Product prod = gv.GetRow(e.RowHandle) as Product;
                    // A product with no mapping keeps the column's default text.
                    IdReplacementCollection ir = this.idReplacement.FindByOldId(prod.Id);
                    if (ir.Count > 0)
                    {
                        e.DisplayText = ir[0].NewId;
                    }
                }
                else if (e.Column.Name == this.packReplIdColumn.Name)
                {
                    DevExpress.XtraGrid.Views.Grid.GridView gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                    Packing pack = gv.GetRow(e.RowHandle) as Packing;
                    if (pack != null)
                    {
                        IdReplacementCollection ir = this.idReplacement.FindByOldId(pack.Id);
                        if (ir.Count > 0)
                        {
                            e.DisplayText = ir[0].NewId;
                        }
                    }
                }

                if (!valid)
                {
                    e.Graphics.FillRectangle(Brushes.IndianRed, e.Bounds);
                }
            }
            catch { }
        }

        /// <summary>
        /// The ellipsis button opens the policy dialog on a copy of the focused product's policy,
        /// so cancelling the dialog leaves the product unchanged. The delete button clears the
        /// policy.
        /// </summary>
        private void quantityPolicyButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
            {
                DevExpress.XtraGrid.Views.Grid.GridView gv = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                Product prod = gv.GetRow(gv.FocusedRowHandle) as Product;
                if (prod != null)
                {
                    QuantityPolicy initPolicy = new QuantityPolicy();
                    if (prod.QuantityPolicy != null)
                    {
                        initPolicy.Multiline = prod.QuantityPolicy.Multiline;
                        // Null packing ids are copied as empty strings before the dialog sees
                        // them.
                        foreach (string packId in prod.QuantityPolicy.PackingIds)
                        {
                            string id = packId;
                            if (id == null) id = string.Empty;
                            initPolicy.PackingIds.Add(id);
                        }
                    }
                    QuantityPolicyForm form = new QuantityPolicyForm(initPolicy, prod.Packings);
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        prod.QuantityPolicy = form.Policy;
                        this.SetChanged();
                        this.AddFocusedProductToChanged();
                        // The policy is set on the product object directly, so the row is
                        // refreshed here and the product marked changed by hand, as no cell value
                        // change fires.
                        gv.UpdateCurrentRow();
                    }
                }
            }
            else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
            {
                DevExpress.XtraGrid.Views.Grid.GridView gv = this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                Product prod = gv.GetRow(gv.FocusedRowHandle) as Product;
                if (prod != null)
                {
                    prod.QuantityPolicy = null;
                    this.SetChanged();
                    this.AddFocusedProductToChanged();
                    gv.UpdateCurrentRow();
                }
            }

        }

        /// <summary>
        /// Captions for the two relations; these also become the detail view captions used in the
        /// add and remove button texts.
        /// </summary>
        private void productsView_MasterRowGetRelationDisplayCaption(object sender, MasterRowGetRelationNameEventArgs e)
        {
            if (e.RelationIndex == 0)
            {
                e.RelationName = TR.Translate("BLIKeQ-1557", "Packaging");
            }
            else if (e.RelationIndex == 1)
            {
                e.RelationName = TR.Translate("BLIKeQ-1559", "Fields");
            }
        }

        /// <summary>
        /// The child list is taken from the product in the row being expanded in the sender view.
        /// Relation 0 is the packings and relation 1 is the fields. This matches the level tree and
        /// the relation count of 2.
        /// </summary>
        private void productsView_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            if (gridView == null)
                return;

            Product prod = gridView.GetRow(e.RowHandle) as Product;

            if (prod == null)
                return;

            if (e.RelationIndex == 0)
            {
                e.ChildList = prod.Packings;
            }
            else if (e.RelationIndex == 1)
            {
                e.ChildList = prod.Fields;
            }
        }

        /// <summary>
        /// Relation index 0 uses the packing view template and index 1 the fields template,
        /// matching the child lists above.
        /// </summary>
        private void productsView_MasterRowGetLevelDefaultView(object sender, MasterRowGetLevelDefaultViewEventArgs e)
        {
            if (e.RelationIndex == 0)
            {
                e.DefaultView = packingView;                
            }
            else if (e.RelationIndex == 1)
            {
                e.DefaultView = this.fieldsGridView;
            }
        }

        /// <summary>
        /// Shows the same placeholder as the cell drawing while the read-only policy editor is
        /// open.
        /// </summary>
        private void quantityPolicyButtonEdit_FormatEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            if (e.Value is QuantityPolicy)
            {
                QuantityPolicy policy = e.Value as QuantityPolicy;
                e.Value = TR.Translate("BLIxjA-1860", "<Quantity Entry Policy>");
                e.Handled = true;
            }

        }

        private void productsView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {

        }

        public bool Changed
        {
            get { return this.changed; }
        }

        /// <summary>
        /// Only the first change alters the title and the save button, so repeated calls add the "
        /// *" suffix once.
        /// </summary>
        private void SetChanged()
        {
            if (!changed)
            {
                changed = true;
                this.Text = this.Text + " *";
                this.saveButtonItem.Enabled = true;
            }
        }

        private void productsView_RowUpdated(object sender, RowObjectEventArgs e)
        {

        }

        /// <summary>
        /// An edit in productsView's Id column records the id the row had before, captured in
        /// CellValueChanging; the check on View keeps packing Id edits out of this list. Every cell
        /// change marks the focused product changed.
        /// </summary>
        private void productsView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.View == this.productsView && e.Column.FieldName == "Id" && oldProductId != null && oldProductId != string.Empty)
            {
                if (!this.changedProdIds.Contains(oldProductId))
                {
                    this.changedProdIds.Add(oldProductId);
                }
                
                oldProductId = "";
            }

            this.AddFocusedProductToChanged();

            this.SetChanged();
        }

        /// <summary>
        /// The product comes from productsView's focused row, which is also the parent row of any
        /// detail view being edited.
        /// </summary>
        private void AddFocusedProductToChanged()
        {
            if (this.productsView.FocusedRowHandle >= 0)
            {
                Product prod = this.productsView.GetRow(this.productsView.FocusedRowHandle) as Product;
                if (prod != null
                    && !this.changedProducts.Contains(prod))
                {
                    this.changedProducts.Add(prod);
                }
            }
        }

        /// <summary>
        /// Clears all tracking state. TrimEnd removes every trailing '*' and space from the title,
        /// which undoes the suffix SetChanged appends.
        /// </summary>
        private void SetUnchanged()
        {
            this.changed = false;
            this.removedProducts.Clear();
            this.changedProdIds.Clear();
            this.changedProducts.Clear();
            this.Text = this.Text.TrimEnd(new char[] { '*', ' ' });
            this.saveButtonItem.Enabled = false;
        }

        /// <summary>
        /// Sets the focused view's row handle to -1, leaving no row focused; callers do this before
        /// they change or save the data.
        /// </summary>
        private void ResetFocus()
        {
            GridView gv = this.gridControl.FocusedView as GridView;
            if (gv != null)
            {
                gv.FocusedRowHandle = -1;
            }
        }

        /// <summary>
        /// Writes the products and replacements through the connector, or into a new
        /// UserAddedProducts object saved to the XML file. Tracking is cleared only on success; on
        /// failure changed stays true, which OnClosing reads as a failed save.
        /// </summary>
        private void Save()
        {
            this.ResetFocus();

            if (this.changed)
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;

                    if (this.connector != null)
                    {
                        this.connector.SetUserAddedProducts(this.products);
                        this.connector.SetReplacementsForUserAddedProduct(this.idReplacement);
                    }
                    else
                    {
                        UserAddedProducts uap = new UserAddedProducts();
                        foreach (Product prod in this.products)
                        {
                            uap.Products.Add(prod);
                        }
                        foreach (IdReplacement item in this.idReplacement)
                        {
                            uap.IdReplacements.Add(item);
                        }
                        string dataStorageLocation = Settings.CurrentSettings.CurrentDataStorage;
                        string sessionFilename = System.IO.Path.Combine(dataStorageLocation, "Alnotor.Warehouse.UserAddedProducts.xml");
                        DataUtil.SaveObjectToFile(uap, sessionFilename);

                    }

                    this.SetUnchanged();
                }
                catch(Exception ex)
                {
                    Alnotor.Log.Write(ex);
                    this.Cursor = Cursors.Default;
                    // The message shows the stack trace as well as the exception message.
                    MessageBox.Show(string.Format(TR.Translate("BLIxlg-1861", "The nomeclature could not be saved. Error: {0}."), 
                        ex.Message + "\r\n" + ex.StackTrace), this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reloads from storage; with unsaved edits it asks first, with No as the default button,
        /// and reloading drops them.
        /// </summary>
        public void RefreshProducts()
        {
            this.ResetFocus();

            if (this.changed)
            {
                DialogResult res = MessageBox.Show(this, TR.Translate("BLIY6g-1847", "The changes will be lost. Update?"), this.Text, 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

                if (res == DialogResult.No) 
                    return;
            }

            this.LoadProducts();

        }

        private void saveButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.Save();
        }

        private void refreshButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.RefreshProducts();
        }

        /// <summary>
        /// The view the grid itself reports as focused; the remove button follows it, while the add
        /// button follows the view passed to UpdateButtons.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView ActiveView
        {
            get { return this.gridControl.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView; }
        }

        /// <summary>
        /// After a row expands, its detail view becomes the add target and takes the relation
        /// caption, so the buttons read "Add Packaging" or "Add Fields".
        /// </summary>
        private void productsView_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView curView = sender as DevExpress.XtraGrid.Views.Grid.GridView;

            this.expandedView = curView.GetDetailView(e.RowHandle, e.RelationIndex) as DevExpress.XtraGrid.Views.Grid.GridView;
            string capt = curView.GetRelationDisplayName(e.RowHandle, e.RelationIndex);
            this.expandedView.ViewCaption = capt;
            this.OnExpandedViewChanged(this.expandedView);
        }

        /// <summary>
        /// Collapsing a row makes the view that owns that row the target again.
        /// </summary>
        private void productsView_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView curView = sender as DevExpress.XtraGrid.Views.Grid.GridView;          
            this.expandedView = null;
            this.OnExpandedViewChanged(curView);
        }

        /// <summary>
        /// Focus moving inside the current target changes nothing; focus moving in another view
        /// makes that view the target.
        /// </summary>
        private void productsView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (sender != this.expandedView)
            {
                this.expandedView = null;
                DevExpress.XtraGrid.Views.Grid.GridView gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                this.OnExpandedViewChanged(gv);                
            }
        }

        /// <summary>
        /// The single point where the target view changes: buttons are rebuilt, the view is stored,
        /// and the search panel is pointed at it. A null view disables adding.
        /// </summary>
        private void OnExpandedViewChanged(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            this.UpdateButtons(gridView);

            expandedView = gridView;

            this.searchPanel1.SetGridView(gridView);
        }

        /// <summary>
        /// The add button targets the given view, and its drop-down lists that view and each parent
        /// above it. For a fields view under a product the entries are "Fields" then "Product", so
        /// the user can add at any level of the open path.
        /// </summary>
        private void UpdateButtons(DevExpress.XtraGrid.Views.Grid.GridView gridView)
        {
            if (gridView == null)
            {
                this.addButtonItem.Enabled = false;
            }
            else
            {
                this.addButtonItem.Enabled = true;
                this.addButtonItem.Hint = this.addButtonItem.Caption = string.Format(TR.Translate("BLIVzw-1756", "Add {0}"), gridView.ViewCaption);
                this.addButtonItem.Tag = gridView;
                
                try
                {                    
                    // Old menu links are dropped before rebuilding; any exception here is
                    // swallowed and leaves the main add button set up.
                    this.addPopupMenu.ClearLinks();
                    for(DevExpress.XtraGrid.Views.Grid.GridView gv = gridView; 
                        gv != null; gv = gv.ParentView as DevExpress.XtraGrid.Views.Grid.GridView)
                    {
                        BarButtonItem item = new BarButtonItem(this.barManager1, gv.ViewCaption);
                        item.Tag = gv;
                        item.ItemClick += new ItemClickEventHandler(this.item_ItemClick);
                        this.addPopupMenu.AddItem(item);
                    }
                }
                catch {}
            }

            if (this.ActiveView == null)
            {
                this.removeButtonItem.Enabled = false;
            }
            else
            {
                this.removeButtonItem.Hint = this.removeButtonItem.Caption = string.Format(TR.Translate("BLIWAA-1758", "Delete {0}"),
                    this.ActiveView.ViewCaption);
                // Remove is enabled only when the focused view has rows.
                this.removeButtonItem.Enabled = this.ActiveView.RowCount != 0;
            }
        }

        /// <summary>
        /// Choosing a drop-down entry only retargets the add button; the add happens when the
        /// button itself is clicked.
        /// </summary>
        private void item_ItemClick(object sender, ItemClickEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = e.Item.Tag as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gv != null)
            {
                this.addButtonItem.Hint = this.addButtonItem.Caption = string.Format(TR.Translate("BLIVzw-1756", "Add {0}"), gv.ViewCaption); ;
                this.addButtonItem.Tag = gv;
            }
        }

        /// <summary>
        /// Captures the product's id before an Id edit is applied, so CellValueChanged can record
        /// it; a row that is not a Product leaves it empty.
        /// </summary>
        private void productsView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == "Id")
            {
                oldProductId = "";
                try
                {
                    oldProductId = (this.productsView.GetRow(e.RowHandle) as Product).Id;
                }
                catch { }
            }
        }

        /// <summary>
        /// Focusing another view, including a detail view, makes it the target of the add and
        /// remove buttons.
        /// </summary>
        private void gridControl_FocusedViewChanged(object sender, ViewFocusEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView newExpandedView = e.View as DevExpress.XtraGrid.Views.Grid.GridView;
            this.expandedView = newExpandedView;
            this.OnExpandedViewChanged(newExpandedView);
        }

        private void productsView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            e.RelationCount = 2;
        }

        /// <summary>
        /// The replacement column is unbound, so the editor's value comes from the mapping for the
        /// focused row's id: products and packings are both looked up by their own id, and the
        /// first match wins.
        /// </summary>
        private void replIdTextEdit_FormatEditValue(object sender, ConvertEditValueEventArgs e)
        {
            GridTextEdit edit = sender as GridTextEdit;
            if (edit == null)
                return;

            GridTextEditRepositoryItem rItem = edit.Owner;
            if (rItem == null)
                return;

            object focusedRow = rItem.GetFocusedRow();
            if (focusedRow is Product)
            {
                Product prod = focusedRow as Product;
                IdReplacementCollection ir = this.idReplacement.FindByOldId(prod.Id);
                if (ir.Count > 0)
                {
                    e.Value = ir[0].NewId;
                    return;
                }
            }
            else if (focusedRow is Packing)
            {
                Packing pack = focusedRow as Packing;
                IdReplacementCollection ir = this.idReplacement.FindByOldId(pack.Id);
                if (ir.Count > 0)
                {
                    e.Value = ir[0].NewId;
                }
            }
        }

        /// <summary>
        /// Typed text is stored in the replacement collection, not in the row; the row type decides
        /// whether the new entry is marked as a packing. An empty value removes an existing
        /// mapping; with no mapping yet, a new one is made from the text.
        /// </summary>
        private void replIdTextEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            GridTextEdit edit = sender as GridTextEdit;
            if (edit == null)
                return;

            GridTextEditRepositoryItem rItem = edit.Owner;
            if (rItem == null)
                return;

            // A null value leaves the mappings untouched.
            if (e.Value == null)
                return;
            object focusedRow = rItem.GetFocusedRow();
            string value = e.Value.ToString();
            if (focusedRow is Product)
            {
                Product prod = focusedRow as Product;
                IdReplacementCollection items = this.idReplacement.FindByOldId(prod.Id);
                if (items.Count > 0)
                {
                    if (value == null || value.Length == 0)
                    {
                        this.idReplacement.Remove(items[0]);
                    }
                    else
                    {
                        items[0].NewId = value;
                    }
                }
                else
                {
                    IdReplacement item = new IdReplacement();
                    item.NewId = e.Value.ToString();
                    item.OldId = prod.Id;
                    item.IsPacking = false;
                    this.idReplacement.Add(item);
                }
            }
            else if (focusedRow is Packing)
            {
                Packing pack = focusedRow as Packing;
                IdReplacementCollection items = this.idReplacement.FindByOldId(pack.Id);
                if (items.Count > 0)
                {
                    if (value == null || value.Length == 0)
                    {
                        this.idReplacement.Remove(items[0]);
                    }
                    else
                    {
                        items[0].NewId = value;
                    }
                }
                else
                {
                    IdReplacement item = new IdReplacement();
                    item.NewId = e.Value.ToString();
                    item.OldId = pack.Id;
                    item.IsPacking = true;
                    this.idReplacement.Add(item);
                }
            }
        }

        /// <summary>
        /// Converts typed text to the type the product schema gives for the row's field, so values
        /// are stored typed; fields not in the schema keep the text, and any exception keeps it as
        /// well.
        /// </summary>
        private void fieldViewTextEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            try
            {
                if (!(e.Value is string))
                    return;

                GridTextEdit edit = sender as GridTextEdit;
                FieldValue fld = edit.Owner.GetFocusedRow() as FieldValue;
                DevExpress.XtraGrid.Views.Grid.GridView gridView = edit.Owner.OwnerGridView;

                if (gridView != null && fld != null)
                {
                    FieldInfo fldInfo = this.envr.ProductSchema.Fields.FindByFieldName(fld.FieldName);
                    if (fldInfo != null)
                    {
                        e.Value = this.ParseField(e.Value as string, fldInfo);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Boolean, Int32, Double and DateTime are parsed; other types, empty text and text that
        /// fails to parse are returned unchanged. Doubles use the invariant culture, so "2.5" gives
        /// 2.5 in any locale, while dates use the current culture. "abc" for an Int32 field stays
        /// the string "abc".
        /// </summary>
        private object ParseField(string strValue, FieldInfo fldInfo)
        {
            if (
                strValue == null ||
                strValue.Length == 0)
            {
                return strValue;
            }

            try
            {
                if (fldInfo.FieldType == "Boolean")
                {
                    return bool.Parse(strValue);
                }
                else if (fldInfo.FieldType == "Int32")
                {
                    return int.Parse(strValue);
                }
                else if (fldInfo.FieldType == "Double")
                {
                    return double.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (fldInfo.FieldType == "DateTime")
                {
                    return DateTime.Parse(strValue, System.Globalization.CultureInfo.CurrentCulture);
                }
            }
            catch { }

            return strValue;
        }

        /// <summary>
        /// Each time an editor opens in a fields view, the environment is fetched again from the
        /// host and the name combo is refilled with the current schema's field names, so the list
        /// follows schema changes.
        /// </summary>
        private void fieldsGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            this.envr = this.envHost.LinkEnvironmentWhereChanged();

            this.fieldNameComboBox.Items.Clear();
            foreach (FieldInfo fldInfo in this.envr.ProductSchema.Fields)
            {
                this.fieldNameComboBox.Items.Add(fldInfo.FieldName);
            }
        }
    }
}
