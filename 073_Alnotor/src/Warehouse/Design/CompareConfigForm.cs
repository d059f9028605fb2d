/*
 * Loads two warehouse configurations side by side and colours the tree nodes that differ or exist
 * on one side only. The left side is the editable target and the right side is the source. OnLoad
 * builds both sides, either from the editor's environment plus a server app or folder, or from two
 * file or folder paths. CompareConfigs then walks both trees level by level, pairs children by
 * runtime type and display text, and records the pairs in complianceNode and the changed and added
 * sets; these sets drive the cell painting, the mirrored selection and the NodeFormConfComparer
 * list used to step through differences. Copy, replace and diff-save actions change only the left
 * side and then rerun CompareConfigs, because every stored pairing is stale after a tree edit.
 * Closing the form writes the left side back to the first path, or hands it to the editor form
 * together with the set of touched objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Alnotor.Warehouse;
using System.IO;
using Alnotor.Warehouse.Design;
using DevExpress.XtraTreeList;
using Special.CommonClasses;
using System.Reflection;
using System.Drawing;
using System.Drawing.Drawing2D;
using Alnotor.Infrastructure;
using DevExpress.XtraTreeList.Nodes;
using Diff.Net;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using System.Xml;
using Alnotor.DataCollection.DataAccess;
using DevExpress.XtraBars.Docking;

namespace Alnotor.Warehouse.Design
{
    ///<summary>Форма сравнения конфигураций</summary>
    public class CompareConfigForm : Form
    {
        /// <summary>
        /// Used only by InitCurrentDataSource when the current data source is an app id; Open
        /// creates its own manager instead.
        /// </summary>
        AppsManager appsManager = new AppsManager();

        /// <summary>
        /// The backing field is null when the form is built from two paths, so nothing in that mode
        /// may rely on it.
        /// </summary>
        internal EditorMainForm EditorMainForm
        {
            get { return editorMainForm; }
        }
        /// <summary>
        /// Filled by SelectAppAndConnect through its ref argument when a side is loaded from a
        /// server app. They stay null for sides built from the editor, a folder or a file.
        /// </summary>
        private StorageConnector connector1;
        private StorageConnector connector2;
        /// <summary>
        /// Left tree: the target that every copy, replace and save acts on. environmentControl2 is
        /// the right tree that objects are taken from.
        /// </summary>
        EnvironmentControl environmentControl1;
        EnvironmentControl environmentControl2;
        /// <summary>
        /// The editor's own environment control. When it is set, the left side is built from its
        /// environment, and a modified comparison is pushed back through RecalcEnvironment on
        /// close.
        /// </summary>
        EnvironmentControl parentEnvironmentControl;

        EditorMainForm editorMainForm;

        /// <summary>
        /// Set by the copy, replace and diff-save paths. The close handler reads it to decide
        /// whether anything must be saved or sent back to the editor.
        /// </summary>
        bool isModified;
        
        /// <summary>
        /// Writes a field or property, public or not, by name through reflection. Passing a Type as
        /// obj targets a static member of that type with a null instance; any other object targets
        /// its own instance member. For example, SetInvoke(typeof(EditorMainForm),
        /// "mainPropertyGrid", null) clears the static grid member that CreatePropertyPanel resets
        /// and the close handler restores.
        /// </summary>
        private void SetInvoke(Object obj, String Name, Object value)
        {
            Type type = null;
            BindingFlags flags = BindingFlags.Instance;
            if (obj is Type)
            {
                type = (Type)obj;
                obj = null;
                flags = BindingFlags.Static;
            }
            else
            {
                type = obj.GetType();
            }

            // SetField and SetProperty are both given, so the same call works whether the named
            // member is a field or a property.
            flags |= BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetField | BindingFlags.SetProperty;
            type.InvokeMember(Name, flags, null, obj, new object[]{value});
        }

        /// <summary>
        /// Only retitles the form when the host's grid is not the given one; nothing is assigned to
        /// the host here.
        /// </summary>
        private void SetPropertyGrid(EnvironmentHost host, EnvPropertyGrid epg)
        {
            if (host.PropertyGrid != epg)
            {
                this.Text = MultiLang.TR.Translate("BLJdJw-2324", "Not equal");
            }
        }

        /// <summary>
        /// Builds the property area shown under one tree; parent (0 for left, 1 for right) only
        /// feeds the control names. The static mainPropertyGrid member is set to null before
        /// MainPropertyGrid is read. The editor's previous grid survives only in
        /// oldmainPropertyGrid until the close handler writes it back. The control returned is a
        /// new Panel that fills its cell and hosts the grid; the dock panel and its container are
        /// configured along the way.
        /// </summary>
        private Control CreatePropertyPanel(int parent, EnvironmentControl newEnvControl)
        {
            string suffix = parent.ToString();

            DevExpress.XtraBars.Docking.DockPanel dockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            DevExpress.XtraBars.Docking.ControlContainer dockPanel_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            dockPanel.Controls.Add(dockPanel_Container);
            dockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            dockPanel.Location = new System.Drawing.Point(0, 48);
            dockPanel.Name = "dockPanel" + suffix;
            dockPanel.Options.ShowCloseButton = false;
            dockPanel.Options.ShowMaximizeButton = false;
            dockPanel.Size = new System.Drawing.Size(656, 354);
            dockPanel.Text = MultiLang.TR.Translate("BLJH9Q-2139", "Features");
            dockPanel_Container.Location = new System.Drawing.Point(3, 20);
            dockPanel_Container.Name = "dockPanel" + suffix + "_Container";
            dockPanel_Container.Size = new System.Drawing.Size(310, 331);
            dockPanel_Container.TabIndex = 0;

            SetInvoke(typeof(EditorMainForm), "mainPropertyGrid", null);
            EnvPropertyGrid mainPropertyGrid = EditorMainForm.MainPropertyGrid;
            mainPropertyGrid.Visible = true;
            mainPropertyGrid.Dock = DockStyle.Fill;
            dockPanel_Container.Controls.Add(mainPropertyGrid);
            dockPanel_Container.Dock = DockStyle.Fill;

            dockPanel.SuspendLayout();
            dockPanel_Container.SuspendLayout();
            EnvironmentHost host = newEnvControl.EnvironmentHost;
            SetPropertyGrid(host, mainPropertyGrid);

            Panel propertyPanel = new Panel();
            propertyPanel.Dock = DockStyle.Fill;
            propertyPanel.Controls.Add(mainPropertyGrid);
            return propertyPanel;
        }

        /// <summary>
        /// Gives each side its own DevExpress bar manager and command set, so commands issued in
        /// one tree act only on that tree's host. Six bars sit in dock row 1 at columns 0 to 5. The
        /// constructor receives them in a different order (bar1, lookupBar, historyBar, actionsBar,
        /// standardToolsBar, sharedTools), so any change must keep the argument positions matching
        /// the CommandsManager signature. The script bar and the add-items sub item are created
        /// without placement.
        /// </summary>
        CommandsManager CreateCommandManager()
        {
            DevExpress.XtraBars.BarManager barManager = new DevExpress.XtraBars.BarManager();
            // BeginInit and EndInit bracket the image list and F10 settings so the manager applies
            // them as one initialisation.
            barManager.BeginInit();
            barManager.Images = ImagesLookup.ImageStorage.ImageList;
            barManager.UseF10KeyForMenu = false;
            barManager.EndInit();

            DevExpress.XtraBars.Bar bar1 = new DevExpress.XtraBars.Bar();
            bar1.DockRow = 1;
            bar1.DockCol = 0;
            bar1.BarItemVertIndent = 0;

            DevExpress.XtraBars.Bar standardToolsBar = new DevExpress.XtraBars.Bar();
            standardToolsBar.DockRow = 1;
            standardToolsBar.DockCol = 1;
            standardToolsBar.BarItemVertIndent = 0;

            DevExpress.XtraBars.Bar historyBar = new DevExpress.XtraBars.Bar();
            historyBar.DockRow = 1;
            historyBar.DockCol = 2;
            historyBar.BarItemVertIndent = 0;

            DevExpress.XtraBars.Bar sharedTools = new DevExpress.XtraBars.Bar();
            sharedTools.DockRow = 1;
            sharedTools.DockCol = 3;
            sharedTools.BarItemVertIndent = 0;

            DevExpress.XtraBars.Bar actionsBar = new DevExpress.XtraBars.Bar();
            actionsBar.DockRow = 1;
            actionsBar.DockCol = 4;
            actionsBar.BarItemVertIndent = 0;

            DevExpress.XtraBars.Bar lookupBar = new DevExpress.XtraBars.Bar();
            lookupBar.DockRow = 1;
            lookupBar.DockCol = 5;
            lookupBar.BarItemVertIndent = 0;

            DevExpress.XtraBars.Bar scriptEditBar = new DevExpress.XtraBars.Bar();

            DevExpress.XtraBars.BarSubItem addItemsSubItem = new DevExpress.XtraBars.BarSubItem();


            return new Alnotor.Warehouse.Design.CommandsManager(
                          barManager
                        , bar1, lookupBar
                        , historyBar, actionsBar, standardToolsBar
                        , sharedTools, scriptEditBar, addItemsSubItem
                        , ImagesLookup.ImageStorage
                    );
        }

        /// <summary>
        /// Creates one side of the comparison. Parent 0 gives the left control in splitContainer1;
        /// parent 1 gives the right control in splitContainer2, with IsOne set to false on its
        /// host. Any other non-zero value would build a right-style control but place it in the
        /// left container, so only 0 and 1 are passed. The tree goes in the upper panel and the
        /// property panel in the lower one. When environment is null it is fetched from connector,
        /// so callers that pass a null connector (folder and file loads) must supply the
        /// environment.
        /// </summary>
        EnvironmentControl CreateDesignEnvironment(int parent, StorageConnector connector, Alnotor.Warehouse.Environment environment = null)
        {
            EnvironmentControl environmentControl = null;
            if (parent == 0)
                environmentControl = new EnvironmentControlForCompareConfig(this, true);
            else
            {
                environmentControl = new EnvironmentControlForCompareConfig(this, false);
                (environmentControl.EnvironmentHost as EnviropmentHostForCompareConfig).IsOne = false;
            }

            //
            // environmentControl
            //
            environmentControl.Dock = System.Windows.Forms.DockStyle.Fill;
            environmentControl.Location = new System.Drawing.Point(0, 0);
            environmentControl.ShowConnectors = true;
            environmentControl.ShowDocumnets = true;
            environmentControl.ShowEnvrSettings = true;
            environmentControl.ShowLabels = true;
            environmentControl.ShowPallets = true;
            environmentControl.ShowPrinters = true;
            environmentControl.ShowUsers = true;
            environmentControl.ShowWarehouses = true;
            environmentControl.TabIndex = 0;
            // Kept hidden while the environment is assigned and the tree is built, and shown only
            // afterwards.
            environmentControl.Visible = false;

            SplitContainer spl = splitContainer1;
            if (1 == parent)
                spl = splitContainer2;

            spl.Panel1.Controls.Add(environmentControl);

            Control pp = this.CreatePropertyPanel(parent, environmentControl);
            spl.Panel2.Controls.Add(pp);

            EnvironmentControl ec = environmentControl;
            if (environment == null)
                environment = connector.GetEnvironment();

            // The environment is set before the connector and before BuildTree, which fills the
            // tree from it.
            ec.SetEnvironment(environment);
            ec.SetStorageConnector(connector);
            ec.BuildTree();
            
            ec.Visible = true;
            // Lets the newly shown control process its pending window messages before the current
            // edit control is refreshed.
            Application.DoEvents();
            environmentControl.EnvironmentHost.CurrentEditControl.Refresh();

            // The command manager is attached last because ConnectToHost needs the host and tree
            // already built.
            CommandsManager manager = CreateCommandManager();
            manager.ConnectToHost(ec.EnvironmentHost, ec.TreeList);
            ec.SetCommandsManager(manager);
            return ec;
        }

        /// <summary>
        /// Loads a configuration directory into a new side (the right side by default) and runs
        /// CheckDefaultHandlers on it. A null load is turned into an exception so it follows the
        /// error path: log, clear the current data storage when settings exist, show a message, and
        /// throw on. Callers rely on that rethrow: LoadFromMainEditorForm and LoadForFolderCompare
        /// catch it and return false, which closes the form. The cursor is reset in the catch
        /// before the message box and again in the finally block.
        /// </summary>
        private EnvironmentControl OpenFromFolder(string folder, int parent = 1)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                Alnotor.Warehouse.Environment env = Alnotor.Warehouse.Environment.LoadFromDirectory(folder, null);

                if (env == null)
                    throw new Exception(MultiLang.TR.Translate("BLJdHg-2323", "The data directory is not selected"));

                env.CheckDefaultHandlers();

                return CreateDesignEnvironment(parent, null, env);
            }
            catch (Exception exc)
            {
                Log.Write(exc);
                this.Cursor = Cursors.Default;
                if (Settings.CurrentSettings != null)
                    Settings.CurrentSettings.CurrentDataStorage = null;
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLI14w-1942", "Failed to load data from {0}folder. Error: {1}."), folder, exc.Message),
                             this.Text,
                             MessageBoxButtons.OK,
                             MessageBoxIcon.Error);
                throw exc;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Opens a control-panel storage connector for the chosen app and builds the side from its
        /// environment. Missing app settings show "No storage selected" and return null. The global
        /// current app id is overwritten only when it differs from this app's id, so connecting
        /// here also changes that setting for the rest of the program. The connector is returned
        /// through the ref argument, so the caller's connector1 or connector2 field holds it.
        /// </summary>
        private EnvironmentControl ConnectToSelectedApp(AppInstance ai, ref StorageConnector connector, int parent)
        {
            AppInstanceSettings settings = ai.GetSettings();
            if (settings == null)
            {
                MessageBox.Show(MultiLang.TR.Translate("BLJdGA-2322", "No storage selected"));
                return null;
            }

            if (Settings.CurrentSettings != null)
            {
                if (Settings.CurrentSettings.CurrentAppId != ai.Id)
                {
                    Settings.CurrentSettings.CurrentAppId = ai.Id;
                }
            }

            connector = new StorageConnector();
            connector.IsControlPanel = true;
            connector.SelectCurrentApp(ai.Id);

            Alnotor.Warehouse.Environment environment = connector.GetEnvironment();
            environment.CheckDefaultHandlers();

            return this.CreateDesignEnvironment(parent, connector, environment);
        }

        /// <summary>
        /// Shows the app selection dialog. A cancelled dialog or an empty selection shows the same
        /// message and returns null, which LoadFromMainEditorForm treats as a failed load.
        /// </summary>
        private EnvironmentControl SelectAppAndConnect(ref StorageConnector connector, int parent)
        {
            AppSelectForm appSelect = new AppSelectForm();
            if (appSelect.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                MessageBox.Show(MultiLang.TR.Translate("BLJdGA-2322", "No storage selected"));
                return null;
            }

            AppInstance ai = appSelect.SelectedAppInstance;
            if ((ai == null))
            {
                MessageBox.Show(MultiLang.TR.Translate("BLJdGA-2322", "No storage selected"));
                return null;
            }
            return ConnectToSelectedApp(ai, ref connector, parent);
        }

        /// <summary>
        /// Builds a side from the data source named by CurrentDataStorage in the global settings,
        /// which must exist. The source's Name decides how Path is read: "AppId" uses it as an app
        /// id for a control-panel connector, "Server" passes it to the connector constructor, and
        /// "Folder" hands it to OpenFromFolder, which builds its own right-side control. No
        /// matching data source ends with an exception, and every exception raised inside is logged
        /// and thrown on.
        /// </summary>
        private EnvironmentControl InitCurrentDataSource(ref StorageConnector connector, int parent)
        {
            connector = null;
            Settings settings = Settings.CurrentSettings;

            DataSource dataSource = settings.DataSources.FindByName(settings.CurrentDataStorage);

            if (dataSource == null)
                throw new Exception(MultiLang.TR.Translate("BLJdGA-2322", "No storage selected"));

            try
            {
                if (dataSource.Name == "AppId")
                {
                    AppInstance ai = this.appsManager.FindById(dataSource.Path);

                    connector = new StorageConnector();
                    connector.IsControlPanel = true;
                    connector.SelectCurrentApp(dataSource.Path);
                }
                else if (dataSource.Name == "Server")
                {
                    connector = new StorageConnector(dataSource.Path, false);
                }
                else if (dataSource.Name == "Folder")
                {
                    this.OpenFromFolder(dataSource.Path, 1);
                }
                return this.CreateDesignEnvironment(parent, connector);

            }
            catch (Exception exc)
            {
                Log.Write(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Left-tree nodes whose paired right object differs (ChangeNodes1) or that found no
        /// partner (AddedNodes1). The painting, navigation and replace commands read them.
        /// </summary>
        public HashSet<TreeListNode> ChangeNodes1 = new HashSet<TreeListNode>();
        public HashSet<TreeListNode> AddedNodes1 = new HashSet<TreeListNode>();

        /// <summary>
        /// Right-tree counterparts: ChangeNodes2 gets the partner of each changed left node, and
        /// AddedNodes2 gets every right child left unpaired at a compared level.
        /// </summary>
        public HashSet<TreeListNode> ChangeNodes2 = new HashSet<TreeListNode>();
        public HashSet<TreeListNode> AddedNodes2 = new HashSet<TreeListNode>();

        /// <summary>
        /// Objects touched by copy, replace or diff saves, passed to the editor's RecalcEnvironment
        /// on close. Being a HashSet, repeated adds of the same collection are kept once.
        /// </summary>
        public HashSet<Object> modifedObjects = new HashSet<Object>();

        /// <summary>
        /// Rendered images of colourized action text, keyed by width, background colour and text.
        /// The Removed handler disposes evicted images, so the drawing code never disposes an image
        /// it has stored here.
        /// </summary>
        Cache<string, Image> codeCellsCache = new Cache<string, Image>(100, 20);

        /// <summary>
        /// Ordered (left, right) pairs from the comparison. Find2Node and Find1Node search it
        /// linearly and take the first match.
        /// </summary>
        List<KeyValuePair<TreeListNode, TreeListNode>> complianceNode = new List<KeyValuePair<TreeListNode, TreeListNode>>();

        /// <summary>
        /// Root of the tree of changed and added nodes in display order. FillChangeNodesEnumerable
        /// flattens it so differences can be stepped through.
        /// </summary>
        NodeFormConfComparer root;

        /// <summary>
        /// Index into changeNodesEnumerable of the last difference chosen by SelectChangeNode; it
        /// is -1 before any choice.
        /// </summary>
        int currentNodeFormConfComparer = -1;
        List<ChangeNodeInfo> changeNodesEnumerable = new List<ChangeNodeInfo>();
        /// <summary>
        /// Dictionary copy of complianceNode for direct left-to-right lookups in FindLeftNode.
        /// </summary>
        Dictionary<TreeListNode, TreeListNode> leftNodeToRight = new Dictionary<TreeListNode, TreeListNode>();

        ///<summary>Конструктор при открытии главной формы</summary>
        internal CompareConfigForm(EditorMainForm editorMainForm, bool LoadFromServer)
        {
            // InitializeComponent must run first because the split containers used below are
            // created there.
            InitializeComponent();
            this.editorMainForm = editorMainForm;
            oldmainPropertyGrid = EditorMainForm.MainPropertyGrid;
            parentEnvironmentControl = editorMainForm.environmentControl1;
            loadFromServer = LoadFromServer;

            // Both sides start with the same split between tree and grid; the splitter handlers
            // keep them equal afterwards.
            splitContainer2.SplitterDistance = splitContainer1.SplitterDistance;

            // The editor's grid is written back into the static member at once, which is the same
            // value the close handler restores later.
            SetInvoke(typeof(EditorMainForm), "mainPropertyGrid", oldmainPropertyGrid);

            codeCellsCache.Removed += CodeCellsCache_Removed;
        }

        string origConfigPath;
        string comparedConfigPath;
        /// <summary>
        /// Конструктор для сравнения двух конфигов из git
        /// </summary>
        public CompareConfigForm(string origConfigPath, string comparedConfigPath)
        {
            // Sets the process-wide default XML reader, rooted at the temp folder, before anything
            // is deserialized for the path comparison. Every later deserialization that uses the
            // default reader is affected.
            SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(Path.GetTempPath());

            InitializeComponent();
            this.editorMainForm = null;
            oldmainPropertyGrid = null;
            parentEnvironmentControl = null;
            loadFromServer = false;

            splitContainer2.SplitterDistance = splitContainer1.SplitterDistance;
            codeCellsCache.Removed += CodeCellsCache_Removed;
            // Selects LoadForFolderCompare in OnLoad and the file-saving branch in the close
            // handler; the editor-related fields stay null in this mode.
            gitCompareConfig = true;
            this.origConfigPath = origConfigPath;
            this.comparedConfigPath = comparedConfigPath;
        }

        /// <summary>
        /// Releases the image of each entry dropped from codeCellsCache; the drawing code does not
        /// dispose cached images itself.
        /// </summary>
        void CodeCellsCache_Removed(object sender, RemoveFromCacheEventArgs<string, Image> e)
        {
            if (e.Value != null)
            {
                e.Value.Dispose();
            }
        }



        /// <summary>
        /// Lets the user pick a configuration folder for the right side, starting at the last
        /// folder opened if it still exists. Every app instance that is neither in folder mode nor
        /// in device mode owns its folder, and a selection whose lower-cased path contains that
        /// folder's lower-cased path is refused. The test is a substring match: with an app folder
        /// of C:\Data, both C:\Data\Cfg and C:\Data2 are refused. An accepted folder is stored as
        /// LastOpenedFolder before loading, so the next dialog starts there even if the load fails.
        /// </summary>
        private EnvironmentControl Open()
        {
            FolderBrowserDialog openFoldr = new FolderBrowserDialog();
            openFoldr.Description = MultiLang.TR.Translate("BLJcAg-2293", "Select the folder to download.");
            openFoldr.ShowNewFolderButton = false;
            if (!string.IsNullOrEmpty(Settings.CurrentSettings.LastOpenedFolder) && Directory.Exists(Settings.CurrentSettings.LastOpenedFolder))
            {
                openFoldr.SelectedPath = Settings.CurrentSettings.LastOpenedFolder;
            }
            if (openFoldr.ShowDialog() == DialogResult.OK)
            {
                AppsManager appsManager = new AppsManager();
                AppInstanceCollection aac = appsManager.GetAppInstances(true);
                foreach (AppInstance ai in aac)
                {
                    AppInstanceSettings settings = ai.GetSettings();
                    if (!settings.FolderMode && !settings.DeviceMode)
                    {
                        if (openFoldr.SelectedPath.ToLower().Contains(ai.Folder.ToLower()))
                        {
                            MessageBox.Show(MultiLang.TR.Translate("BLJcAg-2294", "The selected folder is managed by the server.\r\nOpening is impossible!"), MultiLang.TR.Translate("BLJcAg-2295", "Open"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return null;
                        }
                    }
                }
                Settings.CurrentSettings.LastOpenedFolder = openFoldr.SelectedPath;
                return OpenFromFolder(openFoldr.SelectedPath);
            }
            else
            {
                MessageBox.Show(MultiLang.TR.Translate("BLJdEA-2321", "No folder selected!"), MultiLang.TR.Translate("BLJcAg-2295", "Open"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Reads one configuration file into an environment; a file holding a whole Environment is
        /// returned as it is. Any other element goes into a new Environment whose Operations are
        /// cleared first: a document type into DocumentTypes, an operation into Operations or
        /// TestOperations, a table description into Tables, and a warehouse collection replaces
        /// Warehouses. An inserted element gets FilePath set, and an element with the same name
        /// already present is logged and replaced. A null or unrecognised element yields the
        /// environment without it; an exception is logged and gives null.
        /// </summary>
        public static Alnotor.Warehouse.Environment UpdateEnvironmentFromAdditionalFile(string filePath, out object configElement)
        {
            configElement = null;
            try
            {
                Alnotor.Warehouse.Environment env = new Alnotor.Warehouse.Environment();
                env.Operations.Clear();
                configElement = Alnotor.Warehouse.EnvironmentFiles.Serializer.DeserializeFile(filePath);
                if (configElement != null)
                {
                    Alnotor.Warehouse.Environment mainEnv = configElement as Alnotor.Warehouse.Environment;
                    if (mainEnv != null)
                        return mainEnv;
                    else if (configElement is Alnotor.Warehouse.DocumentType)
                    {
                        Alnotor.Warehouse.DocumentType add = configElement as Alnotor.Warehouse.DocumentType;
                        add.FilePath = filePath;
                        Alnotor.Warehouse.DocumentType oldAdd = env.DocumentTypes.FindByName(add.Name);
                        if (oldAdd != null)
                        {
                            Alnotor.Log.Write(string.Format(MultiLang.TR.Translate("BLJdAg-2317", "When downloading the file '{0}', the document type '{1}' was loaded, which is already present in the configuration. Finding two identical types of documents in the database will lead to incorrect operation of the entire database."), filePath, add.Name), Log.LogType.Warning);
                            env.DocumentTypes.Remove(oldAdd);
                        }
                        env.DocumentTypes.Add(add);
                    }
                    else if (configElement is Alnotor.Warehouse.Operation)
                    {
                        // TestOperation is tested inside the Operation branch, so test operations
                        // go to their own collection and never into Operations.
                        OperationCollection additems = env.Operations;
                        if (configElement is TestOperation)
                            additems = env.TestOperations;

                        Alnotor.Warehouse.Operation add = configElement as Alnotor.Warehouse.Operation;
                        add.FilePath = filePath;
                        Alnotor.Warehouse.Operation oldAdd = additems.FindByName(add.Name);
                        if (oldAdd != null)
                        {
                            Alnotor.Log.Write(string.Format(MultiLang.TR.Translate("BLJdBQ-2319", "When loading the file '{0}', the operation '{1}' was loaded, which is already present in the configuration. Finding two identical operations in the database will lead to incorrect operation of the entire database."), filePath, add.Name), Log.LogType.Warning);
                            additems.Remove(oldAdd);
                        }
                        additems.Add(add);
                    }
                    else if (configElement is DocumentTableInfo)
                    {
                        DocumentTableInfo add = configElement as DocumentTableInfo;
                        add.FilePath = filePath;
                        DocumentTableInfo oldAdd = env.Tables.FindByName(add.Name);
                        if (oldAdd != null)
                        {
                            Alnotor.Log.Write(string.Format(MultiLang.TR.Translate("BLJdBQ-2318", "When downloading the file '{0}', the description of the table '{1}' was loaded, which is already present in the configuration. Finding two identical table descriptions in the database will lead to incorrect operation of the entire database."), filePath, add.Name), Log.LogType.Warning);
                            env.Tables.Remove(oldAdd);
                        }
                        env.Tables.Add(add);
                    }
                    else
                    {
                        WarehouseCollection whCol = configElement as WarehouseCollection;
                        if (whCol != null)
                        {
                            env.Warehouses.Clear();
                            foreach (Warehouse wh in whCol)
                            {
                                env.Warehouses.Add(wh);
                            }
                            // The out value is repointed to the environment's own Warehouses
                            // collection, so the caller's loadedObjectFromFile is the instance the
                            // tree shows and the one SaveChanged writes.
                            configElement = env.Warehouses;
                        }
                    }
                }
                return env;

            }
            catch (Exception exc)
            {
                Alnotor.Log.Write(string.Format(MultiLang.TR.Translate("BLJdBg-2320", "The '{0}' configuration file could not be loaded correctly. The database will not work correctly."), filePath), exc, Alnotor.Log.LogType.Error);
                // configElement may already hold the deserialized object when null is returned
                // here.
                return null;
            }
        }

        /// <summary>
        /// Builds a side from a single file. Only the left side (parent 0) records the loaded
        /// element in loadedObjectFromFile, which SelectOneNode and SaveChanged use. If the file
        /// fails to load, env is null and CreateDesignEnvironment turns to the null connector. The
        /// resulting exception makes LoadForFolderCompare return false.
        /// </summary>
        EnvironmentControl OpenFromFile(string path, int parent)
        {
            object configElement = null;
            Alnotor.Warehouse.Environment env = UpdateEnvironmentFromAdditionalFile(path, out configElement);
            if (parent == 0)
                this.loadedObjectFromFile = configElement;
            return CreateDesignEnvironment(parent, null, env);
        }

        /// <summary>
        /// A path that exists as a file is handled before directories. A path that is neither
        /// returns null with isFile false, which makes LoadForFolderCompare fail.
        /// </summary>
        EnvironmentControl OpenFileOrFolder(string path, int parent, out bool isFile)
        {
            isFile = false;
            if (File.Exists(path))
            {
                isFile = true;
                return OpenFromFile(path, parent);
            }
            else if (Directory.Exists(path))
            {
                return OpenFromFolder(path, parent);
            }
            else
                return null;
        }

        /// <summary>
        /// The element read from the left file; null for folder and server loads.
        /// </summary>
        object loadedObjectFromFile;

        /// <summary>
        /// Expands and selects the node in the given control's tree that shows
        /// loadedObjectFromFile, so a single-file comparison opens at that element. Nothing is
        /// selected when the host has no view for it.
        /// </summary>
        private void SelectOneNode(EnvironmentControl ec)
        {
            if (ec == null)
                return;
            EnvironmentHost envHost = ec.EnvironmentHost;
            Alnotor.Warehouse.Environment env = envHost.Environment;
            object obj = null;
            if (env.DocumentTypes.Count > 0)
            {
                obj = env.DocumentTypes[0];
            }
            else if (env.Operations.Count > 0)
                obj = env.Operations[0];
            else if (env.Tables.Count > 0)
                obj = env.Tables[0];
            else if (env.Warehouses.Count > 0)
                obj = env.Warehouses;

            TreeListNode tln = envHost.GetView(loadedObjectFromFile);
            if (tln != null)
            {
                tln.Expanded = true;
                SelectNode(tln, envHost.TreeList);
            }

        }

        /// <summary>
        /// Loads the left side from origConfigPath and the right side from comparedConfigPath. A
        /// side that yields null, or any exception, returns false, and OnLoad then closes the form.
        /// The control to preselect is the left one when the first path is a file, otherwise the
        /// right one when the second path is a file, otherwise none.
        /// </summary>
        private bool LoadForFolderCompare(out EnvironmentControl envControl)
        {
            envControl = null;
            try
            {
                bool isFile;
                environmentControl1 = OpenFileOrFolder(origConfigPath, 0, out isFile);
                bool isSecondFile;
                environmentControl2 = OpenFileOrFolder(comparedConfigPath, 1, out isSecondFile);
                if (environmentControl1 == null || environmentControl2 == null)
                    return false;

                if (isFile)
                    envControl = environmentControl1;
                else if (isSecondFile)
                    envControl = environmentControl2;
            }
            catch
            {
                return false;
            }
            return true;
        }

        bool gitCompareConfig;
        EnvPropertyGrid oldmainPropertyGrid;

        bool loadFromServer;
        /// <summary>
        /// Editor mode. The left side is chosen from the server apps when there is no editor
        /// control; otherwise it is built from the editor's current environment with no connector.
        /// The right side comes from a server app when loadFromServer is set, otherwise from the
        /// folder dialog. Open's rethrown load errors are caught here and become false. A null on
        /// either side also returns false.
        /// </summary>
        private bool LoadFromMainEditorForm()
        {
            if (parentEnvironmentControl == null)
                environmentControl1 = SelectAppAndConnect(ref connector1, 0);
            else
            {
                environmentControl1 = CreateDesignEnvironment(0, null, parentEnvironmentControl.GetEnvironment());

            }

            if (environmentControl1 == null)
                return false;

            if (loadFromServer)
                environmentControl2 = SelectAppAndConnect(ref connector2, 1);
            else
            {
                try
                {
                    environmentControl2 = Open();
                }
                catch
                {
                    return false;
                }

            }

            if (environmentControl2 == null)
                return false;
            return true;
        }

        /// <summary>
        /// Runs the load chosen by the constructor and closes the form on failure. Selection and
        /// painting handlers are attached only after both controls exist and before CompareConfigs,
        /// so the repaint after the comparison already uses the change sets. The initial selection
        /// comes after the comparison so the mirroring handler can find the partner node. The title
        /// shows the two paths in path mode and the two environment names otherwise.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            EnvironmentControl envControlToSelect = null;
            bool loaded = false;
            if (gitCompareConfig)
            {
                loaded = LoadForFolderCompare(out envControlToSelect);
            }
            else
            {
                loaded = this.LoadFromMainEditorForm();
            }

            if (!loaded)
            {
                this.Close();
                return;
            }

            environmentControl1.TreeList.SelectionChanged += treeList_SelectionChanged;
            environmentControl2.TreeList.SelectionChanged += treeList2_SelectionChanged;

            environmentControl1.TreeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(treeList_CustomDrawNodeCell1);
            environmentControl2.TreeList.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(treeList_CustomDrawNodeCell2);

            CompareConfigs();
            if (envControlToSelect != null)
            {
                SelectOneNode(envControlToSelect);
            }
            if (gitCompareConfig)
            {
                this.Text = string.Format(MultiLang.TR.Translate("BLJc8A-2316", "Comparison of configurations [{0}]<-[{1}]"), origConfigPath, comparedConfigPath);
                return;
            }

            this.Text = string.Format(MultiLang.TR.Translate("BLJc8A-2316", "Comparison of configurations [{0}]<-[{1}]"), this.environmentControl1.EnvironmentHost.Environment.Name, this.environmentControl2.EnvironmentHost.Environment.Name);
        }

        /// <summary>
        /// Returns the manager's colorized text as finalized by TextColorizer;
        /// CustomDrawActionNodeCell renders this text and uses it in its cache key.
        /// </summary>
        private string GetColorizedTextForNode(ObjectManager manager)
        {
            Font font = this.Font;
            string score = manager.GetColorizedDisplayText();
            return TextColorizer.Current.FinalizeText(score);

        }

        /// <summary>
        /// Paints an action node cell on a coloured background. The indent level is the action's
        /// own Indent plus the Indent of every enclosing group. For example, an action with Indent
        /// 1 inside a group with Indent 2 whose parent group has Indent 0 gets 3, so its 16-pixel
        /// state image slot starts 32 pixels from the cell's left edge and the text starts 2 pixels
        /// after that slot. At level 0 or below the text uses the whole cell and no state image is
        /// drawn.
        /// </summary>
        void CustomDrawActionNodeCell(ActionManager actionManager, CustomDrawNodeCellEventArgs e, Color backColor)
        {
            TreeList tl = e.Node.TreeList;

            if (actionManager != null)
            {
                int index = actionManager.Action.Indent;
                Alnotor.Warehouse.GroupAction parentGroup = actionManager.Action.ParentGroup;
                while (parentGroup != null)
                {
                    index += parentGroup.Indent;
                    parentGroup = parentGroup.ParentGroup;
                }
                // The whole cell is filled white first. For unselected nodes it is filled white
                // again after the appearance background, so that background remains only under
                // selected nodes, which also get a 50 percent hatched outline.
                Brush backBrush = Brushes.White;
                e.Graphics.FillRectangle(backBrush, e.Bounds);
                bool drawStateImage = index > 0 && e.Node.StateImageIndex >= 0;
                Rectangle indentRect = new Rectangle(e.Bounds.Left + 16 * (index - 1), e.Bounds.Top, 16, 16);
                Rectangle Rect = (index <= 0)
                                    ? e.Bounds
                                    : new Rectangle(indentRect.Right, e.Bounds.Top, e.Bounds.Right - indentRect.Right, e.Bounds.Height);
                Rectangle textRet = new Rectangle(Rect.Left + 2, Rect.Top + 2, Rect.Width - 3, Rect.Height - 2);
                e.Appearance.DrawBackground(e.Graphics, e.Cache, Rect);
                if (!e.Node.Selected)
                    e.Graphics.FillRectangle(backBrush, e.Bounds);

                if (drawStateImage)
                {
                    Image image = tl.StateImageList.Images[e.Node.StateImageIndex];
                    if (image != null)
                        e.Graphics.DrawImage(image, indentRect);
                }
                if (e.Node.Selected)
                {
                    using (HatchBrush br = new HatchBrush(HatchStyle.Percent50, e.Appearance.BackColor, e.Appearance.ForeColor))
                    {
                        using (Pen p = new Pen(br))
                        {
                            e.Graphics.DrawRectangle(p, Rect.Left, Rect.Top, Rect.Width - 1, Rect.Height - 1);
                        }
                    }
                }

                string text = GetColorizedTextForNode(actionManager);
                // Width and background colour are part of the key, so the same text drawn narrower
                // or on another colour gets its own image. For example, a 240-pixel-wide changed
                // cell uses "240_-3604536_" followed by the text.
                var textKey = string.Format("{0}_{1}_{2}", textRet.Width, backColor.ToArgb(), text);
                bool drawed = false;
                if (codeCellsCache.ContainsKey(textKey))
                {
                    Image textImage = codeCellsCache[textKey];
                    if (textImage != null)
                    {
                        e.Graphics.DrawImage(textImage, textRet.Left, textRet.Top - 1);
                        drawed = true;
                    }
                }

                // On a cache miss the rendered image is drawn and then stored; the cache disposes
                // it on eviction, so it is not disposed here.
                if (!drawed)
                {
                    Image textImage = TextColorizer.Current.RenderImage(text, textRet.Width, backColor, null);
                    e.Graphics.DrawImage(textImage, textRet.Left, textRet.Top - 1);
                    codeCellsCache[textKey] = textImage;
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Custom paint for the first column only, and only for nodes in the given added or changed
        /// set; other cells keep the default drawing because Handled stays false. Added nodes get
        /// pale turquoise (cyan when selected), and changed nodes get light green 200,255,200
        /// (yellow when selected). Action nodes go to CustomDrawActionNodeCell with that colour as
        /// background, so the colour also becomes part of the image cache key. Other nodes get a
        /// filled rectangle and black text.
        /// </summary>
        private void CustomDrawNodeCell(CustomDrawNodeCellEventArgs e, HashSet<TreeListNode> AddedNodes, HashSet<TreeListNode> ChangeNodes)
        {
            if (string.IsNullOrEmpty(e.CellText) || e.Column.AbsoluteIndex != 0)
                return;
            Color changeColor = Color.FromArgb(200, 255, 200);
            Color addColor = Color.Pink;
            Color addColor2 = Color.PaleTurquoise;

            Brush brush = Brushes.Black;
            Color ccol = Color.White;


            // Added is tested before changed, so a node found in both sets is painted as added.
            if (AddedNodes.Contains(e.Node))
            {
                ccol = addColor2;
                brush = new SolidBrush(addColor2);
                if (e.Node.Selected)
                {
                    brush = Brushes.Cyan;
                    ccol = Color.Cyan;
                }

            }
            else if (ChangeNodes.Contains(e.Node))
            {
                brush = new SolidBrush(changeColor);
                ccol = changeColor;
                if (e.Node.Selected)
                {
                    brush = Brushes.Yellow;
                    ccol = Color.Yellow;
                }

            }
            else
            {
                return;
            }

            e.Handled = true;

            ActionManager actionManager = e.Node.Tag as ActionManager;
            if (actionManager != null)
            {
                CustomDrawActionNodeCell(actionManager, e, ccol);
                return;
            }
            e.Graphics.FillRectangle(brush, e.Bounds);

            e.Appearance.DrawString(e.Cache, e.CellText, e.Bounds, Brushes.Black);

        }

        /// <summary>
        /// The left tree paints against the left sets.
        /// </summary>
        void treeList_CustomDrawNodeCell1(object sender, CustomDrawNodeCellEventArgs e)
        {
            CustomDrawNodeCell(e, AddedNodes1, ChangeNodes1);
        }

        /// <summary>
        /// The right tree paints against the right sets.
        /// </summary>
        void treeList_CustomDrawNodeCell2(object sender, CustomDrawNodeCellEventArgs e)
        {
            CustomDrawNodeCell(e, AddedNodes2, ChangeNodes2);

        }



        /// <summary>
        /// Lets two actions pair even when their display texts differ, provided both are actions
        /// with the same Id. Any other pair gives false.
        /// </summary>
        bool CompareActionForId(object obj1, object obj2)
        {
            Alnotor.Warehouse.Action action = obj1 as Alnotor.Warehouse.Action;
            if (action != null)
            {
                Alnotor.Warehouse.Action action1 = obj2 as Alnotor.Warehouse.Action;
                if (action1 != null)
                {
                    if (action.Id == action1.Id)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exact runtime type match, so a subclass never pairs with its base type. A null on either
        /// side, such as a node without a manager, never pairs.
        /// </summary>
        bool TypeEquals(object obj1, object obj2)
        {
            if (obj1 == null || obj2 == null)
                return false;

            return (obj1.GetType() == obj2.GetType());
        }

        /// <summary>
        /// Every asterisk is removed, so "Receipt*" and "Receipt" compare equal. A null manager
        /// gives an empty string, while a manager returning null text gives null.
        /// </summary>
        public static string GetDisplayText(IObjectManager om)
        {
            string formDs = "";
            if (om != null)
            {
                formDs = om.GetDisplayText();

                if (!string.IsNullOrEmpty(formDs))
                {
                    formDs = formDs.Replace("*", "");
                }
            }
            return formDs;
        }

        /// <summary>
        /// Path of display texts from the tree root down to node. It is root first because each
        /// parent is inserted at index 0; for example, a document under Documents under the
        /// environment gives [environment text, "Documents", document text]. The left host is used
        /// for every node.
        /// </summary>
        List<string> GetStringTree(TreeListNode node)
        {
            List<string> res = new List<string>();

            while (node != null)
            {
                IObjectManager om = environmentControl1.EnvironmentHost.GetManager(node);
                string formDs = GetDisplayTextOrDocumentTypeName(om);


                if (!string.IsNullOrEmpty(formDs))
                {
                    formDs = formDs.Replace("*", "");
                }
                res.Insert(0, formDs);
                node = node.ParentNode;
            }

            return res;
        }

        /// <summary>
        /// Selects node in the right tree.
        /// </summary>
        private void SelectNode(TreeListNode node)
        {
            EnvironmentTree tl = this.environmentControl2.TreeList;
            SelectNode(node, tl);
        }
        /// <summary>
        /// Selects node in the given tree and scrolls it into view. The early return for a node
        /// that is already first in the selection stops the two SelectionChanged handlers from
        /// mirroring each other without end: a selection in one tree selects the partner in the
        /// other, and that tree's handler then finds its own partner already selected. The clear
        /// runs with selection events suppressed, so only the Add raises one. Exceptions from the
        /// tree are swallowed.
        /// </summary>
        internal void SelectNode(TreeListNode node, EnvironmentTree TreeList)
        {
            if (node == null)
                return;

            if (TreeList.Selection.Count > 0)
            {
                if (TreeList.Selection[0] == node)
                    return;
            }
            try
            {
                TreeList.SetFocusedNode(node);
                TreeList.SuppressSelectionChanged();
                TreeList.Selection.Clear();
                TreeList.ResumeSelectionChanged();
                TreeList.Selection.Add(node);
                TreeList.MakeNodeVisible(node);
                TreeList.InvalidateNode(node);
                TreeList.InvalidateNodes();
            }
            catch { }
        }


        /// <summary>
        /// Matching key for a node: a document type's raw Name without asterisk removal, an
        /// invoke-method action's full text, or the trimmed display text for anything else.
        /// </summary>
        public static string GetDisplayTextOrDocumentTypeName(IObjectManager om)
        {
            if (om is DocumentTypeManager)
            {
                return (om as DocumentTypeManager).DocumentType.Name;
            }
            var im = om as InvokeMethodActionManager;
            if (im != null)
            {
                return im.GetFullText();
            }
            return GetDisplayText(om);
        }

        /// <summary>
        /// Finds the right-tree node at the path StringTree, expanding nodes on the way so that
        /// their children are listed. At each level the sibling display texts are compared with
        /// StringTree[Level]. At level 0 the node whose value is an Environment matches whatever
        /// its text, so configurations with different names still line up. For
        /// ["Env","Documents","Receipt"] it matches the environment node, descends into "Documents"
        /// and returns its child "Receipt". An empty path or no match gives null.
        /// </summary>
        TreeListNode Get2Node(TreeListNodes nodes, List<string> StringTree, int Level)
        {
            if (StringTree.Count == 0)
                return null;

            string FormDS = StringTree[Level];
            TreeListNode node = nodes.FirstNode;
            bool fl = false;

            while (node != null)
            {
                IObjectManager om = environmentControl2.EnvironmentHost.GetManager(node);
                if (om != null)
                {
                    string name = "";
                    if (Level == 0 && GetNodeValue(environmentControl2.EnvironmentHost, node, out name) is Alnotor.Warehouse.Environment)
                        fl = true;

                    name = GetDisplayTextOrDocumentTypeName(om);

                    if (fl || name == FormDS)
                    {
                        if (Level == StringTree.Count - 1)
                        {
                            return node;
                        }
                        else
                        {
                            if (!node.Expanded)
                                node.Expanded = true;
                            return Get2Node(node.Nodes, StringTree, Level + 1);
                        }
                    }
                }
                node = node.NextNode;
            }
            return null;
        }

        /// <summary>
        /// Selects the right-tree node found at that path, if there is one.
        /// </summary>
        void selectEC2Node(TreeListNodes nodes, List<string> StringTree, int Level)
        {
            TreeListNode Node = Get2Node(nodes, StringTree, Level);
            if (Node != null)
                SelectNode(Node);
        }

        /// <summary>
        /// Mirrors a left selection into the right tree using the stored pairs; an unpaired node
        /// leaves the right selection as it is.
        /// </summary>
        void treeList_SelectionChanged(object sender, EventArgs e)
        {
            TreeListNode Node = this.environmentControl1.TreeList.Selection[0];
            TreeListNode SegondNode = Find2Node(Node);
            if (SegondNode != null)
                SelectNode(SegondNode);
        }
        /// <summary>
        /// Mirrors a right selection into the left tree; Find1Node drops pairs whose left node has
        /// been detached.
        /// </summary>
        void treeList2_SelectionChanged(object sender, EventArgs e)
        {
            TreeListNode Node = this.environmentControl2.TreeList.Selection[0];
            TreeListNode FirstNode = Find1Node(Node);
            if (FirstNode != null)
                SelectNode(FirstNode, environmentControl1.TreeList);
        }

        /// <summary>
        /// First recorded partner of a left node, or null when it has none.
        /// </summary>
        TreeListNode Find2Node(TreeListNode node)
        {
            if (node == null)
                return null;
            var recs = from kvp in complianceNode
                       where kvp.Key == node
                       select kvp.Value;
            return recs.FirstOrDefault();
        }

        /// <summary>
        /// First recorded left partner of a right node. A partner with no parent node is treated as
        /// gone from the tree: its pair is removed from complianceNode and null is returned, so
        /// later lookups skip it. Pairs always hold children of a compared node, so a partner still
        /// in the tree always has a parent.
        /// </summary>
        TreeListNode Find1Node(TreeListNode node)
        {
            if (node == null)
                return null;

            var recs = from kvp in complianceNode
                       where kvp.Value == node
                       select kvp.Key;

            TreeListNode Node = recs.FirstOrDefault();
            if (Node != null && Node.ParentNode == null)
            {
                var recs2 = from kvp in complianceNode
                            where kvp.Value == node
                            select kvp;

                KeyValuePair<TreeListNode, TreeListNode> kvp2 = recs2.FirstOrDefault();
                complianceNode.Remove(kvp2);
                Node = null;
            }
            return Node;
        }

        /// <summary>
        /// Children of the first selected node in a tree, in order; empty when nothing is selected.
        /// </summary>
        List<TreeListNode> GetTreeNode(EnvironmentControl environmentControl)
        {
            List<TreeListNode> spisok = new List<TreeListNode>();

            EnvironmentTree tl = environmentControl.TreeList;
            TreeListNode Node = tl.Selection.Count > 0 ? tl.Selection[0] : null;
            if (Node == null)
                return spisok;
            TreeListNode Node2 = Node.FirstNode;
            while (Node2 != null)
            {
                spisok.Add(Node2);
                Node2 = Node2.NextNode;
            }
            return spisok;
        }

        /// <summary>
        /// Snapshot of a node's children in order. Callers remove tree nodes or list entries while
        /// looping over this copy, and the copy is not disturbed by those removals.
        /// </summary>
        List<TreeListNode> GetTreeNodes(TreeListNode parentNode)
        {
            List<TreeListNode> spisok = new List<TreeListNode>();

            TreeListNodes nds = parentNode.Nodes;
            if (nds == null)
                return spisok;
            TreeListNode Node2 = nds.FirstNode;
            while (Node2 != null)
            {
                spisok.Add(Node2);
                Node2 = Node2.NextNode;
            }
            return spisok;
        }

        public static Object GetNodeValue(EnvironmentHost environmentHost, TreeListNode node)
        {
            string DisplayText;
            return GetNodeValue(environmentHost, node, out DisplayText);
        }

        /// <summary>
        /// Object and matching text of a node's manager; both are null when the node has no
        /// manager.
        /// </summary>
        public static Object GetNodeValue(EnvironmentHost environmentHost, TreeListNode node, out string DisplayText)
        {
            DisplayText = null;
            var manager = environmentHost.GetManager(node);

            if (manager != null)
            {
                DisplayText = GetDisplayTextOrDocumentTypeName(manager);
                return manager.Object;
            }

            return null;
        }

        /// <summary>
        /// Called after CompareNode has removed every paired node from the list, so only unpaired
        /// right nodes are marked as added.
        /// </summary>
        void AddRangeToAddedNodes(List<TreeListNode> nodes)
        {
            foreach (TreeListNode item in nodes)
            {
                AddedNodes2.Add(item);
            }
        }


        /// <summary>
        /// Direct child of parent whose changed node is node, found by following NextNode; null
        /// when there is none.
        /// </summary>
        NodeFormConfComparer FindNodeInLevel(NodeFormConfComparer parent, TreeListNode node)
        {
            NodeFormConfComparer nfc = parent.First;
            while (nfc != null && nfc.ChangedNode.Node != node)
            {
                nfc = nfc.NextNode;
            }
            return nfc;
        }

        /// <summary>
        /// Places one unpaired right node among the comparer nodes of the current level, so
        /// navigation reaches it near where it sits in the right tree. A node with no previous
        /// sibling goes first. If the previous sibling is also unpaired, the node goes after
        /// prevNode, which is the comparer node made for that sibling in the previous call. If the
        /// previous sibling is paired, the search walks back from its left partner to the nearest
        /// left node that has a comparer node (one that is changed or added) and inserts after it;
        /// failing that, the node goes first.
        /// </summary>
        NodeFormConfComparer InsertRightAddedNode(NodeFormConfComparer parent, Dictionary<TreeListNode, TreeListNode> complianceDict,
                                                            TreeListNode node, NodeFormConfComparer prevNode)
        {
            TreeListNode prevTreeListNode = node.PrevNode;
            TreeListNode refTreelistNode = prevNode?.ChangedNode?.Node;


            if (prevTreeListNode == null)
            {
                if (parent.First == null)
                {
                    return parent.Add(node);
                }
                else
                    return parent.First.Insert(node, true, false);
            }

            if (!complianceDict.ContainsKey(prevTreeListNode))
                return prevNode.Insert(node, true, true);


            var treeListNode = complianceDict[prevTreeListNode];

            // Example: left [A changed, B equal], right [A', B', X]. X's previous sibling B' maps
            // to B, which is neither changed nor added, so the walk steps back to A, which is
            // changed. X is inserted after A's comparer node, giving the order A, X.
            while (treeListNode != null && !ChangeNodes1.Contains(treeListNode) && !AddedNodes1.Contains(treeListNode))
            {
                // Left and right siblings are walked in step. When the right walk reaches the node
                // inserted in the previous call, that node's own comparer entry is used. Example:
                // left [C, B], both equal, and right [X, B', Y]: for Y the walk goes from B to C
                // and from B' to X, so Y lands after X.
                if (prevTreeListNode != null && refTreelistNode == prevTreeListNode)
                {
                    treeListNode = prevTreeListNode;
                    break;
                }
                treeListNode = treeListNode.PrevNode;
                prevTreeListNode = prevTreeListNode?.PrevNode;
            }

            if (treeListNode != null)
            {
                NodeFormConfComparer nfc = FindNodeInLevel(parent, treeListNode);

                if (nfc != null)
                {
                    return nfc.Insert(node, true, true);
                }
            }
            return parent.SetToFirst(node, true);
        }

        /// <summary>
        /// Inserts the unpaired right nodes in tree order, passing each call the comparer node made
        /// for the previous one.
        /// </summary>
        void InsertRightAddedNodes(NodeFormConfComparer parent, Dictionary<TreeListNode, TreeListNode> complianceDict, List<TreeListNode> nodes)
        {
            NodeFormConfComparer prevNode = null;
            foreach (TreeListNode item in nodes)
            {
                ActionManager A = item.Tag as ActionManager;
                string cc = "";
                if (A != null)
                {
                    cc = A.GetDisplayText();
                }

                prevNode = InsertRightAddedNode(parent, complianceDict, item, prevNode);
            }
        }




        /// <summary>
        /// Compares the children of Node1 (left) and Node2 (right) into the comparer node parent.
        /// Each left child is matched in turn against the right children still unpaired, and
        /// complianceDict collects the right-to-left pairs of this level. After the loop,
        /// TreeNodes2 holds only unpaired right nodes; they are placed in the comparer tree and
        /// marked as added. Recursion happens inside CompareNode, and only for changed pairs.
        /// </summary>
        void CompareNodes(TreeListNode Node1, TreeListNode Node2, NodeFormConfComparer parent)
        {
            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;

            List<TreeListNode> TreeNodes1 = GetTreeNodes(Node1);
            List<TreeListNode> TreeNodes2 = GetTreeNodes(Node2);

            Dictionary<TreeListNode, TreeListNode> complianceDict = new Dictionary<TreeListNode, TreeListNode>();

            foreach (TreeListNode node1 in TreeNodes1)
            {
                CompareNode(node1, TreeNodes2, parent, complianceDict);
            }

            InsertRightAddedNodes(parent, complianceDict, TreeNodes2);
            AddRangeToAddedNodes(TreeNodes2);
        }

        /// <summary>
        /// Pairs node1 with the first remaining right node of the same runtime type whose matching
        /// text is equal or, for actions, whose Id is equal. The pair is stored in complianceNode
        /// and complianceDict. A deep ObjectComparer check with a fresh visited map decides whether
        /// the pair differs; only then are both nodes marked changed and their children compared
        /// under a new comparer node, so children of equal pairs are never examined. Without a
        /// candidate, node1 is marked added. Duplicates pair in order: left [X, X] against right
        /// [X] pairs the first X and marks the second as added.
        /// </summary>
        void CompareNode(TreeListNode node1, List<TreeListNode> nodes2, NodeFormConfComparer parent, Dictionary<TreeListNode, TreeListNode> complianceDict)
        {
            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;

            string DisplayText1 = null;
            object obj1 = GetNodeValue(envHost1, node1, out DisplayText1);
            foreach (TreeListNode node2 in nodes2)
            {
                string DisplayText2 = null;
                object obj2 = GetNodeValue(envHost2, node2, out DisplayText2);

                if (TypeEquals(obj1, obj2))
                {

                    if (DisplayText1 == DisplayText2 || CompareActionForId(obj1, obj2))
                    {
                        complianceNode.Add(new KeyValuePair<TreeListNode, TreeListNode>(node1, node2));

                        complianceDict[node2] = node1;

                        var parentList = new Dictionary<object, HashSet<object>>();
                        if (!ObjectComparer.Compare(obj1, obj2, parentList, 0))
                        {
                            ChangeNodes1.Add(node1);
                            ChangeNodes2.Add(node2);

                            NodeFormConfComparer newParent = parent.Add(node1);
                            CompareNodes(node1, node2, newParent);
                        }
                        // The paired right node is removed so it cannot pair again. The return
                        // follows at once, so the foreach never advances after the list has
                        // changed.
                        nodes2.Remove(node2);
                        return;
                    }
                }
            }
            AddedNodes1.Add(node1);
            parent.Add(node1);
        }

        /// <summary>
        /// First top-level node whose object is an Environment; null when the tree has none.
        /// </summary>
        TreeListNode GetEnvirompentNode(EnvironmentControl environmentControl)
        {
            TreeListNode Node1 = environmentControl.TreeList.Nodes.FirstNode;

            while (Node1 != null)
            {
                IObjectManager om = environmentControl.EnvironmentHost.GetManager(Node1);
                if (om != null)
                {
                    string name = "";
                    if (GetNodeValue(environmentControl.EnvironmentHost, Node1, out name) is Alnotor.Warehouse.Environment)
                    {
                        return Node1;
                    }
                }
                Node1 = Node1.NextNode;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the flat list of difference nodes in the order Next() visits the comparer tree.
        /// It also rebuilds leftNodeToRight from complianceNode; for a left node listed more than
        /// once, the last pair wins.
        /// </summary>
        void FillChangeNodesEnumerable()
        {
            changeNodesEnumerable.Clear();

            NodeFormConfComparer node = root.First;
            while (node != null)
            {
                changeNodesEnumerable.Add(node.ChangedNode);
                node = node.Next();
            }

            leftNodeToRight.Clear();
            foreach (KeyValuePair<TreeListNode, TreeListNode> item in complianceNode)
            {
                leftNodeToRight[item.Key] = item.Value;
            }
        }

        /// <summary>
        /// Recomputes the whole comparison from scratch: a new comparer root, empty change sets and
        /// an empty pair list, then the two environment nodes are compared and the result is
        /// flattened. Both controls are refreshed so the cell painting picks up the new sets. The
        /// edit paths call this because tree edits invalidate stored nodes.
        /// currentNodeFormConfComparer is not reset here.
        /// </summary>
        void CompareConfigs()
        {
            root = new NodeFormConfComparer(null, null);
            ChangeNodes1.Clear();
            AddedNodes1.Clear();
            ChangeNodes2.Clear();
            AddedNodes2.Clear();
            complianceNode.Clear();

            TreeListNode Node1 = GetEnvirompentNode(environmentControl1);
            TreeListNode Node2 = GetEnvirompentNode(environmentControl2);

            CompareNodes(Node1, Node2, root);

            FillChangeNodesEnumerable();

            environmentControl1.Refresh();
            environmentControl2.Refresh();
        }

        /// <summary>
        /// The "Update" button.
        /// </summary>
        private void CompareConfButton_Click(object sender, EventArgs e)
        {
            CompareConfigs();
        }

        /// <summary>
        /// Branch compare over the current selections: every child of the left selection is
        /// selected when no right child has the same text and is also deep-equal. A right child
        /// that matched is removed so it is not reused.
        /// </summary>
        private void button1_ClickOld(object sender, EventArgs e)
        {
            List<TreeListNode> Nodes1 = GetTreeNode(this.environmentControl1);
            List<TreeListNode> Nodes2 = GetTreeNode(this.environmentControl2);

            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;

            foreach (TreeListNode node1 in Nodes1)
            {
                bool notid = true;
                string DisplayText1 = null;
                object obj1 = GetNodeValue(envHost1, node1, out DisplayText1);
                foreach (TreeListNode node2 in Nodes2)
                {
                    string DisplayText2 = null;
                    object obj2 = GetNodeValue(envHost2, node2, out DisplayText2);
                    if (DisplayText1 == DisplayText2)
                    {
                        var parentList = new Dictionary<object, HashSet<object>>(); ;
                        if (ObjectComparer.Compare(obj1, obj2, parentList, 0))
                        {
                            notid = false;
                            Nodes2.Remove(node2);
                            break;
                        }
                    }
                }
                if (notid)
                    node1.Selected = true;
            }
        }

        /// <summary>Сравнивает ветки</summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // "Compare branches": compares the children of the two selected nodes and appends the
            // results to the existing comparer tree and sets without clearing them. A left
            // selection already marked changed was compared before and is skipped. The root is
            // created here when no full comparison has run yet.
            if (root == null)
                root = new NodeFormConfComparer(null, null);

            TreeListNode Node1 = this.environmentControl1.TreeList.Selection[0];
            TreeListNode Node2 = this.environmentControl2.TreeList.Selection[0];
            if (ChangeNodes1.Contains(Node1))
                return;

            CompareNodes(Node1, Node2, root);
            FillChangeNodesEnumerable();
            environmentControl1.Refresh();
            environmentControl2.Refresh();

        }


        /// <summary>
        /// Inserts InsertObject as a new action node right after nodeAfter among its siblings. The
        /// loop counts positions from 0 and adds one at the match, so for nodeAfter at position 2
        /// the new node goes to index 3. The parent node's Tag must be a DcmtObjectManager; its
        /// host creates the manager and node, announces the addition at that index, and selects the
        /// node.
        /// </summary>
        void InsertToActionCollection(EnvironmentHost environmentHost1, TreeListNode nodeAfter, Alnotor.Warehouse.Action InsertObject)
        {
            string name;
            TreeListNode ParentNode = nodeAfter.ParentNode;

            Alnotor.Warehouse.ActionCollection actions =
                (Alnotor.Warehouse.ActionCollection)GetNodeValue(environmentHost1, ParentNode, out name);

            TreeListNode currentNode = ParentNode.FirstNode;
            int index = 0;
            while (currentNode != null)
            {
                if (currentNode == nodeAfter)
                {
                    index++;
                    DocumentTypesHost Host = ((DcmtObjectManager)ParentNode.Tag).Host;


                    ActionManager newManager =
                        Host.CreateObjectManager(InsertObject) as ActionManager;


                    TreeListNode newNode =
                        Host.AddNode(newManager, ParentNode, index);

                    Host.OnActionAdded(index, newManager);

                    newNode.Expanded = false;

                    Host.UpdateView(InsertObject);
                    Host.SelectNewNode(newNode);

                    return;

                }
                index++;
                currentNode = currentNode.NextNode;
            }
        }

        /// <summary>
        /// Adds a key jump under the object node of node's DcmtObjectManager, then links it to the
        /// visual action InsertAfter and focuses it. The new node exists and is selected before
        /// LinkAction is called.
        /// </summary>
        void AddKey(EnvironmentHost environmentHost1, TreeListNode node, VisualAction InsertAfter, KeyToAction jump)
        {
            TreeListNode ParenmNode = node;


            DcmtObjectManager dtom = (DcmtObjectManager)ParenmNode.Tag;

            DocumentTypesHost Host = dtom.Host;
            TreeListNode objectNode = dtom.ObjectNode;

            KeyJumpManager km = new KeyJumpManager(jump, Host);

            TreeListNode Node = Host.AddNode(km, objectNode);
            Host.SelectNewNode(Node);

            Host.LinkAction(InsertAfter, objectNode);

            Host.TreeList.FocusedNode = Node;
        }

        /// <summary>
        /// Appends an action under the object node of a group's DcmtObjectManager; a null action is
        /// ignored. The index passed to OnActionAdded is read from the tree after the node has been
        /// added.
        /// </summary>
        void AddSubAction(TreeListNode Parentnode, Alnotor.Warehouse.Action newAction)
        {
            if (newAction == null)
                return;


            DcmtObjectManager dtom = (DcmtObjectManager)Parentnode.Tag;

            DocumentTypesHost Host = dtom.Host;
            TreeListNode objectNode = dtom.ObjectNode;

            ActionManager newManager =
                Host.CreateObjectManager(newAction) as ActionManager;

            TreeListNode newNode =
                Host.AddNode(newManager, objectNode);

            int index = objectNode.TreeList.GetNodeIndex(newNode);
            Host.OnActionAdded(index, newManager);

            newNode.Expanded = false;

            Host.SelectNewNode(newNode);

        }

        /// <summary>
        /// Copies the right selection into the left tree after checking that each tree has exactly
        /// one selected node. On success the new node is selected, the comparison is rerun and the
        /// form is marked modified. When Paste refuses, it has already shown its message and
        /// nothing more happens.
        /// </summary>
        internal void CopyNode()
        {
            if (!CheckSelection())
                return;
            TreeListNode nodeTo = environmentControl1.TreeList.Selection[0];
            TreeListNode nodeFrom = environmentControl2.TreeList.Selection[0];

            TreeListNode newNode = Paste(nodeTo, nodeFrom);

            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;



            if (newNode != null)
            {
                envHost1.SelectNewNode(newNode);
                CompareConfigs();
                isModified = true;
            }
            else return;

        }

        /// <summary>
        /// Appends a message for the panel when it has no selected node or more than one. The
        /// format gets the panel name as {0} and a line break as {1}.
        /// </summary>
        bool CheckSelection(StringBuilder sb, string panel, EnvironmentControl environmentControl)
        {
            bool selected = true;
            int count = environmentControl.TreeList.Selection.Count;
            if (count == 0)
            {
                sb.AppendFormat(MultiLang.TR.Translate("BLJcpA-2312", "The{1}element is not selected in the {0} panel"), panel, System.Environment.NewLine);
                selected = false;
            }
            else if (count > 1)
            {
                sb.AppendFormat(MultiLang.TR.Translate("BLJcpg-2313", "More than one{1}element is selected in the {0} panel"), panel, System.Environment.NewLine);
                selected = false;
            }
            return selected;
        }

        /// <summary>
        /// Both panels are always checked, because each method call runs before &amp;= combines the
        /// results, so both messages can appear in one box.
        /// </summary>
        bool CheckSelection()
        {
            StringBuilder sb = new StringBuilder();
            bool selected = true;

            selected &= CheckSelection(sb, MultiLang.TR.Translate("BLJcqA-2315", "left"), environmentControl1);
            selected &= CheckSelection(sb, MultiLang.TR.Translate("BLJcpw-2314", "right"), environmentControl2);
            if (!selected)
                MessageBox.Show(sb.ToString());
            return selected;
        }

        /// <summary>
        /// "Copy a branch": tries Paste first and stops when it creates a node. When Paste returns
        /// null, after its own type message, three fallbacks follow: a group-action target takes a
        /// cloned action as a sub action; a key-jump source is added to a visual-action target;
        /// otherwise a cloned action is inserted after the target action. Each fallback shows its
        /// own message when the types do not fit. This handler does not rerun CompareConfigs, so
        /// the colours show the previous comparison until Update is pressed, and the fallbacks do
        /// not set isModified.
        /// </summary>
        private void CopyAction_Click(object sender, EventArgs e)
        {
            if (!CheckSelection())
                return;

            TreeListNode nodeTo = environmentControl1.TreeList.Selection[0];
            TreeListNode nodeFrom = environmentControl2.TreeList.Selection[0];
            TreeListNode newNode = Paste(nodeTo, nodeFrom);
            EnvironmentHost targetHost = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;
            if (newNode != null)
            {
                targetHost.SelectNewNode(newNode);
                isModified = true;
                return;
            }

            string name;
            object objTo = GetNodeValue(targetHost, nodeTo, out name);

            object objFrom = GetNodeValue(envHost2, nodeFrom, out name);

            if (objTo is GroupAction)
            {
                if (!(objFrom is Alnotor.Warehouse.Action))
                {
                    MessageBox.Show(MultiLang.TR.Translate("BLJcfw-2309", "The element in the lower window should be Actions"));
                    return;
                }
                AddSubAction(nodeTo, (Alnotor.Warehouse.Action)DataUtil.Clone(objFrom));
            }
            else if (objFrom is KeyToAction)
            {
                if (!(objTo is VisualAction))
                {
                    MessageBox.Show(MultiLang.TR.Translate("BLJcfw-2310", "The element in the top window should be ScanAction"));
                    return;
                }

                KeyToAction jmp = (KeyToAction)DataUtil.Clone(objFrom);
                AddKey(targetHost, nodeTo, (VisualAction)objTo, jmp);
            }
            else
            {
                if (!(objTo is Alnotor.Warehouse.Action))
                {
                    MessageBox.Show(MultiLang.TR.Translate("BLJcfw-2311", "The element in the upper window should be Actions"));
                    return;
                }

                if (!(objFrom is Alnotor.Warehouse.Action))
                {
                    MessageBox.Show(MultiLang.TR.Translate("BLJcfw-2309", "The element in the lower window should be Actions"));
                    return;
                }

                Alnotor.Warehouse.Action InsertObject = (Alnotor.Warehouse.Action)DataUtil.Clone(objFrom);
                InsertToActionCollection(targetHost, nodeTo, InsertObject);
            }
        }
        

        /// <summary>
        /// Saves the left environment through its host's connector, and only when the host approves
        /// a new version. Table renames are applied and algorithm changes checked before the
        /// environment goes to the connector. An exception is logged and reported, and the method
        /// returns false. It also returns true when there is no environment or the host declines,
        /// so true does not mean that something was written.
        /// </summary>
        public bool SaveAll()
        {
            StorageConnector Connector = environmentControl1.EnvironmentHost.Connector;
            Alnotor.Warehouse.Environment env = environmentControl1.GetEnvironment();
            try
            {
                if (env != null)
                {
                    EnvironmentHost environmentHost = environmentControl1.EnvironmentHost;

                    if (environmentHost.CanSaveNewVersion(env, Connector))
                    {
                        // Выполняем некоторые файловые опрерации при переименовании таблиц
                        environmentHost.RenameTables();

                        // проверяем были ли произведены изменения алгоритмов, и действия по выдаче номеров столбцам
                        environmentHost.CheckAlgorithmChanged();

                        Connector.SetEnvironment(env);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
                this.Cursor = Cursors.Default;
                MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJcDw-2297", "Error saving data: {0}"), ex.Message),
                      this.Text,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                return false;
            }
            this.Cursor = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Collects the errors from checking the left configuration; true only when the list is
        /// empty.
        /// </summary>
        bool CheckConfiguration(out ConfigErrorCollection errors)
        {
            errors = environmentControl1.CheckConfiguration();
            return (errors.Count == 0);
        }

        // Сохранить
        public void Save()
        {
            // Перед сохранением производим проверку настроек ТСД
            ConfigErrorCollection errors = null;
            // Critical errors block saving; other errors ask the user, with No as the default.
            // After a successful save the host is marked unchanged and its selected view
            // refreshed; a failed save leaves the changed flag set.
            if (!CheckConfiguration(out errors))
            {
                bool critical = false;
                if (errors != null)
                {
                    foreach (ConfigError err in errors)
                    {
                        if (err.Critical)
                        {
                            critical = true;
                            break;
                        }
                    }
                }
                if (critical)
                {
                    System.Windows.Forms.MessageBox.Show(this,
                                                     MultiLang.TR.Translate("BLI14w-1944", "The configuration has critical errors. It is impossible to save it!"),
                                                     this.Text,
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error,
                                                     System.Windows.Forms.MessageBoxDefaultButton.Button1);
                    return;
                }

                DialogResult dr = System.Windows.Forms.MessageBox.Show(this,
                                                                 MultiLang.TR.Translate("BLI14w-1945", "Errors have been detected. Save?"),
                                                                 this.Text,
                                                                 System.Windows.Forms.MessageBoxButtons.YesNo,
                                                                 System.Windows.Forms.MessageBoxIcon.Question,
                                                                 System.Windows.Forms.MessageBoxDefaultButton.Button2);
                if (dr == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }

            if (SaveAll())
            {
                environmentControl1.EnvironmentHost.IsChanged = false;

                // Обновляем выбранное представление
                environmentControl1.EnvironmentHost.UpdateSelectedView();
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// A BarcodeTemplate is rebuilt from its Template text; everything else goes through
        /// DataUtil.Clone. Pastes insert these clones rather than the right-side objects.
        /// </summary>
        object Clone(object sourceObj)
        {
            if (sourceObj is BarcodeTemplate)
            {
                BarcodeTemplate template = (BarcodeTemplate)sourceObj;
                return new BarcodeTemplate(template.Template);
            }

            return DataUtil.Clone(sourceObj);
        }

        /// <summary>
        /// Allows a drop when two conditions hold. The target node's manager must list a child type
        /// assignable from the source object's runtime type. The source's own manager, looked up in
        /// the right host, must also agree through CanDrop on the target object. The target manager
        /// is the node's Tag when that is a DcmtObjectManager, otherwise the left host's manager
        /// for the node. A null source or target, a source without a manager, or a target without
        /// child types gives false.
        /// </summary>
        bool CanDrop(TreeListNode targetNode, object sourceObj)
        {
            EnvironmentHost targetHost = environmentControl1.EnvironmentHost;
            EnvironmentHost sourceHost = environmentControl2.EnvironmentHost;

            if (sourceObj == null || targetNode == null)
                return false;

            Type type = sourceObj.GetType();

            Type[] childTypes = null;
            object targetObject = null;


            ObjectManager om2 = sourceHost.GetManager(sourceObj) as ObjectManager;
            if (om2 == null)
                return false;


            if (targetNode.Tag is DcmtObjectManager)
            {
                DcmtObjectManager oman = targetNode.Tag as DcmtObjectManager;

                childTypes = oman.SupportedChildTypes;
                targetObject = oman.Object;
            }
            else
            {
                ObjectManager om = targetHost.GetManager(targetNode) as ObjectManager;

                if (om != null)
                {
                    childTypes = om.SupportedChildTypes;
                    targetObject = om.Object;
                }
            }

            if (childTypes == null)
                return false;

            bool differentType = false;

            foreach (Type childType in childTypes)
            {
                if (childType.IsAssignableFrom(type))
                    if (om2.CanDrop(targetObject))
                    {
                        differentType = true;
                        break;
                    }
            }


            return differentType;
        }

        /// <summary>
        /// Adds the action under parentNode through the action collection's host. A named action
        /// gets a name from FindNewName checked against the collection's child nodes. When the
        /// debugger is connected, it is told of the action at its tree index.
        /// </summary>
        TreeListNode PasteAction(Alnotor.Warehouse.Action action, ActionMainManager actionMainManager, TreeListNode parentNode, out ActionManager manager)
        {
            DocumentTypesHost Host = actionMainManager.Host;
            manager = Host.CreateObjectManager(action) as ActionManager;
            TreeListNode node = Host.AddNode(manager, parentNode);


            if (!string.IsNullOrEmpty(action.Name))
                action.Name = Host.FindNewName(action.Name, "Name", actionMainManager.ObjectNode.Nodes, node);
            int index = actionMainManager.ObjectNode.TreeList.GetNodeIndex(node);
            if (Debugger.Instance.Connected)
                Debugger.Instance.ActionAdd(index, manager);


            return node;
        }

        /// <summary>
        /// Chooses the manager class for a pasted object by its runtime type and returns null for
        /// any other type. A field pasted with an existing FieldManager copies that manager's
        /// hideFields value through reflection into the new manager. The casts assume an
        /// EnvironmentHost for document types, operations and barcode templates, and a
        /// DocumentTypesHost for action collections and key jumps. Tables always use the left host.
        /// </summary>
        ObjectManager GetManager(object newField, DesignHost host, IObjectManager objMngr)
        {
            ObjectManager manager = null;

            if (newField is FieldInfo)
            {
                if (objMngr != null && objMngr is FieldManager)
                {
                    manager = new FieldManager((FieldInfo)newField, host, (String[])ObjectComparer.GetPropertyValue("hideFields", typeof(FieldManager), objMngr));
                }
                else
                    manager = new FieldManager((FieldInfo)newField, host, null);
            }
            else if (newField is DocumentType)
            {
                manager = new DocumentTypeManager((DocumentType)newField, ((EnvironmentHost)host).DocumentTypesHost);
            }
            else if (newField is ActionCollection)
            {
                manager = new ActionMainManager((ActionCollection)newField, (DocumentTypesHost)host);
            }
            else if (newField is Operation)
            {
                manager = new OperationManager((Operation)newField, ((EnvironmentHost)host).DocumentTypesHost);
            }
            else if (newField is KeyToAction)
            {
                manager = new KeyJumpManager((KeyToAction)newField, (DocumentTypesHost)host);
            }
            else if (newField is DocumentTableInfo)
            {
                EnvironmentHost evnHost = environmentControl1.EnvironmentHost;
                manager = new EnvTableManager((DocumentTableInfo)newField, evnHost);
            }
            else if (newField is BarcodeTemplate)
            {
                manager = new ProductBarcodeTemplateManager((BarcodeTemplate)newField, (EnvironmentHost)host);
            }
            return manager;
        }

        /// <summary>
        /// Associates the table manager with an existing node and refreshes its view. It then
        /// appends one placeholder node per child manager and associates each, so the table's
        /// subtree is built without a full recursive build.
        /// </summary>
        void BuildEDocumentTableInfo(EnvTableManager tableMngr, TreeListNode tableNode, DesignHost host)
        {
            TreeList tl = host.TreeList;

            host.Associate(tableMngr, tableNode);
            tableMngr.UpdateView();

            // Инициализируем дочерние манагеры
            IObjectManager[] tableChildMngrs = tableMngr.CreateChildManagers();
            foreach (ObjectManager child in tableChildMngrs)
            {
                //Метод AppendNode работает быстрее метода AddNode
                TreeListNode childNode = tl.AppendNode(new object[] { "..." }, tableNode);
                host.Associate(child, childNode);
            }
        }

        /// <summary>
        /// Before each child node is removed, the host is told that the child's action name changes
        /// to null. Each child's Tag must be an ObjectManager holding an Action.
        /// </summary>
        private void ClearActions(DocumentTypesHost Host, TreeListNode parentNode)
        {
            var children = GetTreeNodes(parentNode);
            foreach (var chld in children)
            {
                Alnotor.Warehouse.Action oldAction = ((ObjectManager)chld.Tag).Object as Alnotor.Warehouse.Action;
                Host.ActionNameChanging(chld, oldAction, null, oldAction.Name);
                Host.RemoveNode(chld);
            }
        }

        /// <summary>
        /// Replaces an action collection with the source collection. The left nodes and the
        /// collection are cleared first. Each source action then gets a manager, a node at its
        /// index, an OnActionAdded call, its own manager subtree and a view update, and is recorded
        /// as modified. The parent is notified once afterwards and the comparison is rerun.
        /// </summary>
        private void ReplaceActionsCollection(ActionMainManager partenManager, TreeListNode parentNode, Alnotor.Warehouse.ActionCollection acts)
        {
            var dcmHost = partenManager.Host;

            ClearActions(dcmHost, parentNode);

            Alnotor.Warehouse.ActionCollection docColl = (Alnotor.Warehouse.ActionCollection)partenManager.Object;
            docColl.Clear();

            int index = 0;
            foreach (Alnotor.Warehouse.Action action in acts)
            {
                ActionManager actionManager = dcmHost.CreateObjectManager(action) as ActionManager;
                TreeListNode node = dcmHost.AddNode(actionManager, parentNode, index);
                dcmHost.OnActionAdded(index, actionManager);
                dcmHost.TreeList.MakeNodeVisible(node);
                dcmHost.RecursiveCreateObjectManagers(actionManager, true);
                dcmHost.UpdateView(action);
                index++;
                modifedObjects.Add(action);
            }
            dcmHost.NotifyChanged(partenManager);
            partenManager.UpdateView();
            this.CompareConfigs();
            isModified = true;

        }

        /// <summary>
        /// Replaces the common product fields. Each child FieldManager is removed through the
        /// parent manager, and the collection is cleared and refilled from the source. The managers
        /// are then rebuilt from the collection before the parent is reselected and the comparison
        /// rerun.
        /// </summary>
        private void ReplaceEnvironmentCommonFields(ProductFieldsManager partenManager, TreeListNode parentNode, Alnotor.Warehouse.FieldInfoCollection acts)
        {
            var envHost = partenManager.Host;

            var children = GetTreeNodes(parentNode);
            foreach (var childNode in children)
            {
                var man = childNode.Tag as FieldManager;
                partenManager.RemoveField(man);
            }

            Alnotor.Warehouse.FieldInfoCollection docColl = (Alnotor.Warehouse.FieldInfoCollection)partenManager.Object;
            docColl.Clear();

            foreach (FieldInfo field in acts)
            {
                docColl.Add(field);
                modifedObjects.Add(docColl);
            }

            envHost.RecursiveCreateObjectManagers(partenManager, false);

            envHost.NotifyChanged(partenManager);
            partenManager.UpdateView();
            SelectNode(parentNode, environmentControl1.TreeList);
            this.CompareConfigs();
            isModified = true;

        }

        /// <summary>
        /// Replaces the barcode template strings the same way: the nodes are removed, the
        /// collection is cleared and refilled, the managers are rebuilt and the comparison is
        /// rerun.
        /// </summary>
        private void ReplaceProductBarcodeTemplates(ProductBarcodeTemplatesManager partenManager, TreeListNode parentNode, Alnotor.Warehouse.StringCollection acts)
        {
            var envHost = partenManager.Host;
            var children = GetTreeNodes(parentNode);
            foreach (var childNode in children)
            {
                envHost.RemoveNode(childNode);
            }

            Alnotor.Warehouse.StringCollection docColl = (Alnotor.Warehouse.StringCollection)partenManager.Object;
            docColl.Clear();

            foreach (var act in acts)
            {
                docColl.Add(act);
                modifedObjects.Add(docColl);
            }
            envHost.RecursiveCreateObjectManagers(partenManager, false);
           
            envHost.NotifyChanged(partenManager);
            partenManager.UpdateView();
            SelectNode(parentNode, environmentControl1.TreeList);
            this.CompareConfigs();
            isModified = true;

        }

        /// <summary>
        /// Finds an instance field, public or not, walking up the base types because GetField with
        /// these flags does not return private fields declared in a base class. Returns the
        /// System.Reflection.FieldInfo, or null when no class in the chain declares it.
        /// </summary>
        public static System.Reflection.FieldInfo GetPrivateFieldValue(Object obj, string propName)
        {
            Type t = obj.GetType();

            System.Reflection.FieldInfo fi = null;
            while (fi == null && t != null)
            {
                fi = t.GetField(propName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                t = t.BaseType;

            }
            return fi;
        }

        /// <summary>
        /// Replaces only the schema children marked as changed: the fields node takes
        /// schema.Fields, and any other changed child takes schema.CommonTemplates. Each
        /// ReplaceNode reruns CompareConfigs, so later children are tested against the rebuilt
        /// ChangeNodes1.
        /// </summary>
        private void ReplaceProductSchema(ProductSchemaManager partenManager, TreeListNode parentNode, Alnotor.Warehouse.ProductSchema schema)
        {
            var envHost = partenManager.Host;

            var children = GetTreeNodes(parentNode);

            foreach (TreeListNode node in children)
            {
                if (ChangeNodes1.Contains(node))
                {
                    IObjectManager om2 = envHost.GetManager(node);
                    if (om2 is ProductFieldsManager)
                    {
                        this.ReplaceNode(node, schema.Fields);
                    }
                    else
                    {
                        this.ReplaceNode(node, schema.CommonTemplates);
                    }
                }
            }

            SelectNode(parentNode, environmentControl1.TreeList);
            this.CompareConfigs();
            isModified = true;
        }

        /// <summary>
        /// Replaces all document types. The nodes are removed and the collection is cleared and
        /// refilled. Each document is then attached at its index through PasteDocument in bulk
        /// mode, which skips the per-document selection and parent notice; those are done once
        /// here.
        /// </summary>
        private void ReplaceDocuments(DocumentTypesManager partenManager, TreeListNode parentNode, Alnotor.Warehouse.DocumentTypeCollection documents)
        {
            var envHost = partenManager.Host;

            var children = GetTreeNodes(parentNode);

            foreach (var childNode in children)
            {
                envHost.RemoveNode(childNode);
            }

            Alnotor.Warehouse.DocumentTypeCollection docTypeColl = (Alnotor.Warehouse.DocumentTypeCollection)partenManager.Object;
            docTypeColl.Clear();

            foreach (DocumentType doc in documents)
            {
                docTypeColl.Add(doc);
            }
            for (int i = 0; i < documents.Count; i++)
            {
                this.PasteDocument(i, parentNode, documents[i], envHost, true);
            }

            envHost.NotifyChanged(partenManager);
            partenManager.UpdateView();
            SelectNode(parentNode, environmentControl1.TreeList);
            this.CompareConfigs();
            isModified = true;

        }

        /// <summary>
        /// Replaces a table's field list: the nodes are removed, the collection is cleared and
        /// refilled with each field recorded as modified, the managers are rebuilt and the
        /// comparison is rerun.
        /// </summary>
        private void ReplaceFields(FieldsManager partenManager, TreeListNode parentNode, Alnotor.Warehouse.FieldInfoCollection fields)
        {
            var Host = partenManager.Host;

            var children = GetTreeNodes(parentNode);

            foreach (var childNode in children)
            {
                Host.RemoveNode(childNode);
            }

            Alnotor.Warehouse.FieldInfoCollection docTypeColl = (Alnotor.Warehouse.FieldInfoCollection)partenManager.Object;
            docTypeColl.Clear();

            foreach (FieldInfo field in fields)
            {
                docTypeColl.Add(field);
                modifedObjects.Add(field);
            }

            Host.RecursiveCreateObjectManagers(partenManager, false);

            Host.NotifyChanged(partenManager);
            partenManager.UpdateView();
            SelectNode(parentNode, environmentControl1.TreeList);
            this.CompareConfigs();
            isModified = true;

        }

        /// <summary>
        /// Replaces all operations in the same bulk way as ReplaceDocuments, with each operation
        /// attached at its index through PasteDocument.
        /// </summary>
        private void ReplaceOperations(OperationsManager partenManager, TreeListNode parentNode, Alnotor.Warehouse.OperationCollection operations)
        {
            EnvironmentHost envHost = partenManager.Host;

            var children = GetTreeNodes(parentNode);
            var Host = envHost.DocumentTypesHost;

            foreach (var childNode in children)
            {
                envHost.RemoveNode(childNode);
            }

            Alnotor.Warehouse.OperationCollection docTypeColl = (Alnotor.Warehouse.OperationCollection)partenManager.Object;
            docTypeColl.Clear();


            foreach (Operation operation in operations)
            {
                docTypeColl.Add(operation);
            }
            for (int i = 0; i < operations.Count; i++)
            {
                this.PasteDocument(i, parentNode, operations[i], envHost, true);
            }

            envHost.NotifyChanged(partenManager);
            partenManager.UpdateView();
            SelectNode(parentNode, environmentControl1.TreeList);
            this.CompareConfigs();
            isModified = true;

        }

        /// <summary>
        /// Replaces the environment's table descriptions and rebuilds each table's node directly.
        /// Each table gets a node with fixed initial text, its own manager, a view update, and
        /// placeholder child nodes for its child managers.
        /// </summary>
        private void ReplaceEnvTables(EnvTablesManager partenManager, TreeListNode parentNode, DocumentTableInfoCollection tables)
        {
            var envHost = partenManager.Host;

            var children = GetTreeNodes(parentNode);

            foreach (var childNode in children)
            {
                envHost.RemoveNode(childNode);
            }

            DocumentTableInfoCollection comparetables = (DocumentTableInfoCollection)partenManager.Object;
            comparetables.Clear();

            foreach (var item in tables)
            {
                comparetables.Add(item);
                modifedObjects.Add(comparetables);
            }

            TreeList tl = envHost.TreeList;
            foreach (DocumentTableInfo tableInfo in tables)
            {
                //Метод AppendNode работает быстрее метода AddNode
                TreeListNode tableNode = tl.AppendNode(new object[] { "Таблица" }, parentNode);
                EnvTableManager newtableMngr = new EnvTableManager(tableInfo, envHost);
                envHost.Associate(newtableMngr, tableNode);

                newtableMngr.UpdateView();

                // Инициализируем дочерние манагеры
                IObjectManager[] tableChildMngrs = newtableMngr.CreateChildManagers();
                foreach (ObjectManager child in tableChildMngrs)
                {
                    //Метод AppendNode работает быстрее метода AddNode
                    TreeListNode childNode = tl.AppendNode(new object[] { "..." }, tableNode);
                    envHost.Associate(child, childNode);
                }
            }


            envHost.NotifyChanged(partenManager);
            partenManager.UpdateView();
            SelectNode(parentNode, environmentControl1.TreeList);
            this.CompareConfigs();
            isModified = true;

        }



        /// <summary>
        /// Adds a document type or operation node at index under docTypeNode and records it as
        /// modified. The manager subtree is created before SetNodeIndex moves the node and the item
        /// in its collection. With fromPasteDocuments the method returns right after the change
        /// notice. Otherwise it also selects the node, tells the parent manager about the new child
        /// and marks the form modified.
        /// </summary>
        TreeListNode PasteDocument(int index, TreeListNode docTypeNode, Object docType, DesignHost host, bool fromPasteDocuments = false)
        {
            DocumentTypesHost Host = ((EnvironmentHost)host).DocumentTypesHost;
            ObjectManager newManager = GetManager(docType, host, null);
            TreeListNode node = Host.TreeList.AppendNode(new object[] { "(...)" }, docTypeNode);
            Host.Associate(newManager, node);
            Host.RecursiveCreateObjectManagers(newManager, false);

            this.SetNodeIndex(index, newManager, Host.TreeList, node, docType);
            modifedObjects.Add(docType);
            host.NotifyChanged(newManager);
            if (fromPasteDocuments)
                return node;

            this.SelectNode(node, environmentControl1.TreeList);

            IObjectManager dtnt = Host.GetManager(docTypeNode);
            if (dtnt != null)
            {
                dtnt.OnChildManagerAdded(newManager);
            }
            isModified = true;

            return node;
        }

        /// <summary>
        /// Adds the pasted object's node under parentNode. An operation also gets its full manager
        /// subtree and is selected; a table gets its child placeholders.
        /// </summary>
        TreeListNode PasteObject(object action, ObjectManager objectMainManager, TreeListNode parentNode, IObjectManager objMngr)
        {
            DesignHost Host = objectMainManager.Host;
            ObjectManager manager = GetManager(action, Host, objMngr);
            TreeListNode node = Host.AddNode(manager, parentNode);

            if (manager is OperationManager)
            {
                OperationManager om = (OperationManager)manager;
                DocumentTypesHost docHost = om.Host;
                docHost.RecursiveCreateObjectManagers(manager, false);
                docHost.SelectNewNode(node);
                isModified = true;
            }
            else
            if (manager is EnvTableManager)
            {
                // Если это таблица
                BuildEDocumentTableInfo((EnvTableManager)manager, node, Host);
            }


            return node;
        }

        /// <summary>
        /// Copies the right node's object into the left tree. The copy is allowed when the target
        /// or its parent accepts the object, or when the target itself is a field. An operation
        /// taken from an operations list and dropped on an operations list node is appended: with 4
        /// operations the last index is 3 and the copy goes to 4, and an empty list gives -1 + 1 =
        /// 0. Anything else goes right after the target among its siblings. When refused, a message
        /// is shown and null is returned.
        /// </summary>
        public TreeListNode Paste(TreeListNode targetNode, TreeListNode sourceNode)
        {
            EnvironmentHost targetHost = environmentControl1.EnvironmentHost;
            EnvironmentHost sourceHost = environmentControl2.EnvironmentHost;

            TreeListNode newNode = null;

            string name;

            object targetObj = GetNodeValue(targetHost, targetNode, out name);

            object sourceObj = GetNodeValue(sourceHost, sourceNode, out name);

            bool canDrop = CanDrop(targetNode, sourceObj) || CanDrop(targetNode.ParentNode, sourceObj) ||
                            targetObj.GetType() == typeof(FieldInfo);

            if (!canDrop)
            {
                string erMsg = MultiLang.TR.Translate("BLJcag-2308", "The type of the object in the selected branch on the left\r\ndoes not match the type of the item being copied");
                MessageBox.Show(erMsg);
                return null;
            }
            IObjectManager omTo = targetHost.GetManager(targetNode);
            IObjectManager omFrom = sourceHost.GetManager(sourceNode.ParentNode);
            if (omTo is OperationsManager && omFrom is OperationsManager)
            {
                int indexOper = -1;
                if (targetNode.Nodes != null && targetNode.Nodes.LastNode != null)
                {
                    var lastNOde = targetNode.Nodes.LastNode;
                    indexOper = targetHost.TreeList.GetNodeIndex(lastNOde);
                }
                IObjectManager sourceManager = sourceHost.GetManager(sourceNode);
                object copy = this.Clone(sourceObj);
                return this.Paste(indexOper + 1, targetHost, null, targetNode, copy);
            }

            int targetNodeIndex = targetHost.TreeList.GetNodeIndex(targetNode);
            IObjectManager sourceNodeManager = sourceHost.GetManager(sourceNode);
            object tempCopy = this.Clone(sourceObj);

            IObjectManager a1 = environmentControl1.EnvironmentHost.GetManager(targetNode);
            return this.Paste(targetNodeIndex + 1, targetHost, a1, targetNode.ParentNode, tempCopy);
        }


        /// <summary>
        /// Moves the new node to index in the tree. When the parent manager's collection contains
        /// the copy, the copy is moved there too, so collection order matches tree order; a copy
        /// that is an ActionCollection is not reordered. For example, a copy appended at index 5
        /// and requested at index 2 ends at 2 in both.
        /// </summary>
        private void SetNodeIndex(int index, ObjectManager parentManager, TreeList TreeList, TreeListNode newNode, Object copy)
        {
            TreeList.SetNodeIndex(newNode, index);
            System.Collections.IList parentBase = ObjectManager.GetCollection(parentManager);

            if (parentBase != null)
            {
                if (!(copy is ActionCollection))
                {
                    int oldIndex = parentBase.IndexOf(copy);
                    if (oldIndex >= 0)
                        parentBase.ChangeItemIndex(oldIndex, index);
                }
            }
        }

        /// <summary>
        /// Nearest ActionMainManager from parentNode upward; null when no ancestor has one.
        /// </summary>
        ActionMainManager FindActionMainManager(EnvironmentHost TargetHost, TreeListNode parentNode)
        {
            while (parentNode != null)
            {
                ActionMainManager manager = TargetHost.GetManager(parentNode) as ActionMainManager;
                if (manager != null)
                    return manager;
                parentNode = parentNode.ParentNode;
            }

            return null;
        }

        /// <summary>
        /// Pastes an action under parentNode through the nearest action collection manager. The
        /// node is moved to index, made visible, given its manager subtree and a view update.
        /// objMngr is then notified and refreshed, so it must not be null on this path.
        /// </summary>
        public TreeListNode Paste(int index, EnvironmentHost TargetHost, IObjectManager objMngr, TreeListNode parentNode, Alnotor.Warehouse.Action copy)
        {
            ActionMainManager objectMainManager = FindActionMainManager(TargetHost, parentNode);

            ActionManager Manager = null;
            TreeListNode node = PasteAction(copy, objectMainManager, parentNode, out Manager);

            if (node != null)
            {
                SetNodeIndex(index, objectMainManager, TargetHost.TreeList, node, copy);
                DocumentTypesHost Host = objectMainManager.Host;
                TargetHost.TreeList.MakeNodeVisible(node);

                Host.RecursiveCreateObjectManagers(Manager, true);

                Host.UpdateView(copy);
                TargetHost.NotifyChanged(objMngr);
                objMngr.UpdateView();
                SelectNode(node, environmentControl1.TreeList);
                modifedObjects.Add(copy);
            }

            return node;
        }

        /// <summary>
        /// Pastes an action into a group; parentNode's manager must be a GroupActionManager.
        /// OnActionAdded gets the index read after SetNodeIndex, which is the node's final
        /// position.
        /// </summary>
        public TreeListNode PasteInGroupAction(int index, EnvironmentHost TargetHost, IObjectManager objMngr, TreeListNode parentNode, Alnotor.Warehouse.Action copy)
        {
            GroupActionManager objectMainManager = TargetHost.GetManager(parentNode) as GroupActionManager;

            var Host = objectMainManager.Host;
            ActionManager newmanager = Host.CreateObjectManager(copy) as ActionManager;
            TreeListNode node = Host.AddNode(newmanager, parentNode);

            this.SetNodeIndex(index, objectMainManager, TargetHost.TreeList, node, copy);

            int index2 = parentNode.TreeList.GetNodeIndex(node);
            Host.OnActionAdded(index2, newmanager);

            node.Expanded = false;

            Host.SelectNewNode(node);

            modifedObjects.Add(copy);
            return node;

        }

        /// <summary>
        /// Вставляем объекты и действия
        /// </summary>
        public TreeListNode Paste(int index, EnvironmentHost TargetHost, IObjectManager objMngr, TreeListNode parentNode, object copy)
        {
            // Dispatch order matters: a group parent comes first and requires copy to be an
            // Action. Any other action goes to the action paste, document types and operations go
            // to PasteDocument, and everything else goes through PasteObject. A field pasted under
            // a TableManager is also added to that table's Fields.
            if (parentNode.Tag is GroupActionManager)
            {
                return this.PasteInGroupAction(index, TargetHost, objMngr, parentNode, (Alnotor.Warehouse.Action)copy);
            }

            if (copy is Alnotor.Warehouse.Action)
            {
                return this.Paste(index, TargetHost, objMngr, parentNode, (Alnotor.Warehouse.Action)copy);
            }


            var objectMainManager = TargetHost.GetManager(parentNode) as ObjectManager;

            if (copy is DocumentType || copy is Operation)
            {
                return PasteDocument(index, parentNode, copy, objectMainManager.Host);
            }

            ActionManager Manager = null;
            TreeListNode node = PasteObject(copy, objectMainManager, parentNode, objMngr);

            if (node != null)
            {
                SetNodeIndex(index, objectMainManager, TargetHost.TreeList, node, copy);
                DesignHost Host = objectMainManager.Host;
                TargetHost.TreeList.MakeNodeVisible(node);
                if (copy is FieldInfo)
                {
                    if (objectMainManager is TableManager)
                    {
                        TableManager t4 = (TableManager)objectMainManager;
                        t4.DocumentTable.Fields.Add((FieldInfo)copy);
                    }
                }

                Host.RecursiveCreateObjectManagers(Manager, true);

                Host.UpdateView(copy);
                TargetHost.NotifyChanged(objMngr);
                objMngr.UpdateView();
                SelectNode(node, environmentControl1.TreeList);
                modifedObjects.Add(copy);
            }

            return node;
        }

        /// <summary>
        /// Action-only paste: the cloned source, which must be an Action, goes after targetNode
        /// among its siblings, under the nearest action collection manager above the parent. The
        /// target's manager handles the reorder and the change notice. Returns null without a
        /// message when the drop is not allowed.
        /// </summary>
        public TreeListNode Paste(TreeListNode targetNode, object sourceObj)
        {
            EnvironmentHost targetHost = environmentControl1.EnvironmentHost;

            TreeListNode newNode = null;

            string name;

            object targetObj = GetNodeValue(targetHost, targetNode, out name);

            bool canDrop = CanDrop(targetNode, sourceObj) || CanDrop(targetNode.ParentNode, sourceObj);

            if (canDrop)
            {
                int targetNodeIndex = targetHost.TreeList.GetNodeIndex(targetNode);

                Alnotor.Warehouse.Action copy = (Alnotor.Warehouse.Action)Clone(sourceObj);
                IObjectManager a = targetHost.GetManager(targetNode);
                var eMngr = FindActionMainManager(targetHost, targetNode.ParentNode);
                ActionManager Manager = null;
                newNode = PasteAction(copy, eMngr, targetNode.ParentNode, out Manager);

                if (newNode != null)
                {
                    SetNodeIndex(targetNodeIndex + 1, a as ObjectManager, targetHost.TreeList, newNode, copy);
                    DocumentTypesHost Host = eMngr.Host;
                    targetHost.TreeList.MakeNodeVisible(newNode);
                    Host.RecursiveCreateObjectManagers(Manager, true);
                    Host.UpdateView(copy);
                    targetHost.NotifyChanged(a);
                    a.UpdateView();
                    modifedObjects.Add(copy);
                }
            }

            return newNode;
        }

        /// <summary>
        /// Removes the object from the parent's collection when that collection holds actions or
        /// document types. For other parents, ReplaceNode relies on the Remove command it runs
        /// next.
        /// </summary>
        private void RemoveFromEnvironment(TreeListNode parentNode, Object Obj)
        {
            EnvironmentHost targetHost = environmentControl1.EnvironmentHost;
            object targetObj = GetNodeValue(targetHost, parentNode);
            if (targetObj is ActionCollection)
            {
                ActionCollection ac = (ActionCollection)targetObj;
                ac.Remove((Alnotor.Warehouse.Action)Obj);
                return;
            }

            if (targetObj is DocumentTypeCollection)
            {
                DocumentTypeCollection ac = (DocumentTypeCollection)targetObj;
                ac.Remove((DocumentType)Obj);
                return;
            }

        }

        /// <summary>
        /// Заменяем объект: вырезаем старый объект и вставляем новый объект на
        /// старую позицию старого объекта
        /// </summary>
        public void ReplaceNode(TreeListNode targetNode, object sourceObj)
        {
            // Replaces the left node's object with sourceObj, which must have exactly the same
            // runtime type. Collection-level nodes (action lists, common fields, tables, product
            // schema, barcode templates, document types, operations and fields) are rebuilt by
            // their own methods. A single object is removed from its parent collection and tree,
            // and the source is pasted at the old index; the index is read before removal, so an
            // object at index 2 is replaced at index 2. sourceObj is inserted as it is, so callers
            // pass a clone or a freshly loaded object.
            EnvironmentHost targetHost = environmentControl1.EnvironmentHost;

            object targetObj = GetNodeValue(targetHost, targetNode);
            if (targetObj.GetType() != sourceObj.GetType())
            {
                MessageBox.Show(MultiLang.TR.Translate("BLJcZg-2307", "The types of objects to be replaced must be the same"));
                return;
            }

            int targetNodeIndex = targetHost.TreeList.GetNodeIndex(targetNode);

            TreeListNode parentNode = targetNode.ParentNode;

            var om = targetHost.GetManager(targetNode);

            if (om is ActionMainManager)
            {
                this.ReplaceActionsCollection((ActionMainManager)om, targetNode, (Alnotor.Warehouse.ActionCollection)sourceObj);
                return;
            }
            if (om is ProductFieldsManager)
            {
                this.ReplaceEnvironmentCommonFields((ProductFieldsManager)om, targetNode, (Alnotor.Warehouse.FieldInfoCollection)sourceObj);
                return;
            }

            if (om is EnvTablesManager)
            {
                this.ReplaceEnvTables((EnvTablesManager)om, targetNode, (DocumentTableInfoCollection)sourceObj);
                return;
            }

            if (om is ProductSchemaManager)
            {
                this.ReplaceProductSchema((ProductSchemaManager)om, targetNode, (Alnotor.Warehouse.ProductSchema)sourceObj);
                return;
            }
            if (om is ProductBarcodeTemplatesManager)
            {
                this.ReplaceProductBarcodeTemplates((ProductBarcodeTemplatesManager)om, targetNode, (Alnotor.Warehouse.StringCollection)sourceObj);
                return;
            }
            if (om is DocumentTypesManager)
            {
                this.ReplaceDocuments((DocumentTypesManager)om, targetNode, (Alnotor.Warehouse.DocumentTypeCollection)sourceObj);
                return;
            }
            if (om is OperationsManager)
            {
                this.ReplaceOperations((OperationsManager)om, targetNode, (OperationCollection)sourceObj);
                return;
            }
            if (om is FieldsManager)
            {
                this.ReplaceFields((FieldsManager)om, targetNode, (FieldInfoCollection)sourceObj);
                return;
            }




            if (targetNodeIndex < 0)
            {
                // A negative index pastes at position 0 without removing anything.
                targetNodeIndex = 0;
            }
            else
            {
                RemoveFromEnvironment(parentNode, targetObj);
                targetHost.ExecuteCommand(Commands.Remove, targetNode);
            }
            this.Paste(targetNodeIndex, targetHost, om, parentNode, sourceObj);

            if (targetObj is FieldInfo && sourceObj is FieldInfo)
            {
                var source = sourceObj as FieldInfo;
                var target = targetObj as FieldInfo;
                // The replacement field keeps the target's DirName.
                source.DirName = target.DirName;
            }

            this.CompareConfigs();
            isModified = true;
        }




        /// <summary>
        /// Copies the left splitter distance to the right container. Only a user drag sets
        /// spliterMoving, and the flag is cleared before the assignment. The SplitterMoved raised
        /// on the other container by that assignment therefore stops at the flag check instead of
        /// echoing back.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (!spliterMoving)
                return;
            spliterMoving = false;
            this.splitContainer2.SplitterDistance = splitContainer1.SplitterDistance;
        }

        /// <summary>
        /// Same as the left handler, with the right container driving the left one.
        /// </summary>
        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {

            if (!spliterMoving)
                return;
            spliterMoving = false;
            this.splitContainer1.SplitterDistance = splitContainer2.SplitterDistance;
        }
        private bool spliterMoving;
        private void splitContainer1_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            spliterMoving = true;
        }

        private void splitContainer2_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            spliterMoving = true;
        }

        /// <summary>
        /// Names of the properties that differ between the selected left node's object and its
        /// right partner. Returns null when there is no left control or the selection is not marked
        /// changed.
        /// </summary>
        public List<string> GetChangedProps()
        {
            if (environmentControl1 == null)
                return null;

            TreeListNode currentNode = environmentControl1.TreeList.Selection[0];

            if (!ChangeNodes1.Contains(currentNode))
                return null;

            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;

            TreeListNode node = Find2Node(currentNode);

            string DisplayText = "";

            object oldObj = GetNodeValue(envHost1, currentNode, out DisplayText);
            object obj = GetNodeValue(envHost2, node, out DisplayText);

            return ObjectComparer.GetChangedProperties(oldObj, obj);
        }

        /// <summary>
        /// Value of the named property on the right partner of the selected changed left node.
        /// Returns "" when there is no left control and null when the selection is not changed.
        /// </summary>
        public object GetPropValue2Object(string PropName)
        {
            if (environmentControl1 == null)
                return "";

            TreeListNode currentNode = environmentControl1.TreeList.Selection[0];

            if (!ChangeNodes1.Contains(currentNode))
                return null;

            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;

            TreeListNode node = Find2Node(currentNode);

            string DisplayText = "";

            object obj = GetNodeValue(envHost2, node, out DisplayText);

            return ObjectComparer.GetPropertyValue(PropName, obj.GetType(), obj);
        }

        /// <summary>
        /// Serializes an object to tab-indented XML text with the shared DataUtil serializer. The
        /// writer is disposed before the text is read, so all output has been flushed.
        /// </summary>
        public string SaveObjectToString(object obj)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = "\t";

            StringBuilder sb = new StringBuilder();

            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sw, settings))
                {
                    DataUtil.Serializer.Serialize(writer, obj);
                }
                return sw.ToString();
            }

        }

        /// <summary>
        /// Shows a text diff of the serialized left and right objects for a changed left selection;
        /// a missing object becomes empty text. The diff comparison type is set to XML globally
        /// before the view is built. Saving from the diff calls saveNodeFromDiff with the left
        /// node.
        /// </summary>
        public void OnTreeList_MouseDoubleClick()
        {
            if (environmentControl1 == null)
                return;

            TreeListNode currentNode = environmentControl1.TreeList.Selection[0];

            if (!ChangeNodes1.Contains(currentNode))
                return;

            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;

            TreeListNode node = Find2Node(currentNode);

            string DisplayText = "";

            object obj1 = GetNodeValue(envHost1, currentNode, out DisplayText);
            object obj2 = GetNodeValue(envHost2, node, out DisplayText);

            string item1 = obj1 == null ? "" : DataUtil.SaveObjectToString(obj1);
            string item2 = obj2 == null ? "" : DataUtil.SaveObjectToString(obj2);

            Diff.Net.Options.CompareType = Diff.Net.CompareType.Xml;


            var diff = new Menees.Diffs.Controls.ToSaveNode(currentNode, saveNodeFromDiff);


            ShowDiffForm(item1, item2, diff);

        }

        /// <summary>
        /// Finds the left node showing obj and tells the host of its parent's manager that the
        /// node's manager changed. Nothing happens when obj has no node or the parent has no
        /// ObjectManager.
        /// </summary>
        public void SetChangeObject(object obj)
        {
            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            TreeListNode currentNode = envHost1.GetView(obj);

            if (currentNode == null)
                return;
            ObjectManager om = envHost1.GetManager(currentNode.ParentNode) as ObjectManager;
            if (om == null)
                return;
            IObjectManager om2 = envHost1.GetManager(currentNode);
            om.Host.NotifyChanged(om2);
            return;
        }

        /// <summary>
        /// Applies text saved from the node diff. The first tab is shown again, the text is
        /// deserialized and replaces the left node, and the new object is recorded and its change
        /// announced. ReplaceNode already reruns the comparison, and it runs once more here.
        /// </summary>
        private void saveNodeFromDiff(object node, string str)
        {
            tabControl1.SelectedIndex = 0;
            object obj = DataUtil.LoadObjectFromString(str);
            this.ReplaceNode((TreeListNode)node, obj);
            this.CompareConfigs();
            isModified = true;
            modifedObjects.Add(obj);
            SetChangeObject(obj);
        }

        /// <summary>
        /// Opens a property diff whose save callback treats the text either as a whole collection
        /// or as a single value.
        /// </summary>
        public void ShowDiffForm(PropertyDescriptor propDesc, string itemA, string itemB, bool isCollection)
        {
            Menees.Diffs.Controls.ToSaveProps diff = null;
            if (isCollection)
            {
                diff = new Menees.Diffs.Controls.ToSaveProps(propDesc, savePropCollectionFromDiff);
            }
            else
            {
                diff = new Menees.Diffs.Controls.ToSaveProps(propDesc, savePropFromDiff);
            }


            ShowDiffForm(itemA, itemB, diff);
        }

        private void savePropCollectionFromDiff(PropertyDescriptor propDesc, string str)
        {
            SavePropFromDiff(propDesc, str, true);
        }

        private void savePropFromDiff(PropertyDescriptor propDesc, string str)
        {
            SavePropFromDiff(propDesc, str, false);
        }

        /// <summary>
        /// Applies a value saved from the property diff to the owner object of propDesc, which must
        /// be a PropertyDescriptorBase. String properties take the text as it is, collections are
        /// deserialized, and other types go through the property's TypeConverter; when that cannot
        /// convert from string, nothing is applied. Collections are written through reflection by
        /// member name, except Columns, which is written to the member named columns. Single values
        /// go through SetValue. Afterwards the grid is refreshed, the comparison rerun and the
        /// owner recorded.
        /// </summary>
        private void SavePropFromDiff(PropertyDescriptor propDesc, string str, bool isCollection)
        {
            tabControl1.SelectedIndex = 0;
            object obj = str;
            if (propDesc.PropertyType != typeof(string))
            {
                if (isCollection)
                {
                    obj = DataUtil.LoadObjectFromString(str);
                }
                else
                {
                    TypeConverter tc = propDesc.Converter;
                    if (!tc.CanConvertFrom(typeof(string)))
                        return;
                    obj = tc.ConvertFrom(str);
                }
            }

            var oldObj = ((Special.Design.PropertyDescriptorBase)propDesc).PropertyOwner;
            if (isCollection)
            {
                if (propDesc.Name == "Columns")
                {
                    SetInvoke(oldObj, "columns", obj);
                }
                else
                {
                    SetInvoke(oldObj, propDesc.Name, obj);
                }

            }
            else
            {
                propDesc.SetValue(oldObj, obj);
            }

            EnviropmentHostForCompareConfig host = environmentControl1.EnvironmentHost as EnviropmentHostForCompareConfig;
            host.RefreshPropertyGrid();
            this.CompareConfigs();
            isModified = true;
            modifedObjects.Add(oldObj);
            SetChangeObject(oldObj);
        }


        /// <summary>
        /// Hosts a new borderless diff form inside the second tab, replacing whatever that tab
        /// held, and switches to that tab. An error is shown in a message box and leaves the
        /// selected tab unchanged. The wait cursor ends when the using block ends.
        /// </summary>
        public void ShowDiffForm(string itemA, string itemB, Menees.Diffs.Controls.IToSave toSave)
        {
            using (new WaitCursor(this))
            {
                try
                {
                    FileDiffForm diffForm = new FileDiffForm();
                    diffForm.TopLevel = false;
                    tabPage2.Controls.Clear();
                    tabPage2.Controls.Add(diffForm);
                    diffForm.FormBorderStyle = FormBorderStyle.None;
                    diffForm.Dock = DockStyle.Fill;
                    diffForm.ShowDifferences(new ShowDiffArgs(itemA, itemB, DiffType.Text, toSave));

                    this.tabControl1.SelectedIndex = 1;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
            }
        }



        /// <summary>
        /// "Replace the branch": replaces the selected changed left node with a clone of its right
        /// partner, and ignores an unchanged selection. Any changed node is accepted, not only
        /// actions.
        /// </summary>
        internal void ReplaceAction()
        {
            if (environmentControl1 == null)
                return;

            TreeListNode currentNode = environmentControl1.TreeList.Selection[0];

            if (!ChangeNodes1.Contains(currentNode))
                return;

            EnvironmentHost envHost1 = environmentControl1.EnvironmentHost;
            EnvironmentHost envHost2 = environmentControl2.EnvironmentHost;

            TreeListNode node = Find2Node(currentNode);

            object obj = GetNodeValue(envHost2, node);

            this.ReplaceNode(currentNode, Clone(obj));
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.ReplaceAction();
        }

        /// <summary>
        /// Cохранение изменения, если загрузка из папки
        /// </summary>
        void SaveChanged()
        {
            // Writes the left side back to origConfigPath in path mode. When the path is a file
            // and held a whole environment, the left environment is serialized over it. When it
            // held a single element, loadedObjectFromFile (the instance shown and edited on the
            // left) is persisted into the file's folder. A folder gets every file of the left
            // environment, and a path that is neither changes nothing.
            Alnotor.Warehouse.Environment envToSave = environmentControl1.GetEnvironment();

            if (File.Exists(origConfigPath))
            {
                string configFolder = Path.GetDirectoryName(origConfigPath);

                var configEl = loadedObjectFromFile;

                if (configEl is Environment)
                {
                    Alnotor.Warehouse.EnvironmentFiles.Serializer.Serialize(envToSave, origConfigPath);
                }
                else
                {

                    if (configEl is DocumentType)
                    {
                        Alnotor.Warehouse.EnvironmentFiles.PersistToFile((DocumentType)configEl, configFolder);
                    }
                    else if (configEl is Alnotor.Warehouse.Operation)
                    {
                        Alnotor.Warehouse.EnvironmentFiles.PersistToFile((Alnotor.Warehouse.Operation)configEl, configFolder);
                    }
                    else if (configEl is DocumentTableInfo)
                    {
                        Alnotor.Warehouse.EnvironmentFiles.PersistToFile((DocumentTableInfo)configEl, configFolder);
                    }
                    else if (configEl is WarehouseCollection)
                    {
                        Alnotor.Warehouse.EnvironmentFiles.PersistToFile((WarehouseCollection)configEl, configFolder);
                    }
                }

            }
            else
            {
                if (Directory.Exists(origConfigPath))
                    Alnotor.Warehouse.EnvironmentFiles.PersistAllToFiles(environmentControl1.GetEnvironment(), origConfigPath);
            }
        }

        /// <summary>
        /// Drops difference entries whose node is no longer in a tree. It walks backwards so
        /// RemoveAt does not shift the entries still to be visited.
        /// </summary>
        void CheckRemovedchangeNodesEnumerable()
        {
            for (int i = changeNodesEnumerable.Count - 1; i > -1; i--)
            {
                ChangeNodeInfo inf = changeNodesEnumerable[i];
                if (inf.Node.ParentNode == null)
                    changeNodesEnumerable.RemoveAt(i);
            }
        }

        /// <summary>
        /// Selects a difference relative to node in changeNodesEnumerable: 0 selects node's own
        /// entry, -1 the previous one and any other value the next one. At either end nothing is
        /// selected, but the index is still set to -1 or to Count; with three entries and node at
        /// index 2, "next" sets 3 and returns. IsRight decides which tree the selection is made in.
        /// </summary>
        void SelectChangeNode(TreeListNode node, int nextOrPrevNode)
        {
            for (int i = 0; i < changeNodesEnumerable.Count; i++)
            {
                ChangeNodeInfo inf = changeNodesEnumerable[i];
                if (inf.Node == node)
                {
                    if (nextOrPrevNode == 0)
                        currentNodeFormConfComparer = i;
                    else if (nextOrPrevNode == -1)
                    {
                        currentNodeFormConfComparer = i - 1;
                        if (currentNodeFormConfComparer == -1)
                            return;
                        inf = changeNodesEnumerable[currentNodeFormConfComparer];
                    }
                    else
                    {
                        currentNodeFormConfComparer = i + 1;
                        if (currentNodeFormConfComparer >= changeNodesEnumerable.Count)
                            return;
                        inf = changeNodesEnumerable[currentNodeFormConfComparer];

                    }
                    node = inf.Node;
                    if (inf.IsRight)
                        SelectNode(node, environmentControl2.TreeList);
                    else
                        SelectNode(node, environmentControl1.TreeList);

                    break;
                }
            }
        }

        /// <summary>
        /// Right partner of a left node from leftNodeToRight. A partner without a parent node is
        /// dropped from the map and reported as not found.
        /// </summary>
        bool FindLeftNode(TreeListNode node, out TreeListNode node2)
        {
            node2 = null;
            bool fnd = leftNodeToRight.ContainsKey(node);
            if (!fnd)
                return false;

            node2 = leftNodeToRight[node];
            if (node2.ParentNode == null)
            {
                leftNodeToRight.Remove(node);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Empties the image cache, then saves or hands back the left side. In editor mode the host
        /// gets the editor as MainForm when it has none, and the editor's grid is put back into the
        /// static member. When the left side came from the editor and was modified, the editor
        /// recalculates its environment with the left environment and the touched objects.
        /// </summary>
        private void CompareConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.codeCellsCache.Clear();

            if (gitCompareConfig)
            {

                // Path-based comparisons save only to the original path and only if the user
                // agrees (a side that did not load closes the window with nothing to save). The
                // editor's grid is not involved, so nothing else is done.
                if (isModified || environmentControl1 != null && environmentControl1.EnvironmentHost.IsChanged)
                {
                    DialogResult result =
                        MessageBox.Show(MultiLang.TR.Translate("BLJcWg-2305", "The configuration has been changed! Save the configuration to a file?"),
                             MultiLang.TR.Translate("BLJcXA-2306", "ZalvaVik - Configuration comparison"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (result == DialogResult.No)
                        return;


                    SaveChanged();
                }
                return;
            }
            if (environmentControl1.EnvironmentHost.MainForm == null)
                environmentControl1.EnvironmentHost.MainForm = editorMainForm;
            SetInvoke(typeof(EditorMainForm), "mainPropertyGrid", oldmainPropertyGrid);
            if (this.parentEnvironmentControl != null && this.isModified)
                this.editorMainForm.RecalcEnvironment(this.environmentControl1.GetEnvironment(), this.modifedObjects.ToArray());

        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Panel panelCommand;
        private SplitContainer MainsplitContainer;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        /// <summary>
        /// Captions: button1 is "Compare branches", button2 "Replace the branch", CopyAction "Copy
        /// a branch" and CompareConfButton "Update".
        /// </summary>
        private Button button1;
        private Button CopyAction;
        private Button CompareConfButton;
        /// <summary>
        /// Tab 0 holds the two trees with their grids and tab 1 holds the diff view; saving from a
        /// diff switches back to tab 0.
        /// </summary>
        public TabControl tabControl1;
        private TabPage tabPage1;
        public TabPage tabPage2;
        private Button button2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

   
        
        /// <summary>
        /// Lays out a command panel docked at the top and a tab control below it. The first tab
        /// holds MainsplitContainer, with splitContainer1 on the left and splitContainer2 on the
        /// right. Each of those is split horizontally into a tree area above and a property area
        /// below, and both have their splitter events wired for synchronisation.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompareConfigForm));
            this.panelCommand = new System.Windows.Forms.Panel();
            this.CopyAction = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.CompareConfButton = new System.Windows.Forms.Button();
            this.MainsplitContainer = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panelCommand.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainsplitContainer)).BeginInit();
            this.MainsplitContainer.Panel1.SuspendLayout();
            this.MainsplitContainer.Panel2.SuspendLayout();
            this.MainsplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelCommand
            // 
            this.panelCommand.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelCommand.Controls.Add(this.CopyAction);
            this.panelCommand.Controls.Add(this.button2);
            this.panelCommand.Controls.Add(this.button1);
            this.panelCommand.Controls.Add(this.CompareConfButton);
            this.panelCommand.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCommand.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panelCommand.Location = new System.Drawing.Point(0, 0);
            this.panelCommand.Name = "panelCommand";
            this.panelCommand.Size = new System.Drawing.Size(933, 34);
            this.panelCommand.TabIndex = 0;
            // 
            // CopyAction
            // 
            this.CopyAction.Dock = System.Windows.Forms.DockStyle.Left;
            this.CopyAction.Location = new System.Drawing.Point(388, 0);
            this.CopyAction.Name = "CopyAction";
            this.CopyAction.Size = new System.Drawing.Size(116, 30);
            this.CopyAction.TabIndex = 3;
            this.CopyAction.Text = MultiLang.TR.Translate("BLIKaA-1381", "Copy a branch");
            this.CopyAction.UseVisualStyleBackColor = true;
            this.CopyAction.Click += new System.EventHandler(this.CopyAction_Click);
            // 
            // button2
            // 
            this.button2.Dock = System.Windows.Forms.DockStyle.Left;
            this.button2.Location = new System.Drawing.Point(284, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(104, 30);
            this.button2.TabIndex = 2;
            this.button2.Text = MultiLang.TR.Translate("BLIKaA-1382", "Replace the branch");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.Dock = System.Windows.Forms.DockStyle.Left;
            this.button1.Location = new System.Drawing.Point(166, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(118, 30);
            this.button1.TabIndex = 1;
            this.button1.Text = MultiLang.TR.Translate("BLIKaA-1383", "Compare branches");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // CompareConfButton
            // 
            this.CompareConfButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.CompareConfButton.Location = new System.Drawing.Point(0, 0);
            this.CompareConfButton.Name = "CompareConfButton";
            this.CompareConfButton.Size = new System.Drawing.Size(166, 30);
            this.CompareConfButton.TabIndex = 0;
            this.CompareConfButton.Text = MultiLang.TR.Translate("BLIKaA-1384", "Update");
            this.CompareConfButton.UseVisualStyleBackColor = true;
            this.CompareConfButton.Click += new System.EventHandler(this.CompareConfButton_Click);
            // 
            // MainsplitContainer
            // 
            this.MainsplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainsplitContainer.Location = new System.Drawing.Point(3, 3);
            this.MainsplitContainer.Name = "MainsplitContainer";
            // 
            // MainsplitContainer.Panel1
            // 
            this.MainsplitContainer.Panel1.Controls.Add(this.splitContainer1);
            // 
            // MainsplitContainer.Panel2
            // 
            this.MainsplitContainer.Panel2.Controls.Add(this.splitContainer2);
            this.MainsplitContainer.Size = new System.Drawing.Size(919, 608);
            this.MainsplitContainer.SplitterDistance = 419;
            this.MainsplitContainer.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(419, 608);
            this.splitContainer1.SplitterDistance = 388;
            this.splitContainer1.TabIndex = 0;
            this.splitContainer1.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.splitContainer1_SplitterMoving);
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // splitContainer2
            // 
            this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Size = new System.Drawing.Size(496, 608);
            this.splitContainer2.SplitterDistance = 388;
            this.splitContainer2.TabIndex = 0;
            this.splitContainer2.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.splitContainer2_SplitterMoving);
            this.splitContainer2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer2_SplitterMoved);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 34);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(933, 640);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.MainsplitContainer);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(925, 614);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text =  MultiLang.TR.Translate("BLIKaA-1385", "Osn");
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(925, 614);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = MultiLang.TR.Translate("BLIKaA-1386", "Comparison of properties");
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // CompareConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(933, 674);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panelCommand);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CompareConfigForm";
            this.Text = MultiLang.TR.Translate("BLIKaA-1378", "Comparison of configurations");
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CompareConfigForm_FormClosed);
            this.panelCommand.ResumeLayout(false);
            this.MainsplitContainer.Panel1.ResumeLayout(false);
            this.MainsplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MainsplitContainer)).EndInit();
            this.MainsplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
