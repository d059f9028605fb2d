extern alias client;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Design;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The configuration designer's jobs through its main window (073's EditorMainForm on a folder database, as 087's
    /// Main opens it with `/id`): a tree node is selected and the command's toolbar button clicked, as the user does.
    /// </summary>
    public class DesignerJobsTests
    {
        /// <summary>
        /// A document type with a header field, and an operation with a screen step and a key handler on it, added
        /// with the tree's commands and saved with the Save button, are in the database's configuration as the
        /// designer reads it at its next start (StorageConnector.GetEnvironment), beside the document type it had.
        /// </summary>
        [Fact]
        public void AddedDocumentTypeAndOperationAreSavedAndReadBack()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                string[] added = Domain("designer").AddDocumentTypeAndOperation(instance.Id);
                Assert.Equal("", added[4]);
                Assert.DoesNotContain("*", added[3]);

                var connector = new StorageConnector(false);
                connector.SelectCurrentApp(instance.Id);
                var read = connector.GetEnvironment();
                var readType = read.DocumentTypes.Cast<DocumentType>().Single(t => t.Name == added[0]);
                Assert.Equal(added[1], readType.Alias);
                Assert.Equal("String", Assert.Single(readType.Fields.Cast<Alnotor.Warehouse.FieldInfo>()).FieldType);
                var readScreen = Assert.IsType<ScanAction>(Assert.Single(read.Operations.FindByName(added[2]).Actions));
                Assert.Single(readScreen.KeyJumps);
                Assert.Contains(read.DocumentTypes.Cast<DocumentType>(), t => t.Name == "Приход");
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// A document type's node selected in the designer's tree: on a first start (no saved panel sizes) the tree is seen
        /// between the Actions list and the Features panel; the node shows the type's name (it has no alias); the Features
        /// panel (the property grid) shows the document type as its designer gives it, also after a modal box disabled the
        /// window; its alias set there (as the grid's text box sets it) marks the configuration changed (the title's star),
        /// and the Save button writes it: the designer's next read has it.
        /// </summary>
        [Fact]
        public void AliasSetInThePropertyGridIsSaved()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                string[] edited = Domain("designer, grid").SetAliasInTheGrid(instance.Id, "Приход", "Поступление");
                Assert.Equal(new[] { "True", "Приход", "True", "ZalvaVik - Control Panel - 1C folder test *", "Приход", "" }, edited);

                var connector = new StorageConnector(false);
                connector.SelectCurrentApp(instance.Id);
                Assert.Equal("Поступление", connector.GetEnvironment().DocumentTypes.Cast<DocumentType>().Single(t => t.Name == "Приход").Alias);
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// A document type renamed in the tree's editor (F2 on its node, the new alias typed, Enter) and one removed with the
        /// Remove button (a type added and saved first; the removal marks the configuration changed) reach the saved
        /// configuration: read back, the first has the new alias and the second is gone.
        /// </summary>
        [Fact]
        public void RenamedAndRemovedDocumentTypesReachTheSavedConfiguration()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                string[] edited = Domain("designer, rename").RenameAndRemoveDocumentTypes(instance.Id, "Поступление");
                Assert.EndsWith("*", edited[1]);
                Assert.Equal("", edited[2]);

                var connector = new StorageConnector(false);
                connector.SelectCurrentApp(instance.Id);
                var read = Assert.Single(connector.GetEnvironment().DocumentTypes.Cast<DocumentType>());
                Assert.Equal("Приход", read.Name);
                Assert.Equal("Поступление", read.Alias);
                Assert.NotEqual(edited[0], read.Name);
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// The tree's context menu (a right-click on a document type's node, EnvironmentControl's BuildPopup) lists the
        /// node's commands alone, the same at the third right-click as at the first.
        /// </summary>
        [Fact]
        public void ContextMenuListsTheNodesCommandsOnlyAtEveryRightClick()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                string[][] menus = Domain("designer, menu").RightClicks(instance.Id, 3);
                Assert.DoesNotContain("Aaaa", menus[0]);
                Assert.Contains("Add a document type", menus[0]);
                Assert.Equal(menus[0], menus[2]);
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// Two tables added with the Add command under the database's document type's tables and saved with the Save button
        /// are in its configuration as the designer reads it at its next start, each under its own name.
        /// </summary>
        [Fact]
        public void TablesAddedToADocumentTypeAreSaved()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                string[] added = Domain("designer, tables").AddTables(instance.Id);
                Assert.Equal("", added[2]);
                Assert.NotEqual(added[0], added[1]);
                var connector = new StorageConnector(false);
                connector.SelectCurrentApp(instance.Id);
                var read = connector.GetEnvironment().DocumentTypes.Cast<DocumentType>().Single(t => t.Name == "Приход");
                Assert.Equal(added.Take(2), read.Tables.Cast<DocumentTableInfo>().Select(t => t.Name).Where(added.Contains));
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// The pallets of a folder database (given by the connector's SetPallets, as 1C gives them) are still there after
        /// the designer opened the database and saved it with the Save button: it reads the book with the configuration
        /// (StorageConnector.GetPallets) and writes it back.
        /// </summary>
        [Fact]
        public void SaveKeepsTheDatabasesPallets()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            var kept = PalletsBook.Pallets.Cast<Pallet>().ToList();
            try
            {
                var connector = new StorageConnector(false);
                connector.SelectCurrentApp(instance.Id);
                PalletsBook.Pallets.Clear();
                PalletsBook.Pallets.Add(new Pallet { Barcode = "PL0001" });
                connector.SetPallets(new PalletsBook());

                Assert.Equal("", Domain("designer, pallets").Save(instance.Id));

                PalletsBook.Pallets.Clear();
                Assert.NotNull(connector.GetPallets());
                Assert.Equal("PL0001", Assert.Single(PalletsBook.Pallets.Cast<Pallet>()).Barcode);
            }
            finally
            {
                PalletsBook.Pallets.Clear();
                foreach (var pallet in kept) PalletsBook.Pallets.Add(pallet);
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// A printer added in the printers' section (its Add command) as a print-to-image printer: the section's Save
        /// refuses it while it names no folder for the images (CheckPrinters) and writes it once it does, with the mapping
        /// added under it (the printer's Add command); the database's printers' book then reads both back.
        /// </summary>
        [Fact]
        public void PrinterAddedInThePrintersSectionIsSavedOnceItPassesItsCheck()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            var kept = PrintersBook.Printers.Cast<Printer>().ToList();
            var keptMappings = PrintersBook.PrinterMappings.ToList();
            try
            {
                string[] added = Domain("designer, printers").AddPrinter(instance.Id, instance.Folders.MainDataFolder);
                Assert.Equal(new[] { "False", "True" }, added.Skip(1).Take(2));
                Assert.Equal("", added[3]);

                PrintersBook.Printers.Clear();
                PrintersBook.PrinterMappings.Clear();
                var connector = new StorageConnector(false);
                connector.SelectCurrentApp(instance.Id);
                Assert.NotNull(connector.GetPrintersBook());
                var read = Assert.Single(PrintersBook.Printers.Cast<Printer>());
                Assert.Equal(added[0], read.Id);
                Assert.Equal(instance.Folders.MainDataFolder, read.DirPrintLabelImage);
                var mapping = Assert.Single(PrintersBook.PrinterMappings);
                Assert.Equal(new[] { added[0], "Склад 1" }, new[] { mapping.PrinterId, mapping.WarehouseId });
            }
            finally
            {
                PrintersBook.Printers.Clear();
                foreach (var printer in kept) PrintersBook.Printers.Add(printer);
                PrintersBook.PrinterMappings.Clear();
                PrintersBook.PrinterMappings.AddRange(keptMappings);
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// The users' section of the designer's tree (EnvironmentHost.RefreshUsers, as BuildTree and the groups' page's
        /// refresh reach it) shows the database's groups, each with its users below it, at the opening and again after a
        /// group and its user joined the books and the groups' page (UserGroupsForm) was refreshed.
        /// </summary>
        [Fact]
        public void UsersSectionShowsTheGroupsWithTheirUsersAfterARefresh()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                Assert.Equal(new[] { "Кладовщики: Петров", "Кладовщики: Петров; Грузчики: Сидоров" }, Domain("designer, users").UsersSection(instance.Id));
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// The Save button on a database whose configuration folder cannot be written (a file stands in its place):
        /// the designer's error box comes up, the title keeps the unsaved star.
        /// </summary>
        [Fact]
        public void SaveThatCannotWriteShowsTheErrorAndKeepsTheEditsUnsaved()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                string[] added = Domain("designer, unwritable").AddDocumentTypeAndOperation(instance.Id, instance.Folders.MainDataFolder);
                Assert.Contains("ZalvaVik - Control Panel", added[4]);
                Assert.EndsWith("*", added[3]);
            }
            finally
            {
                System.IO.File.Delete(instance.Folders.MainDataFolder);
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>
        /// Two configurations compared (CompareConfigForm over two configuration folders): of the same document types
        /// the one whose header field differs is marked changed on both sides, the one only the second holds is
        /// marked added on its side, the equal one neither; a side that is no configuration closes the window.
        /// </summary>
        [Fact]
        public void CompareShowsTheDifferingDocumentTypes()
        {
            string left = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cmp-" + Guid.NewGuid().ToString("N"));
            string right = left + "-2";
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            try
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(System.IO.Path.GetTempPath());
                foreach (var (folder, field, extra) in new[] { (left, "Номер", false), (right, "Склад", true) })
                {
                    var configuration = new Alnotor.Warehouse.Environment();
                    configuration.DocumentTypes.Add(new DocumentType { Name = "Приход", Alias = "Приход" });
                    var changed = new DocumentType { Name = "Расход", Alias = "Расход" };
                    changed.Fields.Add(new Alnotor.Warehouse.FieldInfo { FieldName = field, FieldType = "String" });
                    configuration.DocumentTypes.Add(changed);
                    if (extra)
                        configuration.DocumentTypes.Add(new DocumentType { Name = "Перемещение", Alias = "Перемещение" });
                    System.IO.Directory.CreateDirectory(folder);
                    Alnotor.Warehouse.Environment.PersistToDirectory(configuration, folder);
                }

                var marked = Domain("compare").Compare(left, right);
                Assert.Equal(new[] { "Расход" }, marked[0]);
                Assert.Equal(new[] { "Расход" }, marked[1]);
                Assert.Equal(new[] { "Перемещение" }, marked[2]);
                Assert.Equal(new[] { "" }, marked[3]);
                Assert.Null(Domain("compare").Compare(left, right + "-none"));
            }
            finally
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                foreach (string folder in new[] { left, right })
                    if (System.IO.Directory.Exists(folder)) System.IO.Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The label designer as the designer's users open it: a page label added in the labels' section (its Add
        /// command) and edited (Edit: the label editor's window), a barcode placed from the window's tool bar and
        /// saved, then the configuration saved (the main window's Save writes the labels as the tree holds them);
        /// the database holds the label's page template, which reads back as the print server reads it, with the barcode, and as the
        /// handheld client finds it in its labels' folder (a designer's page); the editor's Preview showed the page with the barcode. A label page reads its printer's paper, so the machine has a printer (a CUPS
        /// queue on this machine, LabelPrinter).
        /// </summary>
        [Fact]
        public void LabelEditedInTheLabelDesignerIsSavedAndReadBack()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                using (var printer = new LabelPrinter())
                {
                    string[] edited = Domain("labels").EditLabel(instance.Id, printer.Server);
                    Assert.Equal("", edited[1]);

                    var connector = new StorageConnector(false);
                    connector.SelectCurrentApp(instance.Id);
                    Assert.Contains(edited[0], connector.GetAvailableLabelNames().Cast<string>());
                    string code = connector.GetLabelTemplate(edited[0]).TemplateCode;
                    Assert.Equal(LabelTypes.Xml, code.GetTypeLabel());
                    var page = new Alnotor.GlyphDesigner.DesignPageSerializer().DeserializeInfo(code);
                    var barcode = Assert.IsType<Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph>(Assert.Single(page.Panels).GlyphInfo.Glyph);
                    Assert.Equal(ZintNet.Symbology.DataMatrix, barcode.SymbolID);
                    Assert.Equal("4607001234567", barcode.TextToEncode);
                    // the editor's Preview showed the label's page, the barcode drawn on it
                    Assert.Equal(edited[0], edited[2]);
                    Assert.True(int.Parse(edited[3]) > 5, "the preview shows no barcode: " + edited[3]);
                    // the handheld client finds the database's label file in its labels' folder and reads it as a designer's page
                    Assert.Equal("DesignPageInfo True", ClientDomain.Get<ClientLabel>().Read("edited", System.IO.Path.Combine(instance.Folders.LabelTemplatesFolder, edited[0] + ".lbl")));
                }
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
            }
        }

        /// <summary>The handheld client's labels (140), in the client's domain.</summary>
        public class ClientLabel : MarshalByRefObject
        {
            /// <summary>
            /// A database's label file put in the client's labels' folder (as the exchange unpacks the server's files), found
            /// by its name: its type, and whether its page is read.
            /// </summary>
            public string Read(string name, string labelFile)
            {
                string folder = client::Alnotor.Warehouse.PathConfiguration.LabelTemplatesPath;
                System.IO.Directory.CreateDirectory(folder);
                string file = System.IO.Path.Combine(folder, name + ".lbl");
                System.IO.File.Copy(labelFile, file, true);
                try
                {
                    var template = client::Alnotor.Warehouse.LabelTemplate.GetTemplate(name, null);
                    return template.LabelType + " " + (template.DesignPageInfo != null);
                }
                finally
                {
                    System.IO.File.Delete(file);
                    client::Alnotor.Warehouse.LabelTemplate.DropCachedTemplates();
                }
            }
        }

        static readonly Dictionary<string, AppDomain> domains = new Dictionary<string, AppDomain>();

        /// <summary>
        /// Each run of the designer and the compare window has a domain of its own, as a process: the actions' palette
        /// scans the loaded assemblies' types (other tests and a save load assemblies whose WPF types Mono cannot load),
        /// and the compare window of two folders takes the designer's static property grid for its own.
        /// </summary>
        static Runner Domain(string name)
        {
            if (!domains.TryGetValue(name, out AppDomain domain))
                domains[name] = domain = AppDomain.CreateDomain(name, null, AppDomain.CurrentDomain.SetupInformation);
            return (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
        }

        public class Runner : MarshalByRefObject
        {
            /// <summary>
            /// The commands clicked and the configuration saved (its folder made a file first, if named): the document
            /// type's name and alias, the operation's name, the window's title after saving, the boxes shown.
            /// </summary>
            public string[] AddDocumentTypeAndOperation(string appId, string breakFolder = null)
            {
                string[] added = null;
                string boxes = Answered(() =>
                {
                    using (var designer = Open(appId))
                    {
                        var host = designer.EnvironmentHost;
                        Click(designer, host.Environment.DocumentTypes, Commands.AddDocumentType);
                        var docType = (DocumentType)host.SelectedObject;
                        Click(designer, docType.Fields, Commands.AddField);
                        Click(designer, host.Environment.Operations, Commands.AddOperation);
                        var operation = (Operation)host.SelectedObject;
                        Click(designer, operation.Actions, Commands.Add);
                        Click(designer, (ScanAction)host.SelectedObject, Commands.AddKey);
                        if (breakFolder != null)
                        {
                            System.IO.Directory.Delete(breakFolder, true);
                            System.IO.File.WriteAllText(breakFolder, "");
                        }
                        ((DevExpress.XtraBars.BarItem)Field(designer, "saveButtonItem")).PerformClick();
                        added = new[] { docType.Name, docType.Alias, operation.Name, designer.Text };
                    }
                });
                return added.Concat(new[] { boxes }).ToArray();
            }

            /// <summary>
            /// A document type added and saved, then removed with the Remove button, the database's own type renamed to
            /// the alias in the tree's editor (F2, the alias typed, Enter), and saved: the added type's name, the window's
            /// title after the removal, the boxes shown.
            /// </summary>
            public string[] RenameAndRemoveDocumentTypes(string appId, string alias)
            {
                string added = null, removed = null;
                string boxes = Answered(() =>
                {
                    using (var designer = Open(appId))
                    {
                        var host = designer.EnvironmentHost;
                        var own = host.Environment.DocumentTypes.Cast<DocumentType>().Single();
                        Click(designer, host.Environment.DocumentTypes, Commands.AddDocumentType);
                        var docType = (DocumentType)host.SelectedObject;
                        added = docType.Name;
                        var save = (DevExpress.XtraBars.BarItem)Field(designer, "saveButtonItem");
                        save.PerformClick();
                        Click(designer, docType, Commands.Remove);
                        removed = designer.Text;
                        var tree = host.TreeList;
                        tree.FocusedNode = host.DocumentTypesHost.GetView(own);
                        Key(tree.TreeView, System.Windows.Forms.Keys.F2);
                        tree.ActiveEditor.Text = alias;
                        Key(tree.ActiveEditor, System.Windows.Forms.Keys.Enter);
                        save.PerformClick();
                    }
                });
                return new[] { added, removed, boxes };
            }

            /// <summary>Two tables added under the database's document type's tables and saved: their names, the boxes shown.</summary>
            public string[] AddTables(string appId)
            {
                var names = new List<string>();
                string boxes = Answered(() =>
                {
                    using (var designer = Open(appId))
                    {
                        var host = designer.EnvironmentHost;
                        var docType = host.Environment.DocumentTypes.Cast<DocumentType>().Single();
                        for (int i = 0; i < 2; i++)
                        {
                            Click(designer, docType.Tables, Commands.Add);
                            names.Add(((DocumentTableInfo)host.SelectedObject).Name);
                        }
                        ((DevExpress.XtraBars.BarItem)Field(designer, "saveButtonItem")).PerformClick();
                    }
                });
                return names.Concat(new[] { boxes }).ToArray();
            }

            /// <summary>The database's document type's node right-clicked that many times: the tree's context menu's items each time.</summary>
            public string[][] RightClicks(string appId, int times)
            {
                var menus = new List<string[]>();
                Answered(() =>
                {
                    using (var designer = Open(appId))
                    {
                        var host = designer.EnvironmentHost;
                        var tree = host.TreeList;
                        var node = host.DocumentTypesHost.GetView(host.Environment.DocumentTypes.Cast<DocumentType>().Single());
                        node.ParentNode.Expanded = true;
                        var popup = (DevExpress.XtraBars.PopupMenu)Field(Field(designer, "environmentControl1"), "popupMenu");
                        var at = tree.ViewInfo.RowsInfo[node].DataBounds.Location + new System.Drawing.Size(5, 5);
                        // the mouse's arguments by the method's type: the Android client's assembly has one of the name too
                        var down = typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
                        for (int i = 0; i < times; i++)
                        {
                            down.Invoke(tree.TreeView, new[] { Activator.CreateInstance(down.GetParameters()[0].ParameterType, System.Windows.Forms.MouseButtons.Right, 1, at.X, at.Y, 0) });
                            menus.Add(popup.ItemLinks.Select(l => l.Caption).ToArray());
                        }
                    }
                });
                return menus.ToArray();
            }

            /// <summary>
            /// The database given a group with a user, the designer opened on it: its users' section (each group's name with
            /// its users' names) as opened, and after a second group with a user joined the books and the groups' page refreshed.
            /// </summary>
            public string[] UsersSection(string appId)
            {
                // stored as the designer stores them (its connector keeps the books in the database's main folder), and read
                // by the designer at its opening: the books in this domain are emptied first
                var connector = new StorageConnector(false) { IsControlPanel = true };
                connector.SelectCurrentApp(appId);
                connector.SetUsersAndGroups(new UserCollection { new User { Id = "1", Name = "Петров", Password = "121", GroupId = "store" } },
                    new UserGroupCollection { new UserGroup { Id = "store", Name = "Кладовщики" } });
                Authorization.Users.Clear();
                Authorization.Groups.Clear();
                var shown = new string[2];
                Answered(() =>
                {
                    using (var designer = Open(appId))
                    {
                        var host = designer.EnvironmentHost;
                        var section = host.GetView(Authorization.Groups);
                        System.Func<DevExpress.XtraTreeList.Nodes.TreeListNode, object> item = node => host.GetManager(node).Object;
                        System.Func<string> groups = () => string.Join("; ", section.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(g =>
                            ((UserGroup)item(g)).Name + ": " + string.Join(", ", g.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(u => ((User)item(u)).Name))));
                        shown[0] = groups();
                        Authorization.Groups.Add(new UserGroup { Id = "loaders", Name = "Грузчики" });
                        Authorization.Users.Add(new User { Id = "2", Name = "Сидоров", GroupId = "loaders" });
                        using (var page = (System.Windows.Forms.Form)Activator.CreateInstance(typeof(EnvironmentHost).Assembly.GetType("Alnotor.Warehouse.Design.UserGroupsForm"),
                            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { host }, null))
                            page.GetType().GetMethod("RefreshUsers").Invoke(page, null);
                        shown[1] = groups();
                    }
                });
                return shown;
            }

            /// <summary>
            /// The document type's node selected (as a click focuses it), its alias set through the property grid's item
            /// (GridEntry.SetValue, what the grid's text box calls on Enter), then the Save button clicked: whether the tree
            /// was seen (100 px wide at least) right of the Actions list and left of the Features panel, the name of the
            /// document type the grid showed, whether it showed its designer's creation mode (after the window was disabled,
            /// as under a modal box), the title after the edit, the node's text before it (the type has no alias), the boxes shown.
            /// </summary>
            public string[] SetAliasInTheGrid(string appId, string typeName, string alias)
            {
                string[] edited = null;
                string boxes = Answered(() =>
                {
                    using (var designer = Open(appId))
                    {
                        var host = designer.EnvironmentHost;
                        var docType = host.Environment.DocumentTypes.Cast<DocumentType>().Single(t => t.Name == typeName);
                        // the window maximized, as a window manager shows it (the display the tests run on has none)
                        designer.Bounds = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
                        var tree = Seen(host.TreeList.TreeView);
                        string beside = (tree.Width >= 100 && Seen((System.Windows.Forms.Control)Field(designer, "actionsDockPanel")).Right <= tree.Left
                            && tree.Right <= Seen(EditorMainForm.MainPropertyGrid).Left).ToString();
                        host.TreeList.FocusedNode = host.DocumentTypesHost.GetView(docType);
                        string node = (string)host.TreeList.FocusedNode.GetValue(0);
                        // the window disabled and enabled again, as under a modal box (the Delete question)
                        designer.Enabled = false;
                        designer.Enabled = true;
                        var items = EditorMainForm.MainPropertyGrid.EnumerateAllItems().Where(i => i.PropertyDescriptor != null).ToDictionary(i => i.PropertyDescriptor.Name);
                        var args = new object[] { alias, null };
                        Assert.True((bool)items["Alias"].GetType().GetMethod("SetValue").Invoke(items["Alias"], args), (string)args[1]);
                        edited = new[] { beside, (string)items["Name"].Value, items.ContainsKey("NewDocumentCreationMode").ToString(), designer.Text, node };
                        ((DevExpress.XtraBars.BarItem)Field(designer, "saveButtonItem")).PerformClick();
                    }
                });
                return edited.Concat(new[] { boxes }).ToArray();
            }

            /// <summary>The control's box on the screen as far as its parents show it.</summary>
            static System.Drawing.Rectangle Seen(System.Windows.Forms.Control control)
            {
                var seen = control.RectangleToScreen(control.ClientRectangle);
                for (var parent = control.Parent; parent != null; parent = parent.Parent)
                    seen.Intersect(parent.RectangleToScreen(parent.ClientRectangle));
                return seen;
            }

            /// <summary>The designer opened on the database and saved with the Save button; the boxes shown.</summary>
            public string Save(string appId)
            {
                return Answered(() =>
                {
                    using (var designer = Open(appId))
                        ((DevExpress.XtraBars.BarItem)Field(designer, "saveButtonItem")).PerformClick();
                });
            }

            /// <summary>
            /// A print-to-image printer added in the printers' section and saved with the section's Save, then given
            /// its images' folder and saved again, with a mapping added under it: its id, whether the database's printers'
            /// file held it after each save, the boxes shown.
            /// </summary>
            public string[] AddPrinter(string appId, string mainDataFolder)
            {
                string[] added = null;
                string boxes = Answered(() =>
                {
                    using (var designer = Open(appId))
                    {
                        Click(designer, PrintersBook.Printers, Commands.Add);
                        var printer = (Printer)designer.EnvironmentHost.SelectedObject;
                        printer.ConnectionString = "Печать в изображение";
                        Click(designer, printer, Commands.Add);
                        ((PrinterMapping)designer.EnvironmentHost.SelectedObject).WarehouseId = "Склад 1";
                        string file = System.IO.Path.Combine(mainDataFolder, "Alnotor.Warehouse.PrintersBook.xml");
                        System.Func<string> held = () => (System.IO.File.Exists(file) && System.IO.File.ReadAllText(file).Contains(printer.Id)).ToString();
                        Click(designer, PrintersBook.Printers, Commands.SaveItem);
                        string refused = held();
                        printer.DirPrintLabelImage = mainDataFolder;
                        Click(designer, PrintersBook.Printers, Commands.SaveItem);
                        added = new[] { printer.Id, refused, held() };
                    }
                });
                return added.Concat(new[] { boxes }).ToArray();
            }

            /// <summary>
            /// The compare window on two configurations: the document types marked changed on the left, changed on the
            /// right and added on the right, and the boxes shown (null: the window closed itself).
            /// </summary>
            public string[][] Compare(string left, string right)
            {
                string[][] marked = null;
                string boxes = Answered(() =>
                {
                    using (var compare = new CompareConfigForm(left, right))
                    {
                        try
                        {
                            compare.Show();
                        }
                        catch (ObjectDisposedException)
                        {
                            return; // the window closed itself as it loaded
                        }
                        System.Func<HashSet<DevExpress.XtraTreeList.Nodes.TreeListNode>, string[]> types = nodes => nodes
                            .Select(n => (n.Tag as IObjectManager)?.Object).OfType<DocumentType>().Select(t => t.Name).OrderBy(n => n).ToArray();
                        marked = new[] { types(compare.ChangeNodes1), types(compare.ChangeNodes2), types(compare.AddedNodes2) };
                    }
                });
                return marked?.Concat(new[] { new[] { boxes } }).ToArray();
            }

            /// <summary>
            /// A page label added in the labels' section and edited: in the label editor's window a barcode is placed
            /// and saved, previewed, and the window closed. Runs on a thread of its own, whose CUPS client reads the printer's
            /// server (CUPS keeps a thread's server once it asked). Gives the label's name, the boxes shown, and the preview's
            /// document name and dark points.
            /// </summary>
            public string[] EditLabel(string appId, string printServer)
            {
                string[] edited = null;
                Exception failed = null;
                previewed = null;
                var thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        string boxes = Answered(() =>
                        {
                            using (var designer = Open(appId))
                            {
                                var host = designer.EnvironmentHost;
                                Click(designer, host.Labels, Commands.AddLabelXml);
                                var label = (LabelTemplate)host.SelectedObject;
                                Click(designer, label, Commands.Edit);
                                ((DevExpress.XtraBars.BarItem)Field(designer, "saveButtonItem")).PerformClick();
                                edited = new[] { label.Name };
                                edited = edited.Concat(previewed ?? new string[2]).ToArray();
                            }
                        });
                        edited = edited.Take(1).Concat(new[] { boxes }).Concat(edited.Skip(1)).ToArray();
                    }
                    catch (Exception e)
                    {
                        failed = e;
                    }
                });
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                System.Environment.SetEnvironmentVariable("CUPS_SERVER", printServer);
                try
                {
                    thread.Start();
                    if (!thread.Join(TimeSpan.FromMinutes(3)))
                        throw new TimeoutException("the label designer did not close");
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable("CUPS_SERVER", null);
                }
                if (failed != null)
                    throw new Exception(failed.ToString());
                return edited;
            }

            static string[] previewed;

            /// <summary>
            /// The print preview opened with the button, its document's name and its page's dark points taken once its pages
            /// are made (Mono's printing status window hidden again), then closed.
            /// </summary>
            static string[] Previewed(System.Windows.Forms.ToolStripItem preview)
            {
                string[] shown = null;
                using (var close = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    close.Tick += (s, e) =>
                    {
                        var dialog = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.PrintPreviewDialog>().FirstOrDefault();
                        if (dialog == null || !dialog.Visible || System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>()
                            .Any(f => f.Visible && f.GetType().DeclaringType == typeof(System.Windows.Forms.PrintControllerWithStatusDialog)))
                            return;
                        if (dialog.Height < 1000)
                        {
                            // the page drawn large enough for the barcode's modules to be seen
                            dialog.Size = new System.Drawing.Size(1000, 1000);
                            return;
                        }
                        close.Stop();
                        try
                        {
                            var control = dialog.PrintPreviewControl;
                            using (var bitmap = new System.Drawing.Bitmap(control.Width, control.Height))
                            {
                                control.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
                                // the page: the white box on the preview's grey ground, less its edge
                                var white = Enumerable.Range(0, bitmap.Width).SelectMany(x => Enumerable.Range(0, bitmap.Height).Select(y => new System.Drawing.Point(x, y)))
                                    .Where(p => bitmap.GetPixel(p.X, p.Y).ToArgb() == System.Drawing.Color.White.ToArgb()).ToArray();
                                int left = white.Min(p => p.X) + 2, top = white.Min(p => p.Y) + 2, right = white.Max(p => p.X) - 2, bottom = white.Max(p => p.Y) - 2;
                                int dark = Enumerable.Range(left, right - left).SelectMany(x => Enumerable.Range(top, bottom - top).Select(y => bitmap.GetPixel(x, y)))
                                    .Count(c => c.GetBrightness() < 0.5f);
                                shown = new[] { dialog.Document.DocumentName, dark.ToString() };
                            }
                        }
                        finally
                        {
                            dialog.Close();
                        }
                    };
                    close.Start();
                    preview.PerformClick();
                }
                return shown;
            }

            /// <summary>
            /// Runs the steps while the windows that wait for an answer get one: the step type's choice picks the scan
            /// screen, any other (an error box) is noted and closed; gives the boxes' texts.
            /// </summary>
            static string Answered(System.Action steps)
            {
                string boxes = "";
                // The system clipboard is taken by this domain: the designer reads it as it lists a node's commands,
                // and a window of the tests' own domain that owns it answers nothing while that domain waits here.
                System.Windows.Forms.Clipboard.SetText("designer");
                var answer = new System.Windows.Forms.Timer { Interval = 200 };
                answer.Tick += (s, e) =>
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToArray())
                        if (form.Controls["tools"] is System.Windows.Forms.ToolStrip tools)
                        {
                            // the label editor: a barcode placed, saved, the window closed
                            tools.Items["DataMatrix"].PerformClick();
                            Glyphs(((Special.Gui.GlyphHostControl)form.Controls["surface"]).Glyph).OfType<Alnotor.GlyphDesigner.LabelDesign.ZintBarcodeGlyph>().Single().TextToEncode = "4607001234567";
                            tools.Items["save"].PerformClick();
                            // the preview is modal: this answering waits while it is shown
                            var answering = (System.Windows.Forms.Timer)s;
                            answering.Stop();
                            previewed = Previewed(tools.Items["preview"]);
                            answering.Start();
                            form.Close();
                        }
                        else if (form is CreateActionForm && form.Controls.OfType<System.Windows.Forms.ListView>().Single().Items.Cast<System.Windows.Forms.ListViewItem>()
                            .FirstOrDefault(i => ((TypeItem)i.Tag).Type == typeof(ScanAction)) is System.Windows.Forms.ListViewItem scan)
                        {
                            scan.Selected = true;
                            form.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                        else
                        {
                            boxes += form.Text + ": " + string.Join(" ", form.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text)) + "\n";
                            form.Close();
                        }
                };
                answer.Start();
                try
                {
                    steps();
                }
                finally
                {
                    answer.Stop();
                }
                return boxes;
            }
        }

        static IEnumerable<Special.Gui.Glyph> Glyphs(Special.Gui.Glyph glyph)
        {
            return new[] { glyph }.Concat(glyph.Children.Concat(glyph.PrivateChildren).SelectMany(Glyphs));
        }

        /// <summary>The designer's window on a database (087's Main with `/id`: the settings made global first), its configuration loaded.</summary>
        internal static EditorMainForm Open(string appId)
        {
            var settings = new Settings(System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml")) { AppId = appId };
            Settings.SetSettings(settings);
            var designer = new EditorMainForm(settings);
            designer.Show();
            return designer;
        }

        /// <summary>The object's node is selected and the command's button clicked.</summary>
        internal static void Click(EditorMainForm designer, object target, Command command)
        {
            var host = designer.EnvironmentHost;
            var node = host.GetView(target) ?? host.DocumentTypesHost.GetView(target);
            Assert.NotNull(node);
            host.TreeList.FocusedNode = node;
            var commands = Field(designer, "commandsManager");
            var button = (DevExpress.XtraBars.BarItem)commands.GetType().GetMethod("GetCommandItem").Invoke(commands, new object[] { command });
            Assert.True(button.Enabled, command.Name);
            button.PerformClick();
        }

        /// <summary>A key pressed on the control (its KeyDown, as the keyboard raises it).</summary>
        internal static void Key(System.Windows.Forms.Control control, System.Windows.Forms.Keys key)
        {
            typeof(System.Windows.Forms.Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new System.Windows.Forms.KeyEventArgs(key) });
        }

        internal static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }
}
