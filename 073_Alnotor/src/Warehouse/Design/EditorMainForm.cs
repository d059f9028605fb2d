/*
 * The main window of a DevExpress-based editor for warehouse configuration. Each public
 * constructor first runs the private one, which sets up the UI thread context, a 30-second
 * memory-trim timer, the look and feel, icons, toolbars and a CommandsManager that links the bars
 * to the configuration tree control. The connector constructor then attaches a given
 * StorageConnector. The settings constructor instead builds a connector from the current settings,
 * using either an app id or a named data source. The Show* properties keep the tree control and
 * Settings.CurrentSettings in step, and closing is cancelled when CloseOpenedMdiForm returns
 * false.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Collections;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTabbedMdi;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Com.Design;
using Alnotor.Warehouse.Com.Security;

namespace Alnotor.Warehouse.Design
{
    public partial class EditorMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Debug targets that the public debugDevice field can select.
        /// </summary>
        public enum DebugDevice
        {
            WinClient,
            Phantom,
            ActiveSync,
            Device
        }

        /// <summary>
        /// Starts at WinClient until other code changes it.
        /// </summary>
        public DebugDevice debugDevice = DebugDevice.WinClient;

        #region P/Invoke

        /// <summary>
        /// Win32 call that sets the process working-set limits; ReduceMemory passes -1 for both
        /// limits, which asks Windows to trim the working set as far as it can.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern bool SetProcessWorkingSetSize(IntPtr handle, int minimumWorkingSetSize, int maximumWorkingSetSize);

        /// <summary>
        /// Raw Win32 SendMessage that takes int parameters; the return value is whatever result the
        /// target window produces for the message.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd,	// handle to window
            int msg,	    // message
            int wParam,	// first message parameter
            int lParam  // second message parameter
            );
        #endregion

        /// <summary>
        /// Used only by InitCurrentDataSource, which looks up an app by the path of a data source
        /// named "AppId".
        /// </summary>
        private Infrastructure.AppsManager appsManager = new Infrastructure.AppsManager();

        /// <summary>
        /// Holds all the shared setup and runs through this() before the body of each public
        /// constructor, so every argument check there happens after the whole window has been
        /// built.
        /// </summary>
        private EditorMainForm()
        {
            //Иначе диагностика глючит через раз)
            if (System.Threading.SynchronizationContext.Current == null)
                System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

            // Keeps the UI thread's context in the internal Sc field, so work done on other
            // threads, such as timer or diagnostic callbacks, can be posted back to the window's
            // thread.
            this.Sc = System.Threading.SynchronizationContext.Current;

            // Due time 0 means the first trim runs at once, then every 30 * 1000 = 30,000 ms on a
            // thread-pool thread; Dispose stops it.
            reduceMemoryTimer = new System.Threading.Timer(new TimerCallback(ReduceMemory), null, 0, 30 * 1000);

            // The XP theme is switched off first so that the Flat style set on the next line is
            // the one that takes effect.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.UseWindowsXPTheme = false;
            DevExpress.LookAndFeel.UserLookAndFeel.Default.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat; //снова перебиваем настройку девэкспресс

            // Controls that don't set their own font inherit this system message-box font.
            this.Font = SystemFonts.MessageBoxFont;

            InitializeComponent();
            // Runs after InitializeComponent, so the translated title and the admin icon are the
            // ones that stay on the form.
            InitializecomponentLocalization();

            InitializeManual();

            connectButton.Glyph = new Icon(typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.Подключиться к серверу.ico")).ToBitmap();
            disconnectButton.Glyph = new Icon(typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.Отключиться от сервера.ico")).ToBitmap();
            findButton.Glyph = new Icon(typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.Поиск.ico")).ToBitmap();
            // These two items reuse the connect and disconnect glyphs instead of loading icons of
            // their own.
            barButtonItem7.Glyph = connectButton.Glyph;
            saveAsButtonItem.Glyph = disconnectButton.Glyph;

            // BeginInit/EndInit groups the image-list and F10 changes into one update; with
            // UseF10KeyForMenu false, F10 no longer activates the main menu.
            barManager.BeginInit();
            barManager.Images = ImagesLookup.ImageStorage.ImageList;
            barManager.UseF10KeyForMenu = false;
            barManager.EndInit();

            // Built after barManager.Images is set, and it must exist before the RegisterCommand,
            // ConnectToHost and SetCommandsManager calls below.
            commandsManager = new CommandsManager(barManager,
                mainToolBar,
                itemToolBar,
                connectorsBar,
                editBar,
                navigateBar,
                debugBar,
                actionsToolBar,
                debugSubItem,
                ImagesLookup.ImageStorage);

            errorsControl1.ShowError += new ConfigErrors.ConfigErrorEventHandler(errorsControl1_ShowError);
            // The Tag lets a click on the button be traced back to its command; the file variant
            // of the save button goes through a separate registration.
            saveItemButtonItem.Tag = Commands.SaveItem;
            commandsManager.RegisterCommand(Commands.SaveItem, saveItemButtonItem);
            commandsManager.RegisterSaveItemButton(saveItemButtonItemFile);
            // The configuration tree's commands go to the window's bars, and its host knows the window (as the compare window joins its own).
            environmentControl1.EnvironmentHost.MainForm = this;
            // An edit in the tree is an unsaved change of the window (the title's star, the question on leaving).
            environmentControl1.Changed += delegate { changed = true; SetWindowText(); };
            // A property set in the Features panel (the property grid) is an edit of the tree's selected node.
            MainPropertyGrid.PropertyValueChanged += environmentControl1.propertyGrid_PropertyValueChanged;
            // The tree's pages (users, groups, products, ...) are shown as the window's tabs.
            environmentControl1.ShowFormPage += environmentControl1_ShowFormPage;
            // Links the manager to the tree's host and tree list so that commands act on the
            // tree's current state.
            commandsManager.ConnectToHost(environmentControl1.EnvironmentHost, environmentControl1.TreeList);
            environmentControl1.SetCommandsManager(commandsManager);
            // These static fields make both save buttons reachable through Commands by code that
            // holds no reference to this window.
            Commands.SaveItemButtonFile = this.saveItemButtonItemFile;
            Commands.SaveItemButton = this.saveItemButtonItem;
            SetToolBars();

            LoadInvokeInfo("");
            // docsItem stays hidden from here on, so the AllowEditContent getter reports false
            // unless other code shows it again.
            docsItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            productsItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            unitsButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;

            // LoadLayout returns false, so layoutLoaded is false, and the first OnActivated call
            // docks the debug panels into dockPanel2's tab group.
            layoutLoaded = LoadLayout();
            RestorePanelSize();

            EnabledConnectButton(true);

            // A window saved as minimized would open with nothing visible, so it is opened
            // maximized instead.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Maximized;
            }
            // Subscribed last, so closing is only checked once the window has been fully built.
            this.FormClosing += new FormClosingEventHandler(EditorMainForm_FormClosing);
        }

        /// <summary>
        /// Leaves a cancellation made by an earlier handler alone; otherwise it cancels the close
        /// when CloseOpenedMdiForm returns false.
        /// </summary>
        void EditorMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!e.Cancel)
                e.Cancel = !CloseOpenedMdiForm();
        }

        /// <summary>
        /// Makes the panel visible and adds it as a tab beside parentPanel; if either panel is null
        /// it does nothing.
        /// </summary>
        private void PanelDockAsTab(DockPanel panel, DockPanel parentPanel)
        {
            if (panel == null || parentPanel == null)
                return;
            SetVisiblePanel(panel, true, false);

            // If both panels already share the same parent tab container, the panel is already in
            // that group and docking it again is skipped.
            if(panel.ParentPanel != null && panel.ParentPanel == parentPanel.ParentPanel)
                return;
            
            panel.DockAsTab(parentPanel);
        }

        /// <summary>
        /// Groups the session, stack, evaluate and operation panels as tabs with dockPanel2; the
        /// last line sets the title of dockPanel2.ParentPanel, the tab container these calls place
        /// it in.
        /// </summary>
        private void dockPanel2DockAsTab()
        {
            PanelDockAsTab(debugSessionDockPanel, dockPanel2);
            PanelDockAsTab(debugStackDockPanel, dockPanel2);
            PanelDockAsTab(_dpEvaluate, dockPanel2);
            PanelDockAsTab(operationDockPanel, dockPanel2);
            dockPanel2.ParentPanel.Text = "dockPanel2.ParentPanel";
        }

        /// <summary>
        /// Makes sure the default panel grouping runs only on the window's first activation.
        /// </summary>
        bool firstActivate = true;
        protected override void OnActivated(EventArgs e)
        {
            if (firstActivate)
            {
                firstActivate = false;

                // The default grouping is applied only when no saved layout was loaded, so it
                // never overrides a restored layout.
                if (!layoutLoaded)
                    dockPanel2DockAsTab();
            }

            base.OnActivated(e);

        }

        /// <summary>
        /// A single static grid shared by every instance, created hidden on first access with
        /// categorized, alphabetical sorting; the constructor routes its value changes to the tree.
        /// </summary>
        public static EnvPropertyGrid MainPropertyGrid
        {
            get
            {
                if (mainPropertyGrid == null)
                {
                    mainPropertyGrid = new EnvPropertyGrid();
                    mainPropertyGrid.PropertySort = PropertySort.CategorizedAlphabetical;
                    mainPropertyGrid.Visible = false;
                    mainPropertyGrid.Font = SystemFonts.MessageBoxFont;

                }
                return mainPropertyGrid;
            }
        }

        /// <summary>
        /// Runs on the timer thread with a null state. It forces a full collection, waits for
        /// finalizers so that their objects can also be freed, then on NT-family systems trims the
        /// working set.
        /// </summary>
        void ReduceMemory(object state)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
        }

        bool layoutLoaded = false;

        /// <summary>
        /// Ignores filePath and always returns false, so the constructor treats the layout as not
        /// loaded.
        /// </summary>
        private bool LoadLayout(string filePath = "")
        {
            return false;
        }

        /// <summary>
        /// Puts six bars on dock row 1 with no vertical indent, in this order: main (column 0),
        /// navigate (1), connectors (2), debug (3), edit (4) and item (5).
        /// </summary>
        private void SetToolBars()
        {
            mainToolBar.DockRow = 1;
            mainToolBar.DockCol = 0;
            mainToolBar.BarItemVertIndent = 0;
            navigateBar.DockRow = 1;
            navigateBar.DockCol = 1;
            navigateBar.BarItemVertIndent = 0;
            connectorsBar.DockRow = 1;
            connectorsBar.DockCol = 2;
            connectorsBar.BarItemVertIndent = 0;
            debugBar.DockRow = 1;
            debugBar.DockCol = 3;
            debugBar.BarItemVertIndent = 0;
            editBar.DockRow = 1;
            editBar.DockCol = 4;
            editBar.BarItemVertIndent = 0;
            itemToolBar.DockRow = 1;
            itemToolBar.DockCol = 5;
            itemToolBar.BarItemVertIndent = 0;
        }

        /// <summary>
        /// Lists every non-abstract subclass of Alnotor.Warehouse.Action that carries
        /// DisplayTypeNameAttribute in any loaded assembly, sorted, as buttons on the actions
        /// toolbar.
        /// </summary>
        private void FillActionsToolBar()
        {
            Assembly[] arrAssembly = AppDomain.CurrentDomain.GetAssemblies();
            ArrayList arrTypes = new ArrayList();
            Type tBase = typeof(Alnotor.Warehouse.Action);

            foreach (Assembly assembly in arrAssembly)
            {
                Type[] types;
                // GetTypes throws ReflectionTypeLoadException when some types can't load; e.Types
                // still holds the types that did load, with nulls where loading failed.
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }

                for (int j = 0; j < types.Length; j++)
                {
                    Type type = types[j];
                    // Skips the null entries left in the array by the partial load above.
                    if (type == null)
                        continue;

                    // IsAssignableFrom is also true for tBase itself, so the base type is excluded
                    // separately on the next lines.
                    if ((tBase.IsAssignableFrom(type)) && (!type.IsAbstract))
                    {
                        if (type == tBase)
                            continue;

                        // Passing false means the attribute must be declared on the type itself; a
                        // subclass of an attributed action is not listed unless it carries the
                        // attribute too.
                        object[] customAttributes = type.GetCustomAttributes(typeof(DisplayTypeNameAttribute), false);
                        if (customAttributes == null || customAttributes.Length == 0)
                            continue;

                        arrTypes.Add(new TypeItem(type));
                    }
                }
            }

            // ArrayList.Sort orders the items by TypeItem's own comparison and fails if TypeItem
            // can't compare itself.
            arrTypes.Sort();

            foreach (TypeItem item in arrTypes)
            {
                // -1 means the button has no glyph when there is no image storage, no icon name,
                // or no index for that name.
                int imageIndex = -1;
                if (ImagesLookup.ImageStorage != null)
                {
                    string iconName = item.GetIconName();
                    if (iconName != null)
                        imageIndex = ImagesLookup.ImageStorage.GetImageIndex(iconName);
                }

                BarButtonItem bbi = new BarButtonItem();
                bbi.Hint = item.name;
                bbi.ImageIndex = imageIndex;
                // The Tag keeps the TypeItem so that whoever handles the button can find the
                // action type behind it.
                bbi.Tag = item;
                bbi.Caption = item.name;
                bbi.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                actionsToolBar.AddItem(bbi);
            }
        }

        private void SaveLayout(string filePath = "")
        {
            //Чтоб не сохранять пустые дочерние панели...
            List<DockPanel> _panels = new List<DockPanel>();
            // Removal is done in a second loop because removing panels while indexing RootPanels
            // would shift the indexes still to be read.
            for (int i = 0; i < dockManager1.RootPanels.Count; i++)
            {
                if (dockManager1.RootPanels[i].Name == "DockPanel" && dockManager1.RootPanels[i].ActiveChild == null)
                {
                    _panels.Add(dockManager1.RootPanels[i]);
                }
            }
            foreach (DockPanel panel in _panels)
            {
                dockManager1.RemovePanel(panel);
            }

            // An empty filePath means the default file, so "" becomes Combine(data directory,
            // "panels.xml"). Any save error is swallowed, but the empty panels removed above stay
            // removed.
            try
            {
                String layoutPath = String.IsNullOrEmpty(filePath) ?
                    System.IO.Path.Combine(Infrastructure.FolderInfo.GetPlatformControlPanelDataDir(), "panels.xml") :
                    filePath;
                dockManager1.SaveToXml(layoutPath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get current environment host 
        /// </summary>
        public EnvironmentHost EnvironmentHost
        {
            get
            {
                return this.environmentControl1.EnvironmentHost;
            }
        }

        /// <summary>
        /// Translates the title by key, with the given fallback text, and stores it both in
        /// windowsText and in the static formText before showing it; the icon comes from an
        /// embedded resource.
        /// </summary>
        void InitializecomponentLocalization()
        {
            windowsText = MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel");
            EditorMainForm.formText = this.windowsText;
            base.Text = EditorMainForm.formText;
            System.IO.Stream stream = typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
            this.Icon = new System.Drawing.Icon(stream);
        }

        internal DockPanel KeysPanel
        {
            get { return this.keysPanel; }
        }

        internal DockPanel ActionsPanel
        {
            get { return this.actionsDockPanel; }
        }

        internal KeysControl KeysControl
        {
            get { return this.keysControl1; }
        }

        internal CommandsManager CommandsManager
        {
            get { return commandsManager; }
        }

        /// <summary>
        /// Runs the full private setup first, then rejects a null connector. It uses fresh default
        /// Settings rather than loaded ones and a sizable tool-window border.
        /// </summary>
        public EditorMainForm(StorageConnector connector)
            : this()
        {
            if (connector == null)
                throw new ArgumentNullException("connector");

            runWithConnector = true;
            this.connector = connector;
            this.environmentControl1.SetStorageConnector(this.connector);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Settings.SetSettings(new Settings());
            LoadPanelAddins(this.connector);
        }

        /// <summary>
        /// Installs the given settings as the current ones before InitCurrentDataSource reads them,
        /// so the order of these two calls matters.
        /// </summary>
        public EditorMainForm(Settings settings)
            : this()
        {
            if (settings == null)
                throw new ArgumentNullException("settings");

            Settings.SetSettings(settings);
            InitCurrentDataSource();
        }

        /// <summary>
        /// Marks outgoing client headers as "Panel". An AppId in the settings takes precedence;
        /// otherwise the current data storage is looked up by name, and if it is empty or not
        /// found, connector stays null and no add-ins are loaded.
        /// </summary>
        private void InitCurrentDataSource()
        {
            Alnotor.Security.DefaultClientAuthenticate.GeneralHeadersValue["ClientType"] = "Panel";
            connector = null;
            Settings settings = Settings.CurrentSettings;
            if (!string.IsNullOrEmpty(settings.AppId))
            {
                connector = new StorageConnector(false);
                connector.IsControlPanel = true;
                connector.SelectCurrentApp(settings.AppId);
                environmentControl1.SetStorageConnector(connector);
                LoadPanelAddins(connector);
            }
            else 
            {
                if (string.IsNullOrEmpty(settings.CurrentDataStorage))
                    return;
                DataSource dataSource = settings.DataSources.FindByName(settings.CurrentDataStorage);
                if (dataSource == null)
                    return;
                
                try
                {
                    // The data source's Name picks the connection type: "AppId" treats Path as an
                    // app id and "Server" treats it as a server address. For "Folder", connector
                    // is whatever OpenFromFolder leaves in the field; any other name passes a null
                    // connector on.
                    if (dataSource.Name == "AppId")
                    {
                        Infrastructure.AppInstance app = appsManager.FindById(dataSource.Path);
                        connector = new StorageConnector(false);
                        connector.IsControlPanel = true;
                        connector.SelectCurrentApp(dataSource.Path);
                    }
                    else if (dataSource.Name == "Server")
                    {
                        connector = new StorageConnector(dataSource.Path, false);
                    }
                    else if (dataSource.Name == "Folder")
                    {
                        OpenFromFolder(dataSource.Path);
                    }
                
                    environmentControl1.SetStorageConnector(connector);
                    LoadPanelAddins(connector);
                }
                catch (Exception e)
                {
                    Alnotor.Log.Write(e);
                }
            }
        }

        /// <summary>
        /// False when there is no connector; otherwise the ServerMode flag from the connector's
        /// current app settings.
        /// </summary>
        public bool ConnectedToServer
        {
            get
            {
                if (connector == null)
                    return false;

                return connector.CurrentAppSettings.ServerMode;
            }
        }

        /// <summary>
        /// Each Show* property reads from the tree control, and its setter writes both the control
        /// and Settings.CurrentSettings, so the choice is kept in the current settings as well as
        /// applied.
        /// </summary>
        public bool ShowEnvrSettings
        {
            get
            {
                return this.environmentControl1.ShowEnvrSettings;
            }
            set
            {
                this.environmentControl1.ShowEnvrSettings = value;
                Settings.CurrentSettings.ShowEnvrSettings = value;
            }
        }

        public bool ShowDocuments
        {
            get
            {
                return this.environmentControl1.ShowDocumnets;
            }
            set
            {
                this.environmentControl1.ShowDocumnets = value;
                Settings.CurrentSettings.ShowDocuments = value;
            }
        }

        public bool ShowWarehouses
        {
            get
            {
                return this.environmentControl1.ShowWarehouses;
            }
            set
            {
                this.environmentControl1.ShowWarehouses = value;
                Settings.CurrentSettings.ShowWarehouses = value;
            }
        }

        public bool ShowUsers
        {
            get
            {
                return this.environmentControl1.ShowUsers;
            }
            set
            {
                this.environmentControl1.ShowUsers = value;
                Settings.CurrentSettings.ShowUsers = value;
            }
        }

        public bool ShowPallets
        {
            get
            {
                return this.environmentControl1.ShowPallets;
            }
            set
            {
                this.environmentControl1.ShowPallets = value;
                Settings.CurrentSettings.ShowPallets = value;
            }
        }

        public bool ShowPrinters
        {
            get
            {
                return this.environmentControl1.ShowPrinters;
            }
            set
            {
                this.environmentControl1.ShowPrinters = value;
                Settings.CurrentSettings.ShowPrinters = value;
            }
        }

        public bool ShowLabels
        {
            get
            {
                return this.environmentControl1.ShowLabels;
            }
            set
            {
                this.environmentControl1.ShowLabels = value;
                Settings.CurrentSettings.ShowLabels = value;
            }
        }

        public bool ShowConnectors
        {
            get
            {
                return this.environmentControl1.ShowConnectors;
            }
            set
            {
                this.environmentControl1.ShowConnectors = value;
                Settings.CurrentSettings.ShowConnectors = value;
            }
        }

        /// <summary>
        /// The getter checks only settingsButtonItem; the setter shows or hides it together with
        /// the service submenu.
        /// </summary>
        public bool AllowEditSettings
        {
            get
            {
                return this.settingsButtonItem.Visibility != DevExpress.XtraBars.BarItemVisibility.Never;
            }
            set
            {
                if (value)
                {
                    this.settingsButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    this.serviceBarSubItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.settingsButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    this.serviceBarSubItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        /// <summary>
        /// The getter checks only the connect button; the setter shows or hides the connect and
        /// disconnect buttons together.
        /// </summary>
        public bool AllowConnect
        {
            get
            {
                return this.connectButton.Visibility != DevExpress.XtraBars.BarItemVisibility.Never;
            }
            set
            {
                if (value)
                {
                    this.connectButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    this.disconnectButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.connectButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    this.disconnectButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }

        /// <summary>
        /// The setter shows or hides the upload and download menu items together.
        /// </summary>
        public bool AllowDownload
        {
            get
            {
                return this.uploadToolBarItem.Visibility != DevExpress.XtraBars.BarItemVisibility.Never;
            }
            set
            {
                if (value)
                {
                    this.uploadButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                    this.downLoadButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                }
                else
                {
                    this.uploadButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    this.downLoadButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                }
            }
        }
        public bool AllowEditContent
        {
            get
            {
                // Reports whether docsItem is visible, which the constructor turns off.
                return this.docsItem.Visibility != DevExpress.XtraBars.BarItemVisibility.Never;
            }
            set
            {
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (reduceMemoryTimer != null)
                {
                    reduceMemoryTimer.Dispose();
                    reduceMemoryTimer = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The actions toolbar is always hidden, and the main menu and main toolbar are always
        /// shown; every other bar follows visible.
        /// </summary>
        private void SetVisibleBars(bool visible)
        {
            foreach (Bar bar in barManager.Bars)
            {
                if (bar == actionsToolBar)
                    bar.Visible = false;
                else if (bar == mainMenu)
                    bar.Visible = true;
                else if (bar == mainToolBar)
                    bar.Visible = true;
                else
                    bar.Visible = visible;
            }
            // Выключаем прямые кнопки перехода
            if (!visible && mainToolBar.LinksPersistInfo != null)
                foreach (LinkPersistInfo linkInfo in mainToolBar.LinksPersistInfo)
                    linkInfo.Item.Enabled = false;

            // The configuration check and all three save buttons follow visible, so nothing can be
            // saved while the bars are hidden.
            checkConfigButtonItem.Enabled = visible;
            this.saveItemButtonItem.Enabled = visible;
            this.saveItemButtonItemFile.Enabled = visible;
            this.saveAllButtonItem.Enabled = visible;
        }

        #region Преферред Методы

        /// <summary>
        /// Created in the constructor and released in Dispose.
        /// </summary>
        System.Threading.Timer reduceMemoryTimer = null;
        Form envControlForm = null;
        /// <summary>
        /// The UI thread context captured in the constructor, internal so other classes can post
        /// work back to the window's thread.
        /// </summary>
        internal SynchronizationContext Sc;


        #endregion


        #region Переменные

        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Bar mainToolBar;
        private DevExpress.XtraBars.Bar actionsToolBar;
        private DevExpress.XtraBars.Bar itemToolBar;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private bool dockPanel2DockAsTabCalled = false;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarSubItem barSubItem2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem10;
        private DevExpress.XtraBars.BarButtonItem barButtonItem11;
        private DevExpress.XtraBars.BarButtonItem barButtonItem14;
        private DevExpress.XtraBars.BarButtonItem saveAsButtonItem;
        private DevExpress.XtraBars.BarButtonItem findButtonItem;
        private DevExpress.XtraBars.BarButtonItem cleanConfButtonItem;
        private DevExpress.XtraBars.BarButtonItem settingsButtonItem;
        private DevExpress.XtraBars.Bar mainMenu;
        private DevExpress.XtraBars.BarButtonItem uploadButtonItem;
        private DevExpress.XtraBars.BarButtonItem downLoadButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveToArchiveButtonItem;
        private DevExpress.XtraBars.BarButtonItem downloadToolBarItem;
        private DevExpress.XtraBars.BarButtonItem uploadToolBarItem;
        private DevExpress.XtraBars.BarSubItem serviceBarSubItem;
        private DevExpress.XtraBars.BarSubItem compareConfigSubItem;
        private DevExpress.XtraBars.BarSubItem impexpSubItem;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDevDoc;
        private DevExpress.XtraBars.BarButtonItem connectButton;
        private DevExpress.XtraBars.BarButtonItem disconnectButton;
        private DevExpress.XtraBars.BarButtonItem findButton;
        private DevExpress.XtraBars.BarButtonItem performanceMeasurementButton;
        private DevExpress.XtraBars.Bar connectorsBar;
        private DevExpress.XtraBars.BarButtonItem saveAllButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveItemButtonItemFile;
        private System.ComponentModel.IContainer components;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem newButtonItem;
        private BarButtonItem checkConfigButtonItem;
        private DockPanel dockPanel2;
        private DockPanel actionsDockPanel;
        private ControlContainer actionsDockPanel_Container;
        private DockPanel environmentDockPanel;
        private ControlContainer environmentDockPanel_Container;
        private ControlContainer dockPanel2_Container;
        private BarButtonItem docsItem;
        private BarButtonItem productsItem;
        /// <summary>
        /// The configuration tree control; it is internal so the Show* properties and other classes
        /// can reach it.
        /// </summary>
        internal EnvironmentControl environmentControl1;
        private ConfigErrors.ErrorsControl errorsControl1;
        private BarButtonItem unitsButtonItem;
        private Bar editBar;
        private Bar navigateBar;
        private Bar debugBar;
        private DockPanel keysPanel;
        private ControlContainer dockPanel3_Container;
        private KeysControl keysControl1;
        private BarButtonItem refreshButtonItem;
        private BarButtonItem terminalLogButtonItem;
        private BarButtonItem documentButtonItem;
        private BarButtonItem sessionButtonItem;
        private BarButtonItem watchButtonItem;
        private BarSubItem debugSubItem;
        private BarButtonItem keysButtonItem;
        private BarButtonItem saveItemButtonItem;
        private BarButtonItem saveButtonItem;
        private BarButtonItem terminalButtonItem;
        private BarButtonItem deviceInfoButtonItem;
        private BarButtonItem barButtonItem4;
        private BarButtonItem clientUpdateButtonItem;
        private BarSubItem sendSubItem;
        private BarButtonItem mailButtonItem;
        private BarButtonItem archiveButtonItem;
        private BarButtonItem stackButtonItem;
        private BarButtonItem uploadToTerminalToolBarItem;
        private BarButtonItem uploadToTerminalItem;
        private BarSubItem selectDebugDeviceItem;
        private BarButtonItem winClientItem;
        private BarButtonItem activeSyncDeviceItem;
        private BarButtonItem serverDevicesItem;
        private DockPanel debugLogDockPanel;
        private DockPanel debugStackDockPanel;
        private DockPanel debugSessionDockPanel;
        private DockPanel _dpEvaluate;
        private DockPanel operationDockPanel;
        private ControlContainer Operation_Container;
        #endregion

        #region Поля дэкскриптора

        Alnotor.Warehouse.Environment environment;
        PrintersBook printers = null;
        CashRegistersBook cashRegisters = null;
        StorageConnector connector = null;
        PalletsBook pallets = null;
        LabelTemplateCollection labels = null;
        ServerEvents serverEvents = null;
        ServerTasks serverTasks = null;
        ServerEvents.InvokeInfoCollection invokeInfo = null;
        Authorization autorization = null;

        bool runWithConnector = false;
        bool isDiagnisticsStarted = false;
        internal bool panellsVisible = false;

        PanelsSizeSetting panelsSizeSetting;

        System.Action afterVisible = null;

        string windowsText = String.Empty;

        Alnotor.Warehouse.Com.Security.UserAuthOnSessionForm _clientAuth = null;
        #endregion



        bool isNew = false;
        bool isOpenEmpty = false;
        internal bool closeFormsWithOutQuery = false;
        /// <summary>
        /// Set to true by the tree control's Changed event, which also refreshes the window title.
        /// </summary>
        bool changed = false;


        #region Код Редактора

        /// <summary>
        /// Built once in the constructor, then shared with the tree control through
        /// SetCommandsManager and exposed through the CommandsManager property.
        /// </summary>
        private CommandsManager commandsManager;

        #endregion
    }
}
