using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using MultiLang;


namespace Alnotor.Warehouse.Design
{
	using Label = System.Windows.Forms.Label;

	/// <summary>
	/// Summary description for TerminalForm.
	/// </summary>
	internal class TerminalForm : Form
	{
		private SimpleButton closeButton;
		private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
		private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
		private GridControl psGridControl;
		private GridColumn psIdColumn;
		private GridColumn exeNameColumn;
		private GridColumn cmdArgsColumn;

		private MemoEdit infoEdit;
		private SimpleButton killPsButton;
		private GridView psGridView;
		private SimpleButton refreshButton;
		private Panel panel1;
		private Splitter splitter1;
		private Panel panel2;
		private DevExpress.XtraTab.XtraTabPage settingsTabPage;
		private ToolTip toolTip;
		private Label label1;
		private Label label2;
		private Panel panel;
		private System.Windows.Forms.ComboBox presetsBox;
		private Label label21;
		private Label label22;
		private SimpleButton saveSettingsButton;
		private Label clientPathLabel;
		private GroupBox groupBox7;
		private RadioButton radioButton2;
		private RadioButton defaultPathButton;
		private System.Windows.Forms.ComboBox whdocsBox;
		private System.Windows.Forms.ComboBox webServiceUrlTextBox;
		private Button checkConnectionButton;
		private Panel panel3;
		private GroupBox groupBox6;
		private CheckBox nomenuBox;
		private CheckBox kioskBox;
		private CheckBox processLogBox;
		private Label label14;
		private System.Windows.Forms.ComboBox versionBox;
		private CheckBox blockBox;
		private CheckBox autorunBox;
		private GroupBox groupBox5;
		private CheckBox soundsBox;
		private GroupBox groupBox2;
		private NumericUpDown vibrateDeviceBox;
		private Label label16;
		private CheckBox vibrateBox;
		private GroupBox butGroup;
		private System.Windows.Forms.ComboBox blockWindowBox;
		private Label label7;
		private System.Windows.Forms.ComboBox escComboBox;
		private Label label15;
		private GroupBox groupBox4;
		private NumericUpDown delayConnectionBox;
		private GroupBox groupBox1;
		private NumericUpDown syncOnlineBox;
		private Label label11;
		private Label label12;
		private CheckBox checkBox1;
		private Label label9;
		private TextBox checkConnectionBox;
		private Label label10;
		private CheckBox syncTimeBox;
		private Label label17;
		private Label label18;
		private GroupBox groupBox3;
		private TextBox networkNameBox;
		private Label label19;
		private TextBox domainTextBox;
		private Label label3;
		private TextBox userTextBox;
		private Label label4;
		private TextBox pswdTextBox;
		private TextBox proxyTextBox;
		private Label label5;
		private Label label6;
		private Label label8;
		private CheckBox folderBasedCheck;
		private System.Windows.Forms.ComboBox changeUserBox;
		private Label label20;
		private System.Windows.Forms.ComboBox enterComboBox;
		private Label label13;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;
		private Alnotor.Warehouse.Terminal terminal;
		private String settingFilePath;
		private String deviceConfigPath;
		private String folderBasedExchangeVal = "";
		private String storageMemoryAllocationVal = "";
		private String screenMode = "";
		private bool wakeuphandling = true;
		private String connectionType = "";

		/// <summary>
		/// Инициализация диалога администрирования удаленного устройства.
		/// Терминал не обязательно должен быть включен - будет сделана попытка подключения.
		/// </summary>
		/// <param name="terminal">Интерфейс к удаленному устройству. Не может быть null.</param>
		public TerminalForm(Alnotor.Warehouse.Terminal terminal)
		{
			if(terminal == null)
				throw new ArgumentNullException("terminal");

			this.terminal = terminal;

			InitializeComponent();

			System.IO.Stream stream = typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
			this.Icon = new System.Drawing.Icon(stream);

			FillButtonBox(escComboBox);
			FillButtonBox(blockWindowBox);
			FillButtonBox(enterComboBox);
			FillButtonBox(changeUserBox);
			LoadSettings();
		}


		// -------------------------- Misc --------------------------

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			if(this.terminal != null) {
				this.terminal.Dispose();
				this.terminal = null;
			}
			base.Dispose(disposing);
		}

