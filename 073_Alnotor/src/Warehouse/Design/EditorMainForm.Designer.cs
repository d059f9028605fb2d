using System;

using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraTabbedMdi;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Design
{
    public partial class EditorMainForm : DevExpress.XtraEditors.XtraForm
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EditorMainForm));
            this.barManager = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.mainToolBar = new DevExpress.XtraBars.Bar();
            this.actionsToolBar = new DevExpress.XtraBars.Bar();
            this.saveItemButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveItemButtonItemFile = new DevExpress.XtraBars.BarButtonItem();
            this.saveAllButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.connectButton = new DevExpress.XtraBars.BarButtonItem();
            this.disconnectButton = new DevExpress.XtraBars.BarButtonItem();
            this.findButton = new DevExpress.XtraBars.BarButtonItem();
            this.performanceMeasurementButton = new DevExpress.XtraBars.BarButtonItem();
            this.sendSubItem = new DevExpress.XtraBars.BarSubItem();
            this.mailButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.archiveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.downloadToolBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.uploadToolBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.uploadToTerminalToolBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.checkConfigButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.itemToolBar = new DevExpress.XtraBars.Bar();
            this.mainMenu = new DevExpress.XtraBars.Bar();
            this.barSubItem2 = new DevExpress.XtraBars.BarSubItem();
            this.newButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.saveAsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.findButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.cleanConfButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.downLoadButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.uploadButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveToArchiveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.uploadToTerminalItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem14 = new DevExpress.XtraBars.BarButtonItem();
            this.serviceBarSubItem = new DevExpress.XtraBars.BarSubItem();
            this.compareConfigSubItem = new DevExpress.XtraBars.BarSubItem();
            this.impexpSubItem = new DevExpress.XtraBars.BarSubItem();
            this.docsItem = new DevExpress.XtraBars.BarButtonItem();
            this.productsItem = new DevExpress.XtraBars.BarButtonItem();
            this.unitsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.terminalButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deviceInfoButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.clientUpdateButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.settingsButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.debugSubItem = new DevExpress.XtraBars.BarSubItem();
            this.terminalLogButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.documentButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.sessionButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.keysButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.watchButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.stackButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDevDoc = new DevExpress.XtraBars.BarButtonItem();
            this.connectorsBar = new DevExpress.XtraBars.Bar();
            this.editBar = new DevExpress.XtraBars.Bar();
            this.navigateBar = new DevExpress.XtraBars.Bar();
            this.debugBar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager();

            this.keysPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.keysControl1 = new Alnotor.Warehouse.Design.KeysControl();
            this.dockPanel2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.errorsControl1 = new Alnotor.Warehouse.Design.ConfigErrors.ErrorsControl();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.environmentControl1 = new Alnotor.Warehouse.Design.EnvironmentControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.xtraTabbedMdiManager = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.barButtonItem10 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem11 = new DevExpress.XtraBars.BarButtonItem();
            this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem4 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.keysPanel.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            this.dockPanel2.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.actionsDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.actionsDockPanel_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.actionsDockPanel.SuspendLayout();
            this.actionsDockPanel_Container.SuspendLayout();
            this.environmentDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            this.environmentDockPanel_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.environmentDockPanel.SuspendLayout();
            this.environmentDockPanel_Container.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1,
            this.mainToolBar,
            this.actionsToolBar,
            this.mainMenu,
            this.connectorsBar,
            this.editBar,
            this.navigateBar,
            this.debugBar,
            this.itemToolBar});
            SetVisibleBars(false);
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.DockManager = this.dockManager1;
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barButtonItem2,
            this.barSubItem2,
            this.barButtonItem7,
            this.settingsButtonItem,
            this.saveAsButtonItem,
            this.findButtonItem,
            this.cleanConfButtonItem,
            this.connectButton,
            this.disconnectButton,
            this.findButton,
            this.performanceMeasurementButton,
            this.cleanConfButtonItem,
            this.barButtonItem14,
            this.serviceBarSubItem,
            this.compareConfigSubItem,
            this.impexpSubItem,
            this.uploadButtonItem,
            this.saveToArchiveButtonItem,
            this.downLoadButtonItem,
            this.downloadToolBarItem,
            this.uploadToolBarItem,
            this.barSubItem1,
            this.barButtonItem3,
            this.barButtonItemDevDoc,
            this.saveAllButtonItem,
            this.newButtonItem,
            this.checkConfigButtonItem,
            this.docsItem,
            this.productsItem,
            this.unitsButtonItem,
            this.refreshButtonItem,
            this.debugSubItem,
            this.terminalLogButtonItem,
            this.documentButtonItem,
            this.sessionButtonItem,
            this.watchButtonItem,
            this.keysButtonItem,
            this.saveItemButtonItem,
            this.saveItemButtonItemFile,
            this.terminalButtonItem,
            this.deviceInfoButtonItem,
            this.stackButtonItem,
            this.uploadToTerminalToolBarItem,
            this.uploadToTerminalItem});
            this.barManager.MainMenu = this.mainMenu;
            this.barManager.MaxItemId = 68;
            this.barManager.StatusBar = this.bar1;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 1";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Custom 1";
            // 
            // mainToolBar
            // 
            this.mainToolBar.BarName = "main";
            this.mainToolBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.mainToolBar.DockCol = 0;
            this.mainToolBar.DockRow = 2;
            this.mainToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mainToolBar.FloatLocation = new System.Drawing.Point(3, 272);
            this.mainToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.saveItemButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveAllButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.connectButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.disconnectButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.performanceMeasurementButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.downloadToolBarItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.uploadToolBarItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.uploadToTerminalToolBarItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.checkConfigButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.findButton)});
            this.mainToolBar.Offset = 1;
            this.mainToolBar.OptionsBar.AllowQuickCustomization = false;
            this.mainToolBar.OptionsBar.DrawDragBorder = false;
            this.mainToolBar.Text = "mainToolBar";
            // 
            // actionsToolBar
            // 
            this.actionsToolBar.BarName = "actions";
            this.actionsToolBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.actionsToolBar.DockCol = 0;
            this.actionsToolBar.DockRow = 3;
            this.actionsToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.actionsToolBar.FloatLocation = new System.Drawing.Point(3, 372);
            this.actionsToolBar.Offset = 1;
            this.actionsToolBar.OptionsBar.AllowQuickCustomization = false;
            this.actionsToolBar.OptionsBar.DrawDragBorder = false;
            this.actionsToolBar.OptionsBar.DrawSizeGrip = false;
            this.actionsToolBar.Text = "actionsToolBar";
            this.actionsToolBar.Visible = false;
            // 
            // saveItemButtonItem
            // 
            this.saveItemButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveItemButtonItem.Glyph")));
            this.saveItemButtonItem.Hint = MultiLang.TR.Translate("BLJGmA-2091","Save selected");
            this.saveItemButtonItem.Id = 52;
            this.saveItemButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S))));
            this.saveItemButtonItem.Name = "saveItemButtonItem";
            this.saveItemButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // saveItemButtonItemFile
            // 
            this.saveItemButtonItemFile.Caption = MultiLang.TR.Translate("BLJGiQ-2090","Test");
            this.saveItemButtonItemFile.Glyph = ((System.Drawing.Image)(resources.GetObject("saveItemButtonItem.Glyph")));
            this.saveItemButtonItemFile.Hint = MultiLang.TR.Translate("BLJGmA-2091","Save selected");
            this.saveItemButtonItemFile.Id = 79;
            this.saveItemButtonItemFile.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S))));
            this.saveItemButtonItemFile.Name = "saveItemButtonItemFile";
            this.saveItemButtonItemFile.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // saveAllButtonItem
            // 
            this.saveAllButtonItem.Caption = MultiLang.TR.Translate("BLJGtw-2101","Save All");
            this.saveAllButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveAllButtonItem.Glyph")));
            this.saveAllButtonItem.Hint = MultiLang.TR.Translate("BLJGtg-2100","Save the entire configuration");
            this.saveAllButtonItem.Id = 39;
            this.saveAllButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.S))));
            this.saveAllButtonItem.Name = "saveAllButtonItem";
            this.saveAllButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveAllButtonItem_ItemClick);
            // 
            // refreshButtonItem
            // 
            this.refreshButtonItem.Caption = MultiLang.TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshButtonItem.Glyph")));
            this.refreshButtonItem.Hint = MultiLang.TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Id = 45;
            this.refreshButtonItem.Name = "refreshButtonItem";
            this.refreshButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshButtonItem_ItemClick);
            // 
            // connectButton
            // 
            this.connectButton.Caption = MultiLang.TR.Translate("BLJGsw-2099","Connect");
            this.connectButton.Hint = MultiLang.TR.Translate("BLJGsg-2098","Open the database...");
            this.connectButton.Id = 36;
            this.connectButton.Name = "connectButton";
            this.connectButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.connectButton_ItemClick);
            // 
            // disconnectButton
            // 
            this.disconnectButton.Caption = MultiLang.TR.Translate("BLJGsA-2096","Detach");
            this.disconnectButton.Enabled = false;
            this.disconnectButton.Hint = MultiLang.TR.Translate("BLJGrQ-2095","Close the database");
            this.disconnectButton.Id = 37;
            this.disconnectButton.Name = "disconnectButton";
            this.disconnectButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.disconnectButton_ItemClick);
            // 
            // findButton
            // 
            this.findButton.Caption = MultiLang.TR.Translate("BLJGqw-2094","Search...");
            this.findButton.Enabled = true;
            this.findButton.Hint = MultiLang.TR.Translate("BLJGqg-2093","Search");
            this.findButton.Id = 56;
            this.findButton.Name = "findButton";
            this.findButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findButtonItem_ItemClick);
            this.findButton.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F))));
            // 
            // performanceMeasurementButton
            // 
            this.performanceMeasurementButton.Caption = MultiLang.TR.Translate("BLJGqA-2092","Performance measurement");
            this.performanceMeasurementButton.Enabled = true;
            this.performanceMeasurementButton.Hint = MultiLang.TR.Translate("BLJGqA-2092","Performance measurement");
            this.performanceMeasurementButton.Id = 67;
            this.performanceMeasurementButton.Name = "performanceMeasurementButton";
            this.performanceMeasurementButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.PerformanceMeasurementButton_ItemClick);
            this.performanceMeasurementButton.Visibility = BarItemVisibility.Never;
            // 
            // sendSubItem
            // 
            this.sendSubItem.Caption = MultiLang.TR.Translate("BLIKdA-1484","Send");
            try
            {
                this.sendSubItem.Glyph = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.mail.ico"));
            }
            catch
            {
                // В отдельных версиях этой программы, может не быть иконки - тогда просто ничего не делаем, и работаем без нее
            }
            this.sendSubItem.Hint = MultiLang.TR.Translate("BLJG1g-2110","Send Configuration");
            this.sendSubItem.Id = 58;
            this.sendSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.mailButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.archiveButtonItem)});
            this.sendSubItem.Name = "sendSubItem";
            this.sendSubItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // mailButtonItem
            // 
            this.mailButtonItem.Caption = MultiLang.TR.Translate("BLJG1Q-2109","By mail...");
            this.mailButtonItem.Id = 60;
            this.mailButtonItem.Name = "mailButtonItem";
            this.mailButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.mailButtonItem_ItemClick);
            this.mailButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // archiveButtonItem
            // 
            this.archiveButtonItem.Caption = MultiLang.TR.Translate("BLJG1A-2108","To the archive...");
            this.archiveButtonItem.Id = 61;
            this.archiveButtonItem.Name = "archiveButtonItem";
            this.archiveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.archiveButtonItem_ItemClick);
            // 
            // downloadToolBarItem
            // 
            this.downloadToolBarItem.Caption = MultiLang.TR.Translate("BLJG0w-2107","Download the configuration from the server...");
            this.downloadToolBarItem.Glyph = ((System.Drawing.Image)(resources.GetObject("downloadToolBarItem.Glyph")));
            this.downloadToolBarItem.Hint = MultiLang.TR.Translate("BLJG0g-2106","Download from the server...");
            this.downloadToolBarItem.Id = 30;
            this.downloadToolBarItem.Name = "downloadToolBarItem";
            this.downloadToolBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.downloadToolBarItem_ItemClick);
            this.downloadToolBarItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // uploadToolBarItem
            // 
            this.uploadToolBarItem.Caption = MultiLang.TR.Translate("BLJGzw-2105","Upload the configuration to the server...");
            this.uploadToolBarItem.Glyph = ((System.Drawing.Image)(resources.GetObject("uploadToolBarItem.Glyph")));
            this.uploadToolBarItem.Hint = MultiLang.TR.Translate("BLJGzw-2105","Upload the configuration to the server...");
            this.uploadToolBarItem.Id = 32;
            this.uploadToolBarItem.Name = "uploadToolBarItem";
            this.uploadToolBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uploadToolBarItem_ItemClick);
            this.uploadToolBarItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // uploadToTerminalToolBarItem
            // 
            this.uploadToTerminalToolBarItem.Caption = MultiLang.TR.Translate("BLJGzA-2104","Upload the configuration to the device");
            this.uploadToTerminalToolBarItem.Glyph = ((System.Drawing.Image)(resources.GetObject("uploadToTerminalToolBarItem.Glyph")));
            this.uploadToTerminalToolBarItem.Hint = MultiLang.TR.Translate("BLJGyw-2103","Uploads the configuration directly to the terminal.\r\nAttention! Can only be used during development and debugging!\r\nWhen exchanging the device with the server or other software, the configuration on the device will be replaced.");
            this.uploadToTerminalToolBarItem.Id = 66;
            this.uploadToTerminalToolBarItem.Name = "uploadToTerminalToolBarItem";
            this.uploadToTerminalToolBarItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uploadToTerminalToolBarItem_ItemClick);
            // 
            // checkConfigButtonItem
            // 
            this.checkConfigButtonItem.Caption = MultiLang.TR.Translate("BLJGyg-2102","Check");
            this.checkConfigButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("checkConfigButtonItem.Glyph")));
            this.checkConfigButtonItem.Hint = MultiLang.TR.Translate("BLJHCA-2112","Check the configuration");
            this.checkConfigButtonItem.Id = 41;
            this.checkConfigButtonItem.Name = "checkConfigButtonItem";
            this.checkConfigButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.checkConfigButtonItem_ItemClick);
            // 
            // itemToolBar
            // 
            this.itemToolBar.BarName = "context";
            this.itemToolBar.DockCol = 5;
            this.itemToolBar.DockRow = 2;
            this.itemToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.itemToolBar.FloatLocation = new System.Drawing.Point(179, 232);
            this.itemToolBar.FloatSize = new System.Drawing.Size(72, 16);
            this.itemToolBar.Offset = 130;
            this.itemToolBar.OptionsBar.AllowQuickCustomization = false;
            this.itemToolBar.OptionsBar.DrawDragBorder = false;
            this.itemToolBar.Text = "Custom 6";
            // 
            // mainMenu
            // 
            this.mainMenu.BarName = "mainMenu";
            this.mainMenu.DockCol = 0;
            this.mainMenu.DockRow = 0;
            this.mainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.mainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem2),
            new DevExpress.XtraBars.LinkPersistInfo(this.serviceBarSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.debugSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItem1)});
            this.mainMenu.OptionsBar.AllowQuickCustomization = false;
            this.mainMenu.OptionsBar.DrawDragBorder = false;
            this.mainMenu.OptionsBar.MultiLine = true;
            this.mainMenu.OptionsBar.UseWholeRow = true;
            this.mainMenu.Text = "Custom 5";
            // 
            // barSubItem2
            // 
            this.barSubItem2.Caption = MultiLang.TR.Translate("BLJHCw-2113","File");
            this.barSubItem2.Id = 20;
            this.barSubItem2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.newButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem7),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveAsButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveItemButtonItemFile, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.saveAllButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.uploadToTerminalItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem14, true)});
            this.barSubItem2.Name = "barSubItem2";
            // 
            // newButtonItem
            // 
            this.newButtonItem.Caption = MultiLang.TR.Translate("BLJHDg-2114","New configuration");
            this.newButtonItem.Id = 40;
            this.newButtonItem.Name = "newButtonItem";
            this.newButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.newButtonItem_ItemClick);
            this.newButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.Caption = MultiLang.TR.Translate("BLJHEw-2115","Open the database...");
            this.barButtonItem7.Id = 21;
            this.barButtonItem7.Name = "barButtonItem7";
            this.barButtonItem7.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.connectButton_ItemClick);
            // 
            // saveAsButtonItem
            // 
            this.saveAsButtonItem.Caption = MultiLang.TR.Translate("BLJHEw-2116","Close the database");
            this.saveAsButtonItem.Id = 23;
            this.saveAsButtonItem.Name = "saveAsButtonItem";
            this.saveAsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.disconnectButton_ItemClick);
            // 
            // findButtonItem
            // 
            this.findButtonItem.Caption = MultiLang.TR.Translate("BLJGqw-2094","Search...");
            this.findButtonItem.Id = 24;
            this.findButtonItem.Name = "findButtonItem";
            this.findButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.findButtonItem_ItemClick);
            this.findButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F))));
            // 
            // cleanConfButtonItem
            // 
            this.cleanConfButtonItem.Caption = MultiLang.TR.Translate("BLJHAg-2111","Configuration optimization");
            this.cleanConfButtonItem.Id = 78;
            this.cleanConfButtonItem.Name = "cleanConfButtonItem";
            this.cleanConfButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CleanConfButtonItem_ItemClick);
            // 
            // downLoadButtonItem
            // 
            this.downLoadButtonItem.Caption = MultiLang.TR.Translate("BLJG0w-2107","Download the configuration from the server...");
            this.downLoadButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("downLoadButtonItem.Glyph")));
            this.downLoadButtonItem.Id = 29;
            this.downLoadButtonItem.Name = "downLoadButtonItem";
            this.downLoadButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.downLoadButtonItem_ItemClick);
            // 
            // uploadButtonItem
            // 
            this.uploadButtonItem.Caption = MultiLang.TR.Translate("BLJGzw-2105","Upload the configuration to the server...");
            this.uploadButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("uploadButtonItem.Glyph")));
            this.uploadButtonItem.Id = 28;
            this.uploadButtonItem.Name = "uploadButtonItem";
            this.uploadButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uploadButtonItem_ItemClick);
            // 
            // saveToArchiveButtonItem
            // 
            this.saveToArchiveButtonItem.Caption = MultiLang.TR.Translate("BLJHSw-2127","Create an archive...");
            this.saveToArchiveButtonItem.Id = 77;
            this.saveToArchiveButtonItem.Name = "saveToArchiveButtonItem";
            this.saveToArchiveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.archiveButtonItem_ItemClick);
            // 
            // uploadToTerminalItem
            // 
            this.uploadToTerminalItem.Caption = MultiLang.TR.Translate("BLJGzA-2104","Upload the configuration to the device");
            this.uploadToTerminalItem.Hint = MultiLang.TR.Translate("BLJGyw-2103","Uploads the configuration directly to the terminal.\r\nAttention! Can only be used during development and debugging!\r\nWhen exchanging the device with the server or other software, the configuration on the device will be replaced.");
            this.uploadToTerminalItem.Glyph = ((System.Drawing.Image)(resources.GetObject("uploadToTerminalToolBarItem.Glyph")));
            this.uploadToTerminalItem.Id = 67;
            this.uploadToTerminalItem.Name = "uploadToTerminalItem";
            this.uploadToTerminalItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.uploadToTerminalItem_ItemClick);
            // 
            // barButtonItem14
            // 
            this.barButtonItem14.Caption = MultiLang.TR.Translate("BLJHRw-2126","Exit");
            this.barButtonItem14.GroupIndex = 1;
            this.barButtonItem14.Id = 25;
            this.barButtonItem14.Name = "barButtonItem14";
            this.barButtonItem14.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem14_ItemClick);
            // 
            // compareConfigSubItem
            // 
            this.compareConfigSubItem.Caption = MultiLang.TR.Translate("BLJHRg-2125","Compare configurations");
            this.compareConfigSubItem.Id = 27;
            this.compareConfigSubItem.Id = 76;
            DevExpress.XtraBars.BarButtonItem barButtonItem2a = new DevExpress.XtraBars.BarButtonItem(this.barManager, MultiLang.TR.Translate("BLJHQw-2123","With a base..."));
            barButtonItem2a.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCompareConfigServer_ItemClick);
            DevExpress.XtraBars.BarButtonItem barButtonItem2b = new DevExpress.XtraBars.BarButtonItem(this.barManager, MultiLang.TR.Translate("BLJHRQ-2124","With a file..."));
            barButtonItem2b.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCompareConfigFile_ItemClick);
            this.compareConfigSubItem.AddItems(new DevExpress.XtraBars.BarItem[] {
            barButtonItem2a,
            barButtonItem2b});
            // 
            // serviceBarSubItem
            // 
            this.serviceBarSubItem.Caption = MultiLang.TR.Translate("BLJHQQ-2122","Service");
            this.serviceBarSubItem.Id = 26;
            this.serviceBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.docsItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.productsItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.unitsButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.findButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.terminalButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.deviceInfoButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.compareConfigSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.impexpSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cleanConfButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.settingsButtonItem, true)});
            this.serviceBarSubItem.Name = "serviceBarSubItem";
            // 
            // docsItem
            // 
            this.docsItem.Caption = MultiLang.TR.Translate("BLJHPw-2121","Documents...");
            this.docsItem.Id = 42;
            this.docsItem.Name = "docsItem";
            this.docsItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.docsItem_ItemClick);
            // 
            // productsItem
            // 
            this.productsItem.Caption = MultiLang.TR.Translate("BLJHOw-2120","Inventory...");
            this.productsItem.Id = 43;
            this.productsItem.Name = "productsItem";
            this.productsItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.productsItem_ItemClick);
            // 
            // terminalButtonItem
            // 
            this.terminalButtonItem.Caption = MultiLang.TR.Translate("BLJHOg-2119","Device...");
            this.terminalButtonItem.Id = 53;
            this.terminalButtonItem.Name = "terminalButtonItem";
            this.terminalButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.terminalButtonItem_ItemClick);
            // 
            // deviceInfoButtonItem
            // 
            this.deviceInfoButtonItem.Caption = MultiLang.TR.Translate("BLJHNg-2118","Device list...");
            this.deviceInfoButtonItem.Id = 54;
            this.deviceInfoButtonItem.Name = "deviceInfoButtonItem";
            this.deviceInfoButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deviceInfoButtonItem_ItemClick);
            // 
            // clientUpdateButtonItem
            // 
            this.clientUpdateButtonItem.Caption = "Обновление клиента...";
            this.clientUpdateButtonItem.Id = 57;
            this.clientUpdateButtonItem.Name = "clientUpdateButtonItem";
            this.clientUpdateButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.clientUpdateButtonItem_ItemClick);
            // 
            // settingsButtonItem
            // 
            this.settingsButtonItem.Caption = MultiLang.TR.Translate("BLJHNQ-2117","Settings...");
            this.settingsButtonItem.Id = 22;
            this.settingsButtonItem.Name = "settingsButtonItem";
            this.settingsButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem9_ItemClick);
            // 
            // debugSubItem
            // 
            this.debugSubItem.Caption = MultiLang.TR.Translate("BLJHkg-2129","Debugging");
            this.debugSubItem.Id = 46;
            this.debugSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.terminalLogButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.documentButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.sessionButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.keysButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.watchButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.stackButtonItem)});
            this.debugSubItem.Name = "debugSubItem";
            this.debugSubItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // terminalLogButtonItem
            // 
            this.terminalLogButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.terminalLogButtonItem.Caption = MultiLang.TR.Translate("BLJHkA-2128","Terminal log");
            this.terminalLogButtonItem.Id = 47;
            this.terminalLogButtonItem.Name = "terminalLogButtonItem";
            // 
            // documentButtonItem
            // 
            this.documentButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.documentButtonItem.Caption = MultiLang.TR.Translate("BLIWZw-1781","Document");
            this.documentButtonItem.Id = 48;
            this.documentButtonItem.Name = "documentButtonItem";
            // 
            // sessionButtonItem
            // 
            this.sessionButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.sessionButtonItem.Caption = MultiLang.TR.Translate("BLJHmQ-2133","Session");
            this.sessionButtonItem.Id = 49;
            this.sessionButtonItem.Name = "sessionButtonItem";
            // 
            // keysButtonItem
            // 
            this.keysButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.keysButtonItem.Caption = MultiLang.TR.Translate("BLJHmA-2132","Keys");
            this.keysButtonItem.Id = 51;
            this.keysButtonItem.Name = "keysButtonItem";
            // 
            // watchButtonItem
            // 
            this.watchButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.watchButtonItem.Caption = MultiLang.TR.Translate("BLJHlg-2131","Viewing");
            this.watchButtonItem.Id = 50;
            this.watchButtonItem.Name = "watchButtonItem";
            this.watchButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // stackButtonItem
            // 
            this.stackButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.stackButtonItem.Caption = MultiLang.TR.Translate("BLJHlQ-2130","Call Stack");
            this.stackButtonItem.Id = 62;
            this.stackButtonItem.Name = "stackButtonItem";
            // 
            // barSubItem1
            // 
            this.barSubItem1.Caption = MultiLang.TR.Translate("BLJHzg-2137","Help");
            this.barSubItem1.Id = 34;
            this.barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem3),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDevDoc)});
            this.barSubItem1.Name = "barSubItem1";
            // 
            // barButtonItem3
            // 
            this.barButtonItem3.Caption = MultiLang.TR.Translate("BLJHzQ-2136","About the program...");
            this.barButtonItem3.Id = 35;
            this.barButtonItem3.Name = "barButtonItem3";
            this.barButtonItem3.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem3_ItemClick_1);
            // 
            // barButtonItemDevDoc
            // 
            this.barButtonItemDevDoc.Caption = MultiLang.TR.Translate("BLJHyw-2135","Developer Documentation");
            this.barButtonItemDevDoc.Id = 35;
            this.barButtonItemDevDoc.Name = "barButtonItem3";
            this.barButtonItemDevDoc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem41_ItemClick_1);
            // 
            // connectorsBar
            // 
            this.connectorsBar.BarItemHorzIndent = 0;
            this.connectorsBar.BarItemVertIndent = 0;
            this.connectorsBar.BarName = "connectors";
            this.connectorsBar.DockCol = 2;
            this.connectorsBar.DockRow = 2;
            this.connectorsBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.connectorsBar.FloatLocation = new System.Drawing.Point(365, 229);
            this.connectorsBar.FloatSize = new System.Drawing.Size(66, 12);
            this.connectorsBar.Offset = 185;
            this.connectorsBar.OptionsBar.AllowQuickCustomization = false;
            this.connectorsBar.OptionsBar.DrawDragBorder = false;
            this.connectorsBar.Text = "Custom 5";
            // 
            // editBar
            // 
            this.editBar.BarName = "editBar";
            this.editBar.DockCol = 4;
            this.editBar.DockRow = 2;
            this.editBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.editBar.FloatLocation = new System.Drawing.Point(368, 232);
            this.editBar.OptionsBar.AllowQuickCustomization = false;
            this.editBar.OptionsBar.DrawDragBorder = false;
            this.editBar.Text = "Custom 6";
            // 
            // navigateBar
            // 
            this.navigateBar.BarName = "navigate";
            this.navigateBar.DockCol = 1;
            this.navigateBar.DockRow = 2;
            this.navigateBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.navigateBar.OptionsBar.AllowQuickCustomization = false;
            this.navigateBar.OptionsBar.DrawDragBorder = false;
            this.navigateBar.Text = "Navigate";
            // 
            // debugBar
            // 
            this.debugBar.BarName = "debug";
            this.debugBar.DockCol = 3;
            this.debugBar.DockRow = 2;
            this.debugBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.debugBar.FloatLocation = new System.Drawing.Point(500, 206);
            this.debugBar.OptionsBar.AllowQuickCustomization = false;
            this.debugBar.OptionsBar.DrawDragBorder = false;
            this.debugBar.Text = "Custom 8";
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.DockingOptions.ShowCloseButton = false;
            this.dockManager1.HiddenPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.keysPanel});
            List<DevExpress.XtraBars.Docking.DockPanel> panelList = new List<DockPanel>() { this.dockPanel2, this.actionsDockPanel, this.dockPanel1 };
            if (Settings.CurrentSettings.OpenAlgorithmInTab)
                panelList.Add(this.environmentDockPanel);
            this.dockManager1.RootPanels.AddRange(panelList.ToArray());
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar"});
            // 
            // keysPanel
            // 
            this.keysPanel.Controls.Add(this.dockPanel3_Container);
            this.keysPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.keysPanel.ID = new System.Guid("5f0dfc49-f827-49f4-82c8-3cc86f383d5c");
            this.keysPanel.Location = new System.Drawing.Point(3, 20);
            this.keysPanel.Name = "keysPanel";
            this.keysPanel.Options.ShowCloseButton = false;
            this.keysPanel.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.keysPanel.SavedIndex = 0;
            this.keysPanel.SavedParent = this.dockPanel2;
            this.keysPanel.SavedTabbed = true;
            this.keysPanel.Size = new System.Drawing.Size(842, 45);
            this.keysPanel.Text = MultiLang.TR.Translate("BLJHmA-2132","Keys");
            this.keysPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.keysControl1);
            this.dockPanel3_Container.Location = new System.Drawing.Point(0, 0);
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            this.dockPanel3_Container.Size = new System.Drawing.Size(842, 45);
            this.dockPanel3_Container.TabIndex = 0;
            // 
            // keysControl1
            // 
            this.keysControl1.AutoScroll = true;
            this.keysControl1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.keysControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.keysControl1.Location = new System.Drawing.Point(0, 0);
            this.keysControl1.Name = "keysControl1";
            this.keysControl1.Size = new System.Drawing.Size(842, 45);
            this.keysControl1.TabIndex = 0;
            // 
            // dockPanel2
            // 
            this.dockPanel2.Controls.Add(this.dockPanel2_Container);
            this.dockPanel2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanel2.FloatVertical = true;
            this.dockPanel2.ID = new System.Guid("c6e16387-5666-46fa-b8fa-3d02dc4b4239");
            this.dockPanel2.Location = new System.Drawing.Point(0, 402);
            this.dockPanel2.Name = "dockPanel2";
            this.dockPanel2.Options.ShowCloseButton = false;
            this.dockPanel2.Options.ShowMaximizeButton = false;
            this.dockPanel2.Size = new System.Drawing.Size(848, 115);
            this.dockPanel2.Text = MultiLang.TR.Translate("BLJHxA-2134", "Errors");
            this.dockPanel2.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            // 
            // actionsDockPanel
            // 
            this.actionsDockPanel.Text = MultiLang.TR.Translate("BMHcbA-2521", "Actions");
            this.actionsDockPanel.Options.ShowAutoHideButton = true;
            this.actionsDockPanel.Options.ShowCloseButton = false;
            this.actionsDockPanel.Options.ShowMaximizeButton = false;
            this.actionsDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.actionsDockPanel.ID = new Guid("{00000000-0000-0000-0000-000000000001}");
            this.actionsDockPanel.Name = "actionsDockPanel";
            this.actionsDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            this.actionsDockPanel.Controls.Add(this.actionsDockPanel_Container);
            // 
            // actionsDockPanel_Container
            // 
            this.actionsDockPanel_Container.Location = new System.Drawing.Point(3, 20);
            this.actionsDockPanel_Container.Name = "actionsDockPanel_Container";
            this.actionsDockPanel_Container.Size = new System.Drawing.Size(100, 100);
            this.actionsDockPanel_Container.TabIndex = 0;
            this.actionsDockPanel_Container.Visible = false;
            ActionsControl actionsCtrl = new Design.ActionsControl();
            actionsCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.actionsDockPanel_Container.Controls.Add(actionsCtrl);
            // 
            // environmentDockPanel
            // 
            this.environmentDockPanel.Text = MultiLang.TR.Translate("BLIKcA-1421", "Configuration");
            this.environmentDockPanel.Options.ShowAutoHideButton = true;
            this.environmentDockPanel.Options.ShowCloseButton = false;
            this.environmentDockPanel.Options.ShowMaximizeButton = false;
            this.environmentDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.environmentDockPanel.ID = new Guid("{A6A18469-D901-46A0-AD24-183F08944494}");
            this.environmentDockPanel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            this.environmentDockPanel.Name = "environmentDockPanel";
            this.environmentDockPanel.Size = new System.Drawing.Size(0, 0);
            this.environmentDockPanel.Enter += new EventHandler(this.EnvironmentDockPanel_Enter);
            this.environmentDockPanel.Leave += new EventHandler(this.EnvironmentDockPanel_Leave);
            this.environmentDockPanel.Controls.Add(this.environmentDockPanel_Container);
            // 
            // environmentDockPanel_Container
            // 
            this.environmentDockPanel_Container.Location = new System.Drawing.Point(3, 20);
            this.environmentDockPanel_Container.Name = "environmentDockPanel_Container";
            this.environmentDockPanel_Container.Size = new System.Drawing.Size(100, 100);
            this.environmentDockPanel_Container.TabIndex = 0;
            this.environmentDockPanel_Container.Visible = false;
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.errorsControl1);
            this.dockPanel2_Container.Location = new System.Drawing.Point(3, 20);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            this.dockPanel2_Container.Size = new System.Drawing.Size(842, 75);
            this.dockPanel2_Container.TabIndex = 0;
            this.dockPanel2_Container.Visible = false;
            // 
            // errorsControl1
            // 
            this.errorsControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorsControl1.Location = new System.Drawing.Point(0, 0);
            this.errorsControl1.Name = "errorsControl1";
            this.errorsControl1.Size = new System.Drawing.Size(842, 75);
            this.errorsControl1.TabIndex = 0;
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanel1.ID = new System.Guid("5e68be0f-0a99-4ed3-8b7c-5bf0103d9af5");
            this.dockPanel1.Location = new System.Drawing.Point(0, 48);
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Options.ShowCloseButton = false;
            this.dockPanel1.Options.ShowMaximizeButton = false;
            this.dockPanel1.Size = new System.Drawing.Size(656, 354);
            this.dockPanel1.Text = MultiLang.TR.Translate("BLJH9Q-2139", "Features");
            this.dockPanel1.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Location = new System.Drawing.Point(3, 20);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            this.dockPanel1_Container.Size = new System.Drawing.Size(310, 331);
            this.dockPanel1_Container.TabIndex = 0;
            this.dockPanel1_Container.Visible = false;
            // 
            // environmentControl1
            // 
            this.environmentControl1.ConnectedToServer = false;
            this.environmentControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.environmentControl1.Location = new System.Drawing.Point(0, 0);
            this.environmentControl1.Name = "environmentControl1";
            this.environmentControl1.ShowConnectors = true;
            this.environmentControl1.ShowDocumnets = true;
            this.environmentControl1.ShowEnvrSettings = true;
            this.environmentControl1.ShowLabels = true;
            this.environmentControl1.ShowPallets = true;
            this.environmentControl1.ShowPrinters = true;
            this.environmentControl1.ShowUsers = true;
            this.environmentControl1.ShowWarehouses = true;
            this.environmentControl1.Size = new System.Drawing.Size(310, 331);
            this.environmentControl1.TabIndex = 0;
            this.environmentControl1.Visible = false;
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "barButtonItem1";
            this.barButtonItem1.Id = 4;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "barButtonItem2";
            this.barButtonItem2.GroupIndex = 1;
            this.barButtonItem2.Id = 5;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // xtraTabbedMdiManager
            // 
            this.xtraTabbedMdiManager.HeaderButtons = ((DevExpress.XtraTab.TabButtons)(((DevExpress.XtraTab.TabButtons.Prev | DevExpress.XtraTab.TabButtons.Next) 
            | DevExpress.XtraTab.TabButtons.Close)));
            this.xtraTabbedMdiManager.MdiParent = this;
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // barButtonItem10
            // 
            this.barButtonItem10.Caption = MultiLang.TR.Translate("BLJIHg-2142","Save");
            this.barButtonItem10.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem10.Glyph")));
            this.barButtonItem10.Hint = MultiLang.TR.Translate("BLIKaw-1399","Save");
            this.barButtonItem10.Id = 17;
            this.barButtonItem10.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S))));
            this.barButtonItem10.Name = "barButtonItem10";
            // 
            // barButtonItem11
            // 
            this.barButtonItem11.Caption = MultiLang.TR.Translate("BLJIHg-2142","Save");
            this.barButtonItem11.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem11.Glyph")));
            this.barButtonItem11.Hint = MultiLang.TR.Translate("BLIKaw-1399","Save");
            this.barButtonItem11.Id = 17;
            this.barButtonItem11.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S))));
            this.barButtonItem11.Name = "barButtonItem11";
            // 
            // saveButtonItem
            // 
            this.saveButtonItem.Caption = MultiLang.TR.Translate("BLJIHg-2142","Save");
            this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
            this.saveButtonItem.Hint = MultiLang.TR.Translate("BLIKaw-1399","Save");
            this.saveButtonItem.Id = 17;
            this.saveButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S))));
            this.saveButtonItem.Name = "saveButtonItem";
            this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveButtonItem_ItemClick);
            // 
            // impexpSubItem
            // 
            this.impexpSubItem.Caption = MultiLang.TR.Translate("BLJIHA-2141","Import/Export");
            this.impexpSubItem.AddItems(new BarItem[] { this.downLoadButtonItem, this.uploadButtonItem, this.saveToArchiveButtonItem });
            // 
            // barButtonItem4
            // 
            this.barButtonItem4.Caption = MultiLang.TR.Translate("BLJIGg-2140","Upload to the server...");
            this.barButtonItem4.Glyph = ((System.Drawing.Image)(resources.GetObject("barButtonItem4.Glyph")));
            this.barButtonItem4.Hint = MultiLang.TR.Translate("BLJIGg-2140","Upload to the server...");
            this.barButtonItem4.Id = 32;
            this.barButtonItem4.Name = "barButtonItem4";
            // 
            // EditorMainForm
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(1128, 780);
            this.Controls.Add(this.dockPanel1);
            this.Controls.Add(this.dockPanel2);
            this.Controls.Add(this.actionsDockPanel);
            if (Settings.CurrentSettings.OpenAlgorithmInTab)
                this.Controls.Add(this.environmentDockPanel);
            this.barDockControlLeft.Visible = false;
            this.barDockControlRight.Visible = false;
            this.barDockControlBottom.Visible = false;
            this.barDockControlTop.Visible = false;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.IsMdiContainer = true;
            this.Name = "EditorMainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.keysPanel.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            this.dockPanel2.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.actionsDockPanel.ResumeLayout(false);
            this.actionsDockPanel_Container.ResumeLayout(false);
            this.environmentDockPanel.ResumeLayout(false);
            this.environmentDockPanel_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabbedMdiManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