		protected override void OnClosed(EventArgs e)
		{
			if(this.terminal != null) {
				this.terminal.Dispose();
				this.terminal = null;
			}
			base.OnClosed(e);
		}
		#region "Компонент Windows"
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalForm));
			this.closeButton = new DevExpress.XtraEditors.SimpleButton();
			this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
			this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label22 = new System.Windows.Forms.Label();
			this.psGridControl = new DevExpress.XtraGrid.GridControl();
			this.psGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.psIdColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.exeNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.cmdArgsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.refreshButton = new DevExpress.XtraEditors.SimpleButton();
			this.killPsButton = new DevExpress.XtraEditors.SimpleButton();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label21 = new System.Windows.Forms.Label();
			this.infoEdit = new DevExpress.XtraEditors.MemoEdit();
			this.settingsTabPage = new DevExpress.XtraTab.XtraTabPage();
			this.clientPathLabel = new System.Windows.Forms.Label();
			this.saveSettingsButton = new DevExpress.XtraEditors.SimpleButton();
			this.panel = new System.Windows.Forms.Panel();
			this.folderBasedCheck = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.nomenuBox = new System.Windows.Forms.CheckBox();
			this.kioskBox = new System.Windows.Forms.CheckBox();
			this.processLogBox = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.versionBox = new System.Windows.Forms.ComboBox();
			this.blockBox = new System.Windows.Forms.CheckBox();
			this.autorunBox = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.soundsBox = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.vibrateDeviceBox = new System.Windows.Forms.NumericUpDown();
			this.label16 = new System.Windows.Forms.Label();
			this.vibrateBox = new System.Windows.Forms.CheckBox();
			this.butGroup = new System.Windows.Forms.GroupBox();
			this.changeUserBox = new System.Windows.Forms.ComboBox();
			this.label20 = new System.Windows.Forms.Label();
			this.enterComboBox = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.blockWindowBox = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.escComboBox = new System.Windows.Forms.ComboBox();
			this.label15 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.delayConnectionBox = new System.Windows.Forms.NumericUpDown();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.syncOnlineBox = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.checkConnectionBox = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.syncTimeBox = new System.Windows.Forms.CheckBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.networkNameBox = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.domainTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.userTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.pswdTextBox = new System.Windows.Forms.TextBox();
			this.proxyTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.defaultPathButton = new System.Windows.Forms.RadioButton();
			this.whdocsBox = new System.Windows.Forms.ComboBox();
			this.webServiceUrlTextBox = new System.Windows.Forms.ComboBox();
			this.checkConnectionButton = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.presetsBox = new System.Windows.Forms.ComboBox();
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
			this.xtraTabControl1.SuspendLayout();
			this.xtraTabPage1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.psGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.psGridView)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.infoEdit.Properties)).BeginInit();
			this.settingsTabPage.SuspendLayout();
			this.panel.SuspendLayout();
			this.panel3.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.vibrateDeviceBox)).BeginInit();
			this.butGroup.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.delayConnectionBox)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.syncOnlineBox)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.SuspendLayout();
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(412, 456);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = MultiLang.TR.Translate("BLIKZg-1372", "Close");
			// 
			// xtraTabControl1
			// 
			this.xtraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.xtraTabControl1.Controls.Add(this.xtraTabPage1);
			this.xtraTabControl1.Controls.Add(this.settingsTabPage);
			this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
			this.xtraTabControl1.Name = "xtraTabControl1";
			this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
			this.xtraTabControl1.Size = new System.Drawing.Size(504, 452);
			this.xtraTabControl1.TabIndex = 1;
			this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage1,
            this.settingsTabPage});
			this.xtraTabControl1.Text = "xtraTabControl1";
			this.xtraTabControl1.BackColor = System.Drawing.SystemColors.Window;
			// 
			// xtraTabPage1
			// 
			this.xtraTabPage1.Controls.Add(this.panel2);
			this.xtraTabPage1.Controls.Add(this.splitter1);
			this.xtraTabPage1.Controls.Add(this.panel1);
			this.xtraTabPage1.Name = "xtraTabPage1";
			this.xtraTabPage1.Size = new System.Drawing.Size(496, 424);
			this.xtraTabPage1.Text = MultiLang.TR.Translate("BLIKXw-147", "General");
			this.xtraTabPage1.BackColor = System.Drawing.SystemColors.Window;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label22);
			this.panel2.Controls.Add(this.psGridControl);
			this.panel2.Controls.Add(this.refreshButton);
			this.panel2.Controls.Add(this.killPsButton);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 107);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(496, 317);
			this.panel2.TabIndex = 8;
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(4, 4);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(100, 16);
			this.label22.TabIndex = 6;
			this.label22.Text = MultiLang.TR.Translate("BLIKfQ-1630", "Processes:");
			// 
			// psGridControl
			// 
			this.psGridControl.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
			this.psGridControl.EmbeddedNavigator.Name = "";
			this.psGridControl.Location = new System.Drawing.Point(4, 20);
			this.psGridControl.MainView = this.psGridView;
			this.psGridControl.Name = "psGridControl";
			this.psGridControl.Size = new System.Drawing.Size(490, 266);
			this.psGridControl.TabIndex = 0;
			this.psGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.psGridView});
			// 
			// psGridView
			// 
			this.psGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.psIdColumn,
            this.exeNameColumn,
            this.cmdArgsColumn});
			this.psGridView.GridControl = this.psGridControl;
			this.psGridView.Name = "psGridView";
			this.psGridView.OptionsView.ShowGroupPanel = false;
			// 
			// psIdColumn
			// 
			this.psIdColumn.Caption = "ID";
			this.psIdColumn.FieldName = "ProcessId";
			this.psIdColumn.Name = "psIdColumn";
			this.psIdColumn.OptionsColumn.ReadOnly = true;
			this.psIdColumn.OptionsFilter.AllowAutoFilter = false;
			this.psIdColumn.OptionsFilter.AllowFilter = false;
			this.psIdColumn.Visible = true;
			this.psIdColumn.VisibleIndex = 0;
			this.psIdColumn.Width = 71;
			// 
			// exeNameColumn
			// 
			this.exeNameColumn.Caption = MultiLang.TR.Translate("BLIKXw-672", "Name");
			this.exeNameColumn.FieldName = "ExeFile";
			this.exeNameColumn.Name = "exeNameColumn";
			this.exeNameColumn.OptionsColumn.ReadOnly = true;
			this.exeNameColumn.OptionsFilter.AllowAutoFilter = false;
			this.exeNameColumn.OptionsFilter.AllowFilter = false;
			this.exeNameColumn.Visible = true;
			this.exeNameColumn.VisibleIndex = 1;
			this.exeNameColumn.Width = 167;
			// 
			// cmdArgsColumn
			// 
			this.cmdArgsColumn.Caption = MultiLang.TR.Translate("BLIKfQ-1634", "Arguments");
			this.cmdArgsColumn.FieldName = "CmdLine";
			this.cmdArgsColumn.Name = "cmdArgsColumn";
			this.cmdArgsColumn.OptionsColumn.ReadOnly = true;
			this.cmdArgsColumn.OptionsFilter.AllowAutoFilter = false;
			this.cmdArgsColumn.OptionsFilter.AllowFilter = false;
			this.cmdArgsColumn.Visible = true;
			this.cmdArgsColumn.VisibleIndex = 2;
			this.cmdArgsColumn.Width = 172;
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.refreshButton.Location = new System.Drawing.Point(418, 290);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(75, 23);
			this.refreshButton.TabIndex = 5;
			this.refreshButton.Text = MultiLang.TR.Translate("BLIKaA-1384", "Update");
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// killPsButton
			// 
			this.killPsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.killPsButton.Location = new System.Drawing.Point(4, 289);
			this.killPsButton.Name = "killPsButton";
			this.killPsButton.Size = new System.Drawing.Size(75, 23);
			this.killPsButton.TabIndex = 4;
			this.killPsButton.Text = MultiLang.TR.Translate("BLIKfQ-1635", "Complete");
			this.killPsButton.Click += new System.EventHandler(this.killPsButton_Click);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 104);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(496, 3);
			this.splitter1.TabIndex = 7;
			this.splitter1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label21);
			this.panel1.Controls.Add(this.infoEdit);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(496, 104);
			this.panel1.TabIndex = 6;
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(4, 4);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(100, 16);
			this.label21.TabIndex = 4;
			this.label21.Text = MultiLang.TR.Translate("BLIKfQ-1636", "Information:");
			// 
			// infoEdit
			// 
			this.infoEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.infoEdit.EditValue = "";
			this.infoEdit.Location = new System.Drawing.Point(4, 20);
			this.infoEdit.Name = "infoEdit";
			this.infoEdit.Properties.ReadOnly = true;
			this.infoEdit.Size = new System.Drawing.Size(490, 80);
			this.infoEdit.TabIndex = 3;
			// 
			// settingsTabPage
			// 
			this.settingsTabPage.Controls.Add(this.clientPathLabel);
			this.settingsTabPage.Controls.Add(this.saveSettingsButton);
			this.settingsTabPage.Controls.Add(this.panel);
			this.settingsTabPage.Name = "settingsTabPage";
			this.settingsTabPage.Size = new System.Drawing.Size(496, 424);
			this.settingsTabPage.Text = MultiLang.TR.Translate("BLIKew-1572", "Settings");
			this.settingsTabPage.BackColor = System.Drawing.SystemColors.Window;
			// 
			// clientPathLabel
			// 
			this.clientPathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.clientPathLabel.Location = new System.Drawing.Point(100, 398);
			this.clientPathLabel.Name = "clientPathLabel";
			this.clientPathLabel.Size = new System.Drawing.Size(382, 16);
			this.clientPathLabel.TabIndex = 16;
			// 
			// saveSettingsButton
			// 
			this.saveSettingsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.saveSettingsButton.Location = new System.Drawing.Point(0, 392);
			this.saveSettingsButton.Name = "saveSettingsButton";
			this.saveSettingsButton.Size = new System.Drawing.Size(75, 29);
			this.saveSettingsButton.TabIndex = 15;
			this.saveSettingsButton.Text = MultiLang.TR.Translate("BLIKaw-1399", "Save");
			this.saveSettingsButton.Click += new System.EventHandler(this.saveSettingsButton_Click);
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel.AutoScroll = true;
			this.panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel.Controls.Add(this.folderBasedCheck);
			this.panel.Controls.Add(this.label6);
			this.panel.Controls.Add(this.panel3);
			this.panel.Controls.Add(this.groupBox7);
			this.panel.Controls.Add(this.webServiceUrlTextBox);
			this.panel.Controls.Add(this.checkConnectionButton);
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(496, 386);
			this.panel.TabIndex = 14;
			// 
			// folderBasedCheck
			// 
			this.folderBasedCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.folderBasedCheck.BackColor = System.Drawing.SystemColors.Window;
			this.folderBasedCheck.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.folderBasedCheck.Location = new System.Drawing.Point(4, 109);
			this.folderBasedCheck.Name = "folderBasedCheck";
			this.folderBasedCheck.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.folderBasedCheck.Size = new System.Drawing.Size(384, 16);
			this.folderBasedCheck.TabIndex = 57;
			this.folderBasedCheck.Text = MultiLang.TR.Translate("BLIKfQ-1637", "Work without a server, file sharing");
			this.folderBasedCheck.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.folderBasedCheck, MultiLang.TR.Translate("BLI0dA-1904", "Enables intelligent exchange mode when data loading starts automatically.") + 
				MultiLang.TR.Translate("BLI0cw-1903", "eski when suitable documents appear on the server.") );
			this.folderBasedCheck.UseVisualStyleBackColor = false;
			this.folderBasedCheck.CheckedChanged += new System.EventHandler(this.folderBasedCheck_CheckedChanged);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(0, 130);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(171, 16);
			this.label6.TabIndex = 47;
			this.label6.Text = MultiLang.TR.Translate("BLIKfQ-1639", "Address of the terminal server:");
			// 
			// panel3
			// 
			this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel3.AutoScroll = true;
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.groupBox6);
			this.panel3.Controls.Add(this.groupBox5);
			this.panel3.Controls.Add(this.butGroup);
			this.panel3.Controls.Add(this.groupBox4);
			this.panel3.Controls.Add(this.groupBox3);
			this.panel3.Location = new System.Drawing.Point(3, 180);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(488, 201);
			this.panel3.TabIndex = 56;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.nomenuBox);
			this.groupBox6.Controls.Add(this.kioskBox);
			this.groupBox6.Controls.Add(this.processLogBox);
			this.groupBox6.Controls.Add(this.label14);
			this.groupBox6.Controls.Add(this.versionBox);
			this.groupBox6.Controls.Add(this.blockBox);
			this.groupBox6.Controls.Add(this.autorunBox);
			this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox6.Location = new System.Drawing.Point(0, 562);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(469, 192);
			this.groupBox6.TabIndex = 4;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = MultiLang.TR.Translate("BLIKfQ-1640", "Additionally");
			// 
			// nomenuBox
			// 
			this.nomenuBox.BackColor = System.Drawing.SystemColors.Window;
			this.nomenuBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.nomenuBox.Location = new System.Drawing.Point(8, 78);
			this.nomenuBox.Name = "nomenuBox";
			this.nomenuBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.nomenuBox.Size = new System.Drawing.Size(244, 24);
			this.nomenuBox.TabIndex = 6;
			this.nomenuBox.Text = MultiLang.TR.Translate("BLIKfQ-1641", "Without a menu");
			this.nomenuBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.nomenuBox.UseVisualStyleBackColor = false;
			// 
			// kioskBox
			// 
			this.kioskBox.BackColor = System.Drawing.SystemColors.Window;
			this.kioskBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.kioskBox.Location = new System.Drawing.Point(8, 48);
			this.kioskBox.Name = "kioskBox";
			this.kioskBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.kioskBox.Size = new System.Drawing.Size(244, 24);
			this.kioskBox.TabIndex = 5;
			this.kioskBox.Text = MultiLang.TR.Translate("BLIKXw-1036", "Full-screen mode");
			this.kioskBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.kioskBox.UseVisualStyleBackColor = false;
			// 
			// processLogBox
			// 
			this.processLogBox.AccessibleDescription = "";
			this.processLogBox.BackColor = System.Drawing.SystemColors.Window;
			this.processLogBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.processLogBox.Location = new System.Drawing.Point(8, 164);
			this.processLogBox.Name = "processLogBox";
			this.processLogBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.processLogBox.Size = new System.Drawing.Size(244, 20);
			this.processLogBox.TabIndex = 4;
			this.processLogBox.Text = MultiLang.TR.Translate("BLIKfQ-1642", "Log of operations on the terminal");
			this.processLogBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.processLogBox, MultiLang.TR.Translate("BLI0zg-1915", "Allows you to enable logging of operations on the terminal. Sometimes it is necessary for otla") +
				MultiLang.TR.Translate("BLI0zg-1916", "dki operations and error detection by developers."));
			this.processLogBox.UseVisualStyleBackColor = false;
			// 
			// label14
			// 
			this.label14.BackColor = System.Drawing.SystemColors.Window;
			this.label14.Location = new System.Drawing.Point(5, 25);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(100, 16);
			this.label14.TabIndex = 3;
			this.label14.Text = MultiLang.TR.Translate("BLIKfQ-1644", "Windows Version:");
			// 
			// versionBox
			// 
			this.versionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.versionBox.Items.AddRange(new object[] {
            MultiLang.TR.Translate("BLIKfQ-1645", "Auto-detection"),
            "Mobile",
            "WinCE"});
			this.versionBox.Location = new System.Drawing.Point(128, 20);
			this.versionBox.Name = "versionBox";
			this.versionBox.Size = new System.Drawing.Size(124, 21);
			this.versionBox.TabIndex = 0;
			this.toolTip.SetToolTip(this.versionBox, MultiLang.TR.Translate("BLIKfQ-1648", "The choice of the operating system. Affects some features of the program interface.") ?? "");
			this.versionBox.SelectedIndexChanged += new System.EventHandler(this.versionBox_SelectedIndexChanged);
			// 
			// blockBox
			// 
			this.blockBox.BackColor = System.Drawing.SystemColors.Window;
			this.blockBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.blockBox.Location = new System.Drawing.Point(8, 108);
			this.blockBox.Name = "blockBox";
			this.blockBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.blockBox.Size = new System.Drawing.Size(244, 20);
			this.blockBox.TabIndex = 1;
			this.blockBox.Text = MultiLang.TR.Translate("BLIKfQ-1649", "Blocking the Windows interface");
			this.blockBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.blockBox, MultiLang.TR.Translate("BLI0vg-1914", "Allows you to lock the Windows interface to restrict self-exit") +
				MultiLang.TR.Translate("BLI0vQ-1913", "the user from the program."));
			this.blockBox.UseVisualStyleBackColor = false;
			// 
			// autorunBox
			// 
			this.autorunBox.AccessibleDescription = "";
			this.autorunBox.BackColor = System.Drawing.SystemColors.Window;
			this.autorunBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.autorunBox.Location = new System.Drawing.Point(7, 134);
			this.autorunBox.Name = "autorunBox";
			this.autorunBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.autorunBox.Size = new System.Drawing.Size(245, 24);
			this.autorunBox.TabIndex = 2;
			this.autorunBox.Text = MultiLang.TR.Translate("BLIKfQ-1651", "Autorun when the terminal is turned on");
			this.autorunBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.autorunBox, MultiLang.TR.Translate("BLIKfQ-1652", "Allows you to set the autorun of the application after restarting the terminal."));
			this.autorunBox.UseVisualStyleBackColor = false;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.soundsBox);
			this.groupBox5.Controls.Add(this.groupBox2);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox5.Location = new System.Drawing.Point(0, 442);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(469, 120);
			this.groupBox5.TabIndex = 40;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = MultiLang.TR.Translate("BLIKfQ-1653", "Notifications");
			// 
			// soundsBox
			// 
			this.soundsBox.BackColor = System.Drawing.SystemColors.Window;
			this.soundsBox.Checked = true;
			this.soundsBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.soundsBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.soundsBox.Location = new System.Drawing.Point(8, 20);
			this.soundsBox.Name = "soundsBox";
			this.soundsBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.soundsBox.Size = new System.Drawing.Size(244, 20);
			this.soundsBox.TabIndex = 2;
			this.soundsBox.Text = MultiLang.TR.Translate("BLIKfQ-1654", "Apply sound notifications");
			this.soundsBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.soundsBox, MultiLang.TR.Translate("BLIKfQ-1655", "Enables audio accompaniment of events on the client."));
			this.soundsBox.UseVisualStyleBackColor = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.vibrateDeviceBox);
			this.groupBox2.Controls.Add(this.label16);
			this.groupBox2.Controls.Add(this.vibrateBox);
			this.groupBox2.Location = new System.Drawing.Point(8, 48);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(453, 68);
			this.groupBox2.TabIndex = 39;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = MultiLang.TR.Translate("BLIKfQ-1656", "Vibration");
			// 
			// vibrateDeviceBox
			// 
			this.vibrateDeviceBox.Location = new System.Drawing.Point(196, 40);
			this.vibrateDeviceBox.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.vibrateDeviceBox.Name = "vibrateDeviceBox";
			this.vibrateDeviceBox.Size = new System.Drawing.Size(48, 20);
			this.vibrateDeviceBox.TabIndex = 38;
			this.toolTip.SetToolTip(this.vibrateDeviceBox, MultiLang.TR.Translate("BLI0sQ-1912", "The number of the vibration device on the terminal. The value depends on the terminal model. By") +
				MultiLang.TR.Translate("BLI0rw-1911", "changing the wrong number may cause the terminal to freeze."));
			this.vibrateDeviceBox.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// label16
			// 
			this.label16.BackColor = System.Drawing.SystemColors.Window;
			this.label16.Location = new System.Drawing.Point(4, 44);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(164, 16);
			this.label16.TabIndex = 37;
			this.label16.Text = MultiLang.TR.Translate("BLIKfQ-1658", "Vibration device number:");
			// 
			// vibrateBox
			// 
			this.vibrateBox.BackColor = System.Drawing.SystemColors.Window;
			this.vibrateBox.Checked = true;
			this.vibrateBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.vibrateBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.vibrateBox.Location = new System.Drawing.Point(4, 20);
			this.vibrateBox.Name = "vibrateBox";
			this.vibrateBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.vibrateBox.Size = new System.Drawing.Size(240, 16);
			this.vibrateBox.TabIndex = 36;
			this.vibrateBox.Text = MultiLang.TR.Translate("BLIKfQ-1659", "Apply vibration");
			this.vibrateBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.vibrateBox, MultiLang.TR.Translate("BLI0qA-1910", "Enables vibration on the terminal to accompany errors. Attention! Incorrect settings") +
				MultiLang.TR.Translate("BLI0pw-1909", "the use of vibration may cause the terminal to hang."));
			this.vibrateBox.UseVisualStyleBackColor = false;
			this.vibrateBox.CheckedChanged += new System.EventHandler(this.vibrateBox_CheckedChanged);
			// 
			// butGroup
			// 
			this.butGroup.Controls.Add(this.changeUserBox);
			this.butGroup.Controls.Add(this.label20);
			this.butGroup.Controls.Add(this.enterComboBox);
			this.butGroup.Controls.Add(this.label13);
			this.butGroup.Controls.Add(this.blockWindowBox);
			this.butGroup.Controls.Add(this.label7);
			this.butGroup.Controls.Add(this.escComboBox);
			this.butGroup.Controls.Add(this.label15);
			this.butGroup.Dock = System.Windows.Forms.DockStyle.Top;
			this.butGroup.Location = new System.Drawing.Point(0, 312);
			this.butGroup.Name = "butGroup";
			this.butGroup.Size = new System.Drawing.Size(469, 130);
			this.butGroup.TabIndex = 23;
			this.butGroup.TabStop = false;
			this.butGroup.Text = MultiLang.TR.Translate("BLIKfQ-1661", "Keys and barcodes");
			// 
			// changeUserBox
			// 
			this.changeUserBox.Location = new System.Drawing.Point(280, 97);
			this.changeUserBox.Name = "changeUserBox";
			this.changeUserBox.Size = new System.Drawing.Size(160, 21);
			this.changeUserBox.TabIndex = 29;
			this.toolTip.SetToolTip(this.changeUserBox, MultiLang.TR.Translate("BLIKfQ-1662", "Sets the user change key for cases when the menu is hidden."));
			// 
			// label20
			// 
			this.label20.BackColor = System.Drawing.SystemColors.Window;
			this.label20.Location = new System.Drawing.Point(9, 100);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(300, 16);
			this.label20.TabIndex = 28;
			this.label20.Text = MultiLang.TR.Translate("BLIKfQ-1663", "User Change key:");
			// 
			// enterComboBox
			// 
			this.enterComboBox.Location = new System.Drawing.Point(280, 70);
			this.enterComboBox.Name = "enterComboBox";
			this.enterComboBox.Size = new System.Drawing.Size(160, 21);
			this.enterComboBox.TabIndex = 27;
			this.toolTip.SetToolTip(this.enterComboBox, MultiLang.TR.Translate("BLIKfQ-1664", "Specifies the replacement of the Enter key for terminals where there is no such key on the keyboard."));
			// 
			// label13
			// 
			this.label13.BackColor = System.Drawing.SystemColors.Window;
			this.label13.Location = new System.Drawing.Point(9, 73);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(140, 16);
			this.label13.TabIndex = 26;
			this.label13.Text = MultiLang.TR.Translate("BLIKfQ-1665", "Replacing Enter:");
			// 
			// blockWindowBox
			// 
			this.blockWindowBox.Location = new System.Drawing.Point(280, 20);
			this.blockWindowBox.Name = "blockWindowBox";
			this.blockWindowBox.Size = new System.Drawing.Size(160, 21);
			this.blockWindowBox.TabIndex = 25;
			this.toolTip.SetToolTip(this.blockWindowBox, MultiLang.TR.Translate("BLIKfQ-1666", "Sets a shortcut key to open the lock window."));
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.SystemColors.Window;
			this.label7.Location = new System.Drawing.Point(8, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 16);
			this.label7.TabIndex = 17;
			this.label7.Text = MultiLang.TR.Translate("BLIKfQ-1667", "Blocking:");
			// 
			// escComboBox
			// 
			this.escComboBox.Location = new System.Drawing.Point(280, 44);
			this.escComboBox.Name = "escComboBox";
			this.escComboBox.Size = new System.Drawing.Size(160, 21);
			this.escComboBox.TabIndex = 22;
			this.toolTip.SetToolTip(this.escComboBox, MultiLang.TR.Translate("BLIKfQ-1668", "Specifies the replacement of the Esc key for terminals where there is no such key on the keyboard."));
			// 
			// label15
			// 
			this.label15.BackColor = System.Drawing.SystemColors.Window;
			this.label15.Location = new System.Drawing.Point(9, 47);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(72, 16);
			this.label15.TabIndex = 21;
			this.label15.Text = MultiLang.TR.Translate("BLIKfQ-1669", "Replacing Esc:");
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.delayConnectionBox);
			this.groupBox4.Controls.Add(this.groupBox1);
			this.groupBox4.Controls.Add(this.label9);
			this.groupBox4.Controls.Add(this.checkConnectionBox);
			this.groupBox4.Controls.Add(this.label10);
			this.groupBox4.Controls.Add(this.syncTimeBox);
			this.groupBox4.Controls.Add(this.label17);
			this.groupBox4.Controls.Add(this.label18);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox4.Location = new System.Drawing.Point(0, 140);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(469, 172);
			this.groupBox4.TabIndex = 41;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = MultiLang.TR.Translate("BLIKXw-167", "Data exchange");
			// 
			// delayConnectionBox
			// 
			this.delayConnectionBox.Location = new System.Drawing.Point(332, 140);
			this.delayConnectionBox.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.delayConnectionBox.Name = "delayConnectionBox";
			this.delayConnectionBox.Size = new System.Drawing.Size(60, 20);
			this.delayConnectionBox.TabIndex = 41;
			this.toolTip.SetToolTip(this.delayConnectionBox, MultiLang.TR.Translate("BLI0ig-1908", "Sets the delay of the start of the exchange of any data with the server after the term is turned on") +
				MultiLang.TR.Translate("BLI0hQ-1907", "inala."));
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.syncOnlineBox);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Location = new System.Drawing.Point(8, 48);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(453, 68);
			this.groupBox1.TabIndex = 38;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = MultiLang.TR.Translate("BLIKfQ-1671", "For constant communication mode");
			// 
			// syncOnlineBox
			// 
			this.syncOnlineBox.Enabled = false;
			this.syncOnlineBox.Location = new System.Drawing.Point(324, 40);
			this.syncOnlineBox.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.syncOnlineBox.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.syncOnlineBox.Name = "syncOnlineBox";
			this.syncOnlineBox.Size = new System.Drawing.Size(60, 20);
			this.syncOnlineBox.TabIndex = 39;
			this.toolTip.SetToolTip(this.syncOnlineBox, MultiLang.TR.Translate("BLI0fw-1906", "The usual mode of data exchange with a specified time interval. Optimal value") +
				MultiLang.TR.Translate("BLI0fg-1905", "the interval for this mode is 45-60 seconds."));
			this.syncOnlineBox.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(388, 44);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(44, 16);
			this.label11.TabIndex = 38;
			this.label11.Text = "секунд";
			// 
			// label12
			// 
			this.label12.BackColor = System.Drawing.SystemColors.Window;
			this.label12.Location = new System.Drawing.Point(4, 44);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(268, 16);
			this.label12.TabIndex = 37;
			this.label12.Text = MultiLang.TR.Translate("BLIKfQ-1674", "Forced data exchange every:");
			// 
			// checkBox1
			// 
			this.checkBox1.BackColor = System.Drawing.SystemColors.Window;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox1.Location = new System.Drawing.Point(4, 20);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.checkBox1.Size = new System.Drawing.Size(380, 16);
			this.checkBox1.TabIndex = 36;
			this.checkBox1.Text = MultiLang.TR.Translate("BLIKfQ-1675", "Data exchange upon the appearance of documents on the server");
			this.checkBox1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.checkBox1, MultiLang.TR.Translate("BLI0dA-1904", "Enables intelligent exchange mode when data loading starts automatically.") + 
				MultiLang.TR.Translate("BLI0cw-1903", "eski when suitable documents appear on the server.") );
			this.checkBox1.UseVisualStyleBackColor = false;
			this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// label9
			// 
			this.label9.BackColor = System.Drawing.SystemColors.Window;
			this.label9.Location = new System.Drawing.Point(8, 24);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(268, 16);
			this.label9.TabIndex = 29;
			this.label9.Text = MultiLang.TR.Translate("BLIKfQ-1676", "Checking the connection to the server every:");
			// 
			// checkConnectionBox
			// 
			this.checkConnectionBox.Location = new System.Drawing.Point(280, 20);
			this.checkConnectionBox.Name = "checkConnectionBox";
			this.checkConnectionBox.Size = new System.Drawing.Size(59, 20);
			this.checkConnectionBox.TabIndex = 30;
			this.checkConnectionBox.Text = "7";
			this.toolTip.SetToolTip(this.checkConnectionBox, MultiLang.TR.Translate("BLI0bQ-1902", "The interval of requests to the server to check for a connection. Optimal value") +
				MultiLang.TR.Translate("BLI0bQ-1901", "this parameter in most cases: 5-7 seconds."));
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(340, 24);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(44, 16);
			this.label10.TabIndex = 31;
			this.label10.Text = MultiLang.TR.Translate("BLIKfQ-1673", "seconds");
			// 
			// syncTimeBox
			// 
			this.syncTimeBox.BackColor = System.Drawing.SystemColors.Window;
			this.syncTimeBox.Checked = true;
			this.syncTimeBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.syncTimeBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.syncTimeBox.Location = new System.Drawing.Point(8, 120);
			this.syncTimeBox.Name = "syncTimeBox";
			this.syncTimeBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.syncTimeBox.Size = new System.Drawing.Size(384, 16);
			this.syncTimeBox.TabIndex = 40;
			this.syncTimeBox.Text = MultiLang.TR.Translate("BLIKfQ-1679", "Time synchronization with the server");
			this.syncTimeBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip.SetToolTip(this.syncTimeBox, MultiLang.TR.Translate("BLI0Zg-1900", "Allows you to specify whether to synchronize the terminal time with the server") +
				MultiLang.TR.Translate("BLI0Yw-1899", "rum."));
			this.syncTimeBox.UseVisualStyleBackColor = false;
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.SystemColors.Window;
			this.label17.Location = new System.Drawing.Point(8, 144);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(268, 16);
			this.label17.TabIndex = 40;
			this.label17.Text = MultiLang.TR.Translate("BLIKfQ-1681", "Exchange delay after switching on:");
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(396, 144);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(44, 16);
			this.label18.TabIndex = 40;
			this.label18.Text = MultiLang.TR.Translate("BLIKfQ-1673", "seconds");
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.networkNameBox);
			this.groupBox3.Controls.Add(this.label19);
			this.groupBox3.Controls.Add(this.domainTextBox);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.userTextBox);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.pswdTextBox);
			this.groupBox3.Controls.Add(this.proxyTextBox);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(469, 140);
			this.groupBox3.TabIndex = 1;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = MultiLang.TR.Translate("BLIKfQ-1682", "Connecting to the server");
			// 
			// label8
			// 
			this.label8.BackColor = System.Drawing.SystemColors.Window;
			this.label8.Location = new System.Drawing.Point(9, 19);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(81, 16);
			this.label8.TabIndex = 48;
			this.label8.Text = MultiLang.TR.Translate("BLIKfQ-1683", "Domain:");
			// 
			// networkNameBox
			// 
			this.networkNameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.networkNameBox.Location = new System.Drawing.Point(152, 112);
			this.networkNameBox.Name = "networkNameBox";
			this.networkNameBox.Size = new System.Drawing.Size(313, 20);
			this.networkNameBox.TabIndex = 46;
			this.networkNameBox.Text = "Work";
			this.toolTip.SetToolTip(this.networkNameBox, MultiLang.TR.Translate("BLIKfQ-1685", "The name of the network on the terminal in Windows Mobile."));
			// 
			// label19
			// 
			this.label19.BackColor = System.Drawing.SystemColors.Window;
			this.label19.Location = new System.Drawing.Point(8, 116);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(140, 16);
			this.label19.TabIndex = 45;
			this.label19.Text = MultiLang.TR.Translate("BLIKfQ-1686", "Network name on the terminal:");
			// 
			// domainTextBox
			// 
			this.domainTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.domainTextBox.Location = new System.Drawing.Point(96, 16);
			this.domainTextBox.Name = "domainTextBox";
			this.domainTextBox.Size = new System.Drawing.Size(369, 20);
			this.domainTextBox.TabIndex = 37;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.SystemColors.Window;
			this.label3.Location = new System.Drawing.Point(8, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 38;
			this.label3.Text = MultiLang.TR.Translate("BLIKfQ-1687", "User:");
			// 
			// userTextBox
			// 
			this.userTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.userTextBox.Location = new System.Drawing.Point(96, 40);
			this.userTextBox.Name = "userTextBox";
			this.userTextBox.Size = new System.Drawing.Size(369, 20);
			this.userTextBox.TabIndex = 39;
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.SystemColors.Window;
			this.label4.Location = new System.Drawing.Point(8, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 40;
			this.label4.Text = MultiLang.TR.Translate("BLIKfQ-1688", "Password:");
			// 
			// pswdTextBox
			// 
			this.pswdTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pswdTextBox.Location = new System.Drawing.Point(96, 64);
			this.pswdTextBox.Name = "pswdTextBox";
			this.pswdTextBox.PasswordChar = '•';
			this.pswdTextBox.Size = new System.Drawing.Size(369, 20);
			this.pswdTextBox.TabIndex = 41;
			// 
			// proxyTextBox
			// 
			this.proxyTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.proxyTextBox.Location = new System.Drawing.Point(96, 88);
			this.proxyTextBox.Name = "proxyTextBox";
			this.proxyTextBox.Size = new System.Drawing.Size(369, 20);
			this.proxyTextBox.TabIndex = 43;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.SystemColors.Window;
			this.label5.Location = new System.Drawing.Point(8, 92);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 42;
			this.label5.Text = MultiLang.TR.Translate("BLIKfQ-1689", "Proxy server:");
			// 
			// groupBox7
			// 
			this.groupBox7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox7.Controls.Add(this.radioButton2);
			this.groupBox7.Controls.Add(this.defaultPathButton);
			this.groupBox7.Controls.Add(this.whdocsBox);
			this.groupBox7.Location = new System.Drawing.Point(3, 3);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(488, 100);
			this.groupBox7.TabIndex = 55;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = MultiLang.TR.Translate("BLIKfQ-1690", "The way to store documents and reference books");
			// 
			// radioButton2
			// 
			this.radioButton2.BackColor = System.Drawing.SystemColors.Window;
			this.radioButton2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButton2.Location = new System.Drawing.Point(8, 44);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(280, 24);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = MultiLang.TR.Translate("BLIKfQ-1691", "To another folder:");
			this.radioButton2.UseVisualStyleBackColor = false;
			// 
			// defaultPathButton
			// 
			this.defaultPathButton.BackColor = System.Drawing.SystemColors.Window;
			this.defaultPathButton.Checked = true;
			this.defaultPathButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.defaultPathButton.Location = new System.Drawing.Point(8, 20);
			this.defaultPathButton.Name = "defaultPathButton";
			this.defaultPathButton.Size = new System.Drawing.Size(280, 24);
			this.defaultPathButton.TabIndex = 0;
			this.defaultPathButton.TabStop = true;
			this.defaultPathButton.Text = MultiLang.TR.Translate("BLIKfQ-1692", "To the Documents folder of the program installation folder");
			this.defaultPathButton.UseVisualStyleBackColor = false;
			// 
			// whdocsBox
			// 
			this.whdocsBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.whdocsBox.Enabled = false;
			this.whdocsBox.Items.AddRange(new object[] {
            "\\SD Card\\Documents",
            "\\Storage Card\\Documents",
            "\\SD\\Documents",
            "\\Flash File Store\\Documents"});
			this.whdocsBox.Location = new System.Drawing.Point(8, 68);
			this.whdocsBox.Name = "whdocsBox";
			this.whdocsBox.Size = new System.Drawing.Size(472, 21);
			this.whdocsBox.TabIndex = 51;
			// 
			// webServiceUrlTextBox
			// 
			this.webServiceUrlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.webServiceUrlTextBox.Location = new System.Drawing.Point(3, 149);
			this.webServiceUrlTextBox.Name = "webServiceUrlTextBox";
			this.webServiceUrlTextBox.Size = new System.Drawing.Size(385, 21);
			this.webServiceUrlTextBox.TabIndex = 54;
			// 
			// checkConnectionButton
			// 
			this.checkConnectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkConnectionButton.BackColor = System.Drawing.SystemColors.Control;
			this.checkConnectionButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkConnectionButton.Location = new System.Drawing.Point(393, 147);
			this.checkConnectionButton.Name = "checkConnectionButton";
			this.checkConnectionButton.Size = new System.Drawing.Size(98, 24);
			this.checkConnectionButton.TabIndex = 53;
			this.checkConnectionButton.Text = MultiLang.TR.Translate("BLIKfQ-1697", "Check the connection");
			this.checkConnectionButton.UseVisualStyleBackColor = false;
			this.checkConnectionButton.Click += new System.EventHandler(this.checkConnectionButton_Click);
			// 
			// toolTip
			// 
			this.toolTip.ShowAlways = true;
			// 
			// presetsBox
			// 
			this.presetsBox.Location = new System.Drawing.Point(140, 12);
			this.presetsBox.Name = "presetsBox";
			this.presetsBox.Size = new System.Drawing.Size(224, 21);
			this.presetsBox.TabIndex = 16;
			// 
			// TerminalForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(500, 486);
			this.Controls.Add(this.xtraTabControl1);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.presetsBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(508, 520);
			this.Name = "TerminalForm";
			this.Text = MultiLang.TR.Translate("BLIKfQ-1627", "Device");
			((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
			this.xtraTabControl1.ResumeLayout(false);
			this.xtraTabPage1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.psGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.psGridView)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.infoEdit.Properties)).EndInit();
			this.settingsTabPage.ResumeLayout(false);
			this.panel.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.vibrateDeviceBox)).EndInit();
			this.butGroup.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.delayConnectionBox)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.syncOnlineBox)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion

		#region "Settings"
		private void LoadSettings() {
			String configPath = null;
			settingFilePath = null;
			if(string.IsNullOrEmpty(Alnotor.Warehouse.Design.Settings.CurrentSettings.WarehouseClientDir)) {
				DialogResult res = MessageBox.Show(MultiLang.TR.Translate("BLI0PA-1898", "The path to the program on the terminal is not set in the application settings. Open the settings window?"), MultiLang.TR.Translate("BLIVdQ-1741", "Error"), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
				if(res == DialogResult.Yes) {
					SettingsForm sf = new SettingsForm(Alnotor.Warehouse.Design.Settings.CurrentSettings);
					sf.ShowDebugPage();
					sf.ShowDialog();
				}
			}

			try {
				String clientDir = terminal.GetProgDir();
				if (string.IsNullOrEmpty(clientDir)) {
					clientDir = Alnotor.Warehouse.Design.Settings.CurrentSettings.WarehouseClientDir;
				}
				var sFiles = terminal.EnumFiles(clientDir, "*.config");
				foreach(var s in sFiles) {
					if(s == "ZalvaVik.exe.config" || s == "Alnotor.Warehouse.CompactClient.exe.config") {
						configPath = System.IO.Path.Combine(clientDir, s);
						settingFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), s);
					}
				}

				if(settingFilePath == null) {
					settingsTabPage.PageEnabled = false;
					return;
				}
				terminal.CopyFileFromDevice(settingFilePath, configPath, true);
				deviceConfigPath = configPath;
			} catch(Exception exc) {
				Cursor.Current = Cursors.Default;
				Alnotor.Log.Write(exc);
				settingsTabPage.PageEnabled = false;
				return;
			}

			LoadAppSettings(settingFilePath);
		}

		private void LoadAppSettings(String fileName) {
			Special.Configuration.ConfigurationFile config = new Special.Configuration.ConfigurationFile(fileName);
			FillAdressBox(config);

			if(config.AppSettings["folderBasedExchange"] != "") {
				try {
					folderBasedCheck.Checked = Convert.ToBoolean(config.AppSettings["folderBasedExchange"]);
				} catch { }
			}

			// Если есть параметры подключения то загружаем
			if(config.AppSettings["domainUser"] != "") {
				userTextBox.Text = config.AppSettings["domainUser"];
			}

			if(config.AppSettings["userPassword"] != "") {
				pswdTextBox.Text = config.AppSettings["userPassword"];
			}

			if(config.AppSettings["domain"] != "") {
				domainTextBox.Text = config.AppSettings["domain"];
			}

			if(config.AppSettings["proxy"] != "") {
				proxyTextBox.Text = config.AppSettings["proxy"];
			}

			// Если есть настройки горячих клавиш то загружаем
			if(config.AppSettings["blockWindowHotKey"] != "") {
				blockWindowBox.Text = config.AppSettings["blockWindowHotKey"];
			}

			if(config.AppSettings["escapeKey"] != "") {
				escComboBox.Text = config.AppSettings["escapeKey"];
			}

			if(config.AppSettings["enterKey"] != "") {
				enterComboBox.Text = config.AppSettings["enterKey"];
			}

			if(config.AppSettings["changeUserKey"] != "") {
				changeUserBox.Text = config.AppSettings["changeUserKey"];
			}

			if(config.AppSettings["networkName"] != "") {
				networkNameBox.Text = config.AppSettings["networkName"];
			}

			if(config.AppSettings["checkConnectionInterval"] != "") {
				checkConnectionBox.Text = config.AppSettings["checkConnectionInterval"];
			}

			if(config.AppSettings["folderBasedExchange"] != "") {
				folderBasedExchangeVal = config.AppSettings["folderBasedExchange"];

			}

			if(config.AppSettings["storageMemoryAllocation"] != "") {
				storageMemoryAllocationVal = config.AppSettings["storageMemoryAllocation"];

			}

			if(config.AppSettings["screenMode"] != "") {
				screenMode = config.AppSettings["screenMode"];
			}

			if(config.AppSettings["onlineSyncInterval"] != "") {
				String syncOnline = config.AppSettings["onlineSyncInterval"];

				try {
					syncOnlineBox.Value = Convert.ToDecimal(syncOnline);
					checkBox1.Checked = false;
				} catch {
					checkBox1.Checked = true;
				}
			}

			if(config.AppSettings["beginCheckConnectionDelay"] != "") {

				try {
					delayConnectionBox.Value = Convert.ToDecimal(config.AppSettings["beginCheckConnectionDelay"]);
				} catch { }
			}

			if(config.AppSettings["blockMode"] != "") {
				try {
					blockBox.Checked = Convert.ToBoolean(config.AppSettings["blockMode"]);
				} catch { }
			}

			wakeuphandling = true;
			if(config.AppSettings["wakeuphandling"] != "") {
				try {
					wakeuphandling = Convert.ToBoolean(config.AppSettings["wakeuphandling"]);
				} catch { }
			}

			if(config.AppSettings["syncTime"] != "") {
				try {
					syncTimeBox.Checked = Convert.ToBoolean(config.AppSettings["syncTime"]);
				} catch { }
			}

			whdocsBox.Text = config.AppSettings["documentsPath"];
			defaultPathButton.Checked = string.IsNullOrEmpty(config.AppSettings["documentsPath"]);
			radioButton2.Checked = !defaultPathButton.Checked;

			if(config.AppSettings["osVersion"] != "") {
				String os = config.AppSettings["osVersion"];
				if(os == "") {
					versionBox.SelectedIndex = 0;
				} else if(string.Compare(os, "ce", true) == 0 || string.Compare(os, "wince", true) == 0) {
					versionBox.SelectedIndex = 2;
				} else {
					versionBox.SelectedIndex = 1;
				}
			}

			if(config.AppSettings["playSounds"] != "") {
				try {
					soundsBox.Checked = Convert.ToBoolean(config.AppSettings["playSounds"]);
				} catch { }
			}
			if(config.AppSettings["vibrateNumber"] != "") {
				try {
					vibrateDeviceBox.Value = Convert.ToDecimal(config.AppSettings["vibrateNumber"]);
					vibrateBox.Checked = true;
				} catch {
					vibrateBox.Checked = false;
				}
			}
			if(config.AppSettings["processLog"] != "") {
				try {
					processLogBox.Checked = Convert.ToBoolean(config.AppSettings["processLog"]);
				} catch { }
			}

			if(config.AppSettings["kiosk"] != "" && config.AppSettings["kiosk"].ToLower() == "true") {
				kioskBox.Checked = true;
			} else {
				kioskBox.Checked = false;
			}
			if(config.AppSettings["nomenu"] != "" && config.AppSettings["nomenu"].ToLower() == "true") {
				nomenuBox.Checked = true;
			} else {
				nomenuBox.Checked = false;
			}
			if(config.AppSettings["autorun"] != "" && config.AppSettings["autorun"].ToLower() == "true") {
				autorunBox.Checked = true;
			} else {
				autorunBox.Checked = false;
			}
			if(config.AppSettings["connectionType"] != "") {
				connectionType = config.AppSettings["connectionType"];
			} else {
				connectionType = "";
			}
		}

		private void FillAdressBox(Special.Configuration.ConfigurationFile config) {
			System.Collections.Hashtable ipHash = new System.Collections.Hashtable();
			this.webServiceUrlTextBox.Items.Clear();
			var ips = new System.Collections.Generic.List<string>();
			foreach (var adapter in NetworkAdapter.GetNetworkAdapters(true)) {
				if (!ips.Contains(adapter.IPAddress)) {
					ips.Add(adapter.IPAddress);
				}
			}
			foreach(Alnotor.Warehouse.Design.DataSource source in Alnotor.Warehouse.Design.Settings.CurrentSettings.DataSources) {
				String address = source.Path;
				if(address.Contains("localhost")) {
					foreach(String ipOfHost in ips) {

						String preparedAddress = address.Replace("localhost", ipOfHost);
						this.webServiceUrlTextBox.Items.Add(preparedAddress);
					}
				} else {
					this.webServiceUrlTextBox.Items.Add(address);
				}
			}

			if(config.AppSettings["webService"] != "") {
				if(!this.webServiceUrlTextBox.Items.Contains(config.AppSettings["webService"])) {
					this.webServiceUrlTextBox.Items.Insert(0, config.AppSettings["webService"]);
				}
				this.webServiceUrlTextBox.Text = config.AppSettings["webService"];
			}
		}

		private void SaveAppSettings(String fileName) {
			Special.Configuration.ConfigurationFile config = new Special.Configuration.ConfigurationFile(fileName);

			// Проверим правильность значения
			try {
				Int32 selectedValue = Convert.ToInt32(this.checkConnectionBox.Text);
				if (selectedValue == 0) { throw new Exception(); }
			} catch { 
				this.checkConnectionBox.Focus();
				this.checkConnectionBox.SelectAll();
				throw new Exception(MultiLang.TR.Translate("BLIz9A-1897", "Invalid number of seconds to check the connection."));
			}

			String onlineInterval = "";
			if(checkBox1.Checked == false) {
				onlineInterval = syncOnlineBox.Value.ToString();
			}

			if(folderBasedCheck.Checked) {
				config.AppSettings["folderBasedExchange"] = "true";
			} else {
				config.AppSettings["folderBasedExchange"] = "false";
			}

			String url = webServiceUrlTextBox.Text;
			config.AppSettings["webService"] = url;
			try {
				Int32 k = url.LastIndexOf("/");
				String para = (url.Substring(0, k)) + "/UpdateService.asmx";
				config.AppSettings["updateService"] = para;
			} catch { }

			// Настройки подключения
			config.AppSettings["domainUser"] = userTextBox.Text;
			config.AppSettings["userPassword"] = pswdTextBox.Text;
			config.AppSettings["domain"] = domainTextBox.Text;
			config.AppSettings["proxy"] = proxyTextBox.Text;

			// Сохраняем наши клавиши
			config.AppSettings["blockWindowHotKey"] = this.blockWindowBox.Text;
			config.AppSettings["escapeKey"] = this.escComboBox.Text;
			config.AppSettings["enterKey"] = this.enterComboBox.Text;
			config.AppSettings["changeUserKey"] = changeUserBox.Text;

			config.AppSettings["checkConnectionInterval"] = checkConnectionBox.Text;
			config.AppSettings["onlineSyncInterval"] = onlineInterval;

			config.AppSettings["syncTime"] = syncTimeBox.Checked.ToString();
			config.AppSettings["blockMode"] = blockBox.Checked.ToString();
			config.AppSettings["wakeuphandling"] = wakeuphandling.ToString();

			if(defaultPathButton.Checked) {
				config.AppSettings["documentsPath"] = "";
			} else {
				config.AppSettings["documentsPath"] = whdocsBox.Text;
			}

			if(folderBasedCheck.Checked) {
				config.AppSettings["folderBasedExchange"] = "true";
			} else {
				config.AppSettings["folderBasedExchange"] = "false";
			}

			config.AppSettings["storageMemoryAllocation"] = storageMemoryAllocationVal;
			config.AppSettings["screenMode"] = screenMode;

			if(versionBox.SelectedIndex <= 0) {
				config.AppSettings["osVersion"] = "";
				config.AppSettings["networkName"] = networkNameBox.Text;
			} else {
				config.AppSettings["osVersion"] = versionBox.SelectedItem.ToString();
				if(versionBox.SelectedIndex == 1) {
					config.AppSettings["networkName"] = networkNameBox.Text;
				} else {
					config.AppSettings["networkName"] = "";
				}
			}

			config.AppSettings["playSounds"] = soundsBox.Checked.ToString();
			if(vibrateBox.Checked == false) {
				config.AppSettings["vibrateNumber"] = "-1";
			} else {
				config.AppSettings["vibrateNumber"] = vibrateDeviceBox.Value.ToString();
			}
			config.AppSettings["processLog"] = processLogBox.Checked.ToString();

			if(kioskBox.Checked) {
				config.AppSettings["kiosk"] = "true";
			} else {
				config.AppSettings["kiosk"] = "false";
			}
			if(nomenuBox.Checked) {
				config.AppSettings["nomenu"] = "true";
			} else {
				config.AppSettings["nomenu"] = "false";
			}
			if(autorunBox.Checked) {
				config.AppSettings["autorun"] = "true";
			} else {
				config.AppSettings["autorun"] = "false";
			}
			config.AppSettings["connectionType"] = connectionType;

			config.SaveDocument();
		}
		#endregion

		#region "Updater"
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			FillForm();
		}

		private void FillForm()
		{
			FillInfo();
			FillProcList();
		}

		private delegate void FillProcListHandler();
		private void FillProcList()
		{
			try
			{
				Alnotor.Warehouse.ProcessInfo[] proc = terminal.GetProcessInfo();
				System.Collections.ArrayList al = new System.Collections.ArrayList();
				foreach(Alnotor.Warehouse.ProcessInfo pinfo in proc)
				{
					if(pinfo.ExeFile == "ZalvaVik.exe")
						al.Insert(0, pinfo); //Всегда будет в первой строке
					else
						al.Add(pinfo);
				}
				psGridControl.DataSource = al;
			}
			catch(Exception ex)
			{
				MessageBox.Show(
					String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message),
					MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Alnotor.Log.Write(ex);
			}
		}

		private void FillInfo()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			try
			{
				System.Devices.RemoteDevice dev = terminal.RemoveDevice;
				String nl = System.Environment.NewLine;

				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2472", "Name: {0}") + nl, dev.Name);
				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2473", "Platform: {0}") + nl, dev.Platform);
				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2474", "Status: {0}") + nl, dev.Status);
				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2475", "Connection: {0}") + nl, dev.ConnectionType);

				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2476", "Processor Type: {0}") + nl, dev.SystemInformation.ProcessorArchitecture);
				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2477", "OS Version: {0}") + nl, dev.OSVersion);

				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2478", "Screen Height: {0} pixels") + nl, dev.GetDeviceCaps(System.Devices.DeviceCapsItem.VertRes));
				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2479", "Screen width: {0} pixels") + nl, dev.GetSystemMetrics(System.Devices.SystemMetricsItem.ScreenWidth));

				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2480", "Program Folder: {0}") + nl, dev.GetFolderPath(System.Devices.SpecialFolder.Programs));
				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2481", "Temporary folder: {0}") + nl, dev.GetTempPath());

				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2482", "Battery Charge: {0}%") + nl, dev.PowerStatus.BatteryLifePercent);

				System.Net.IPEndPoint host = dev.HostAddress;
				sb.AppendFormat(MultiLang.TR.Translate("BLIzzg-1896", "Host IP: {0}") + nl, host);

				sb.AppendFormat(MultiLang.TR.Translate("BLLoaQ-2483", "Terminal IP: {0}") + nl, dev.IPAddress);
			} catch (Exception exc) {
				Alnotor.Log.Write(exc);
			} finally {
				this.infoEdit.Text = sb.ToString();
			}
		}

		private void KillProcess()
		{
			if (this.psGridView.FocusedRowHandle < 0) return;
			Alnotor.Warehouse.ProcessInfo pr = this.psGridView.GetRow(this.psGridView.FocusedRowHandle) as Alnotor.Warehouse.ProcessInfo;
			if (pr == null) return;

			Cursor.Current = Cursors.WaitCursor;
			try
			{
				terminal.KillProcess(pr.ProcessId);
				System.Threading.Thread.Sleep(500);
			}
			catch(Exception exc)
			{
				Cursor.Current = Cursors.Default;
				MessageBox.Show(
					String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), exc.Message),
					MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"),
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				Alnotor.Log.Write(exc);
				return;
			}

			FillProcList();
			if (pr.ExeFile == "ZalvaVik.exe" && Debugger.Instance.Connected)
				Debugger.Instance.Stop();

			Cursor.Current = Cursors.Default;
		}

		private void EndKillProcess(IAsyncResult res)
		{
			if(res.IsCompleted)
				this.Invoke(new FillProcListHandler(FillProcList));
		}

		private void refreshButton_Click(object sender, EventArgs e)
		{
			FillForm();
		}

		private void killPsButton_Click(object sender, EventArgs e)
		{
			KillProcess();
		}
		#endregion

		private void saveSettingsButton_Click(object sender, EventArgs e) {

			if(this.settingFilePath == null) return;


			try {
				SaveAppSettings(this.settingFilePath);
			} catch(Exception exc) {
				MessageBox.Show(this, exc.Message, MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			String targetPath = this.deviceConfigPath;
			try {
				terminal.CopyFileToDevice(this.settingFilePath, targetPath, true);
				MessageBox.Show(this, String.Format(MultiLang.TR.Translate("BLIzyQ-1895", "The settings file is copied along the {0}path . All changes will take effect after restarting the program on the terminal."), targetPath), MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			} catch(Exception exc) {
				MessageBox.Show(this, String.Format(MultiLang.TR.Translate("BLIzwQ-1894", "Error when copying the settings file to the terminal: {0}"), exc.Message), MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				Alnotor.Log.Write(exc);
			}
		}

		private void FillButtonBox(System.Windows.Forms.ComboBox box) {
			box.Items.Add("");
			System.Windows.Forms.Keys[] keys = System.Enum.GetValues(typeof(System.Windows.Forms.Keys)) as System.Windows.Forms.Keys[];
			foreach(System.Windows.Forms.Keys k in keys) {
				box.Items.Add(k);
			}
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e) {
			if(checkBox1.Checked) {
				syncOnlineBox.Enabled = false;
			} else {
				syncOnlineBox.Enabled = true;
			}
		}

		private void vibrateBox_CheckedChanged(object sender, EventArgs e) {
			if(vibrateBox.Checked) {
				vibrateDeviceBox.Enabled = true;
			} else {
				vibrateDeviceBox.Enabled = false;
			}
		}

		private void versionBox_SelectedIndexChanged(object sender, EventArgs e) {
			if(versionBox.SelectedIndex == 2) {
				networkNameBox.Enabled = false;
			} else {
				networkNameBox.Enabled = true;
			}
		}

		private void checkConnectionButton_Click(object sender, EventArgs e) {
			try {
				this.checkConnectionButton.Enabled = false;
				Alnotor.DataStorage ds = new Alnotor.DataStorage();
				ds.Url = this.webServiceUrlTextBox.Text;
				if(domainTextBox.Text != null && domainTextBox.Text.Length > 0) {
					ds.Credentials = new System.Net.NetworkCredential(userTextBox.Text, pswdTextBox.Text, domainTextBox.Text);
				} else if(userTextBox.Text != null && userTextBox.Text.Length > 0) {
					ds.Credentials = new System.Net.NetworkCredential(userTextBox.Text, pswdTextBox.Text);
				}
				if(proxyTextBox.Text != "") {
					ds.Proxy = new System.Net.WebProxy(proxyTextBox.Text);
				}
				this.Cursor = Cursors.WaitCursor;
				ds.CheckConnection("");
				MessageBox.Show(MultiLang.TR.Translate("BLIzvQ-1892", "The check was successful."));
			} catch(Exception exc) {
				MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIzvw-1893", "The connection to the Web service failed. Error: {0}"), exc.Message));
			} finally {
				this.checkConnectionButton.Enabled = true;
				this.Cursor = Cursors.Default;
			}
		}

		private void folderBasedCheck_CheckedChanged(object sender, EventArgs e) {
			if(folderBasedCheck.Checked) {
				label6.Enabled = false;
				webServiceUrlTextBox.Enabled = false;
				checkConnectionButton.Enabled = false;
				groupBox3.Enabled = false;
				groupBox4.Enabled = false;
			} else {
				label6.Enabled = true;
				webServiceUrlTextBox.Enabled = true;
				checkConnectionButton.Enabled = true;
				groupBox3.Enabled = true;
				groupBox4.Enabled = true;
			}
		}
	}
}
