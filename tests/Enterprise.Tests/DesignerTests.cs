using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The configuration designer (Alnotor.ZalvaVik.Design, 073).
    /// </summary>
    public class DesignerTests
    {
        /// <summary>
        /// AdministratorSettings as its COM client reaches it: found by its ProgId (Mono has no COM activation),
        /// created by Activator and called only late-bound by member name, as the host's IDispatch on the AutoDual
        /// class does. A new one shows every section; a section turned off reads back off.
        /// </summary>
        [Fact]
        public void AdministratorSettingsAnswersLateBound()
        {
            Type type = typeof(Alnotor.Warehouse.Design.StringEnumConverter).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == "Alnotor.Warehouse.AdministratorSettings");
            object settings = Activator.CreateInstance(type);

            Assert.Equal(true, type.InvokeMember("ShowUsers", BindingFlags.GetProperty, null, settings, null));
            type.InvokeMember("ShowUsers", BindingFlags.SetProperty, null, settings, new object[] { false });
            Assert.Equal(false, type.InvokeMember("ShowUsers", BindingFlags.GetProperty, null, settings, null));
            Assert.Equal(true, type.InvokeMember("ShowLabels", BindingFlags.GetProperty, null, settings, null));
        }

        /// <summary>
        /// The users check of the configuration (UsersValidator, as the designer runs it before saving): with barcode
        /// sign-in, two users with one barcode are each refused as not unique, a user without a warehouse is refused,
        /// and a user group is required.
        /// </summary>
        [Fact]
        public void UsersCheckRefusesASharedBarcodeAndAUserWithoutWarehouse()
        {
            // The check reads the environment's sign-in mode; the environment made here is put back as it was after.
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            var instance = Alnotor.Warehouse.Environment.Instance;
            var users = new Alnotor.Warehouse.UserCollection();
            foreach (var (id, name) in new[] { ("1", "Иванов"), ("2", "Петров") })
            {
                var user = new Alnotor.Warehouse.User { Id = id, Name = name, Barcode = "2000000000015" };
                if (id == "1") user.WarehouseIds.Add("main");
                users.Add(user);
            }
            Type validator = typeof(Alnotor.Warehouse.Design.StringEnumConverter).Assembly.GetType("Alnotor.Warehouse.Design.UsersValidator");
            List<string> errors;
            try
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(System.IO.Path.GetTempPath());
                var env = new Alnotor.Warehouse.Environment();
                bool barcodeLogin = env.BarcodeLogin;
                env.BarcodeLogin = true;
                object check = Activator.CreateInstance(validator, new Alnotor.Warehouse.UserGroupCollection(), users, env);
                errors = ((System.Collections.IEnumerable)validator.GetMethod("GetErrors").Invoke(check, null)).Cast<object>().Select(e => e.ToString()).ToList();
                env.BarcodeLogin = barcodeLogin;
            }
            finally
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                Alnotor.Warehouse.Environment.Instance = instance;
            }

            Assert.Contains("No user group is specified", errors);
            Assert.Contains("No warehouse is set for the user 'Петров'", errors);
            Assert.Contains("The barcode/password of the user 'Иванов' is not unique", errors);
            Assert.Contains("The barcode/password of the user 'Петров' is not unique", errors);
            Assert.DoesNotContain("No warehouse is set for the user 'Иванов'", errors);
        }

        /// <summary>
        /// Copy and paste in the configuration tree (the designer's Clipboard over the system clipboard, with the host
        /// of the configuration the copy came from): the copied document type comes back as a new object with its name.
        /// </summary>
        [Fact]
        public void CopiedDocumentTypePastesBackIntoItsConfiguration()
        {
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            var instance = Alnotor.Warehouse.Environment.Instance;
            object[] pasted;
            var docType = new Alnotor.Warehouse.DocumentType { Name = "Приход" };
            try
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(System.IO.Path.GetTempPath());
                var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
                host.SetEnvironment(new Alnotor.Warehouse.Environment { Id = "products-A" });
                var clipboard = new Alnotor.Warehouse.Design.Clipboard();
                clipboard.Copy(host, docType);
                Assert.True(clipboard.IsBufferFull);
                pasted = clipboard.Paste(host, false);
            }
            finally
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                Alnotor.Warehouse.Environment.Instance = instance;
            }

            var copy = Assert.IsType<Alnotor.Warehouse.DocumentType>(Assert.Single(pasted));
            Assert.NotSame(docType, copy);
            Assert.Equal("Приход", copy.Name);
        }

        /// <summary>
        /// The "save to archive" job (EditorMainForm.ArchiveAll through CreateArchiveEnvironment, on the host of the
        /// tree): the archive of a database's folder holds its settings and the configuration in its Documents folder,
        /// and not the folder's other files; a host with no database makes no archive.
        /// </summary>
        [Fact]
        public void ConfigurationArchiveHoldsTheDatabasesConfigurationFiles()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            string archive = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".zip");
            try
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(instance.Folder, "LabelTemplates"));
                string documents = System.IO.Path.Combine(instance.Folder, "Documents");
                System.IO.Directory.CreateDirectory(documents);
                var configuration = new Alnotor.Warehouse.Environment();
                configuration.DocumentTypes.Add(new Alnotor.Warehouse.DocumentType { Name = "Приход" });
                Alnotor.Warehouse.Environment.PersistToDirectory(configuration, documents);
                System.IO.File.WriteAllText(System.IO.Path.Combine(instance.Folder, "notes.xml"), "<notes/>");
                var connector = new Alnotor.Warehouse.StorageConnector(false);
                connector.SelectCurrentApp(instance.Id);
                var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
                host.SetStorageConnector(connector);

                Assert.True(Alnotor.Warehouse.Design.CreateArchiveEnvironment.CreateFile(host, archive));

                using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(archive))
                {
                    var names = zip.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().Select(e => e.Name).ToList();
                    Assert.Contains("settings.xml", names);
                    Assert.Contains("Documents/Alnotor.Warehouse.Environment.xml", names);
                    Assert.DoesNotContain("notes.xml", names);
                }

                string none = archive + ".none.zip";
                Assert.False(Alnotor.Warehouse.Design.CreateArchiveEnvironment.CreateFile(new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList()), none));
                Assert.False(System.IO.File.Exists(none));
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
                System.IO.File.Delete(archive);
            }
        }

        /// <summary>
        /// The property grid's list of operations for an operation call (OperationReferenceEditor over the algorithm
        /// object's wrapper, as the drop-down helper drives it): a call inside a group of a test operation is offered
        /// the test operations, a call in an ordinary operation the operations (a new configuration's predefined ones among them).
        /// </summary>
        [Fact]
        public void OperationReferenceListOffersTestOperationsInsideATestOperation()
        {
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            var instance = Alnotor.Warehouse.Environment.Instance;
            object[] inTest, inOrdinary;
            try
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(System.IO.Path.GetTempPath());
                var env = new Alnotor.Warehouse.Environment();
                var ordinary = new Alnotor.Warehouse.Operation { Name = "Приход" };
                var test = new Alnotor.Warehouse.Operation { Name = "Проверка прихода" };
                var group = new Alnotor.Warehouse.GroupAction();
                var callInTest = new Alnotor.Warehouse.OperationAction();
                var callInOrdinary = new Alnotor.Warehouse.OperationAction();
                group.Actions.Add(callInTest);
                test.Actions.Add(group);
                ordinary.Actions.Add(callInOrdinary);
                env.Operations.Add(ordinary);
                env.TestOperations.Add(test);
                var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
                host.SetEnvironment(env);
                var editor = (Alnotor.Warehouse.IDropDownListEditorBehaivor)Activator.CreateInstance(
                    typeof(Alnotor.Warehouse.Design.StringEnumConverter).Assembly.GetType("Alnotor.Warehouse.Design.OperationReferenceEditor"), true);
                editor.SetEditingObject(new Alnotor.Warehouse.Design.EditorPropertiesWrapper(callInTest, new Special.Design.PropertyDescriptorCollection(), host.DocumentTypesHost));
                inTest = editor.GetListValues(null);
                editor.SetEditingObject(new Alnotor.Warehouse.Design.EditorPropertiesWrapper(callInOrdinary, new Special.Design.PropertyDescriptorCollection(), host.DocumentTypesHost));
                inOrdinary = editor.GetListValues(null);
            }
            finally
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                Alnotor.Warehouse.Environment.Instance = instance;
            }

            Assert.Equal(new object[] { "Проверка прихода" }, inTest);
            Assert.Contains("Приход", inOrdinary);
            Assert.DoesNotContain("Проверка прихода", inOrdinary);
        }

        /// <summary>
        /// The designer's own settings (Program.cs's Settings, written to its file and read at the next start): a data
        /// source and a section turned off come back; a settings file that is not there gives none.
        /// </summary>
        [Fact]
        public void DesignerSettingsAreReadBackAtTheNextStart()
        {
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "designer-settings-" + Guid.NewGuid().ToString("N") + ".xml");
            Alnotor.Warehouse.Design.Settings read, missing;
            try
            {
                var settings = new Alnotor.Warehouse.Design.Settings(file);
                settings.DataSources.Add(new Alnotor.Warehouse.Design.DataSource { Name = "Склад", Path = "/data/apps.xml" });
                settings.ShowUsers = false;
                Alnotor.Warehouse.Design.Settings.SaveSettingsToFile(file, settings);
                read = Alnotor.Warehouse.Design.Settings.LoadSettingsFromFile(file);
                missing = Alnotor.Warehouse.Design.Settings.LoadSettingsFromFile(file + ".missing");
            }
            finally
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                System.IO.File.Delete(file);
            }

            Assert.Equal("/data/apps.xml", read.DataSources.FindByName("Склад").Path);
            Assert.False(read.ShowUsers);
            Assert.True(read.ShowLabels);
            Assert.Equal(file, read.SettingsFilePath);
            Assert.Null(missing);
        }

        /// <summary>
        /// The property grid's list editor (ListEditor, named by the model's list properties) as the grid drives it:
        /// its dialog shows the items a line each; OK gives a new list of the same type with the edited lines, Cancel
        /// keeps the list as it was.
        /// </summary>
        [Fact]
        public void ListEditorGivesTheEditedLinesAndCancelKeepsTheList()
        {
            var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
            var wrapper = new Alnotor.Warehouse.Design.EnvPropertiesWrapper(new object(), new Special.Design.PropertyDescriptorCollection(), host);
            var editor = (System.Drawing.Design.UITypeEditor)Activator.CreateInstance(
                typeof(Alnotor.Warehouse.Design.StringEnumConverter).Assembly.GetType("Alnotor.Warehouse.Design.ListEditor"), true);
            var list = new Alnotor.Warehouse.StringCollection { "4600000000008" };
            string[] shown = null;
            var grid = new PropertyGridContext(wrapper, form =>
            {
                var box = form.Controls.OfType<System.Windows.Forms.TextBox>().Single();
                shown = box.Lines;
                box.Lines = new[] { "4600000000008", "2000000000015" };
                return System.Windows.Forms.DialogResult.OK;
            });

            var edited = Assert.IsType<Alnotor.Warehouse.StringCollection>(editor.EditValue(grid, grid, list));
            Assert.Equal(new[] { "4600000000008" }, shown);
            Assert.Equal(new[] { "4600000000008", "2000000000015" }, edited);
            var cancelling = new PropertyGridContext(wrapper, form => System.Windows.Forms.DialogResult.Cancel);
            Assert.Same(list, editor.EditValue(cancelling, cancelling, list));
        }

        /// <summary>
        /// The debugger panel as the handheld reaches it (SocketRPC's host on the panel port, called over the model's
        /// RPC client as the handheld's invoker calls it): the configuration it sends is read, a step into an action
        /// inside a group makes that action the current one, session values are kept, the end of the work clears the
        /// current action; a document that cannot be read comes back as a failed call.
        /// </summary>
        [Fact]
        public void DebuggerPanelFollowsTheHandheldsSteps()
        {
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            var instance = Alnotor.Warehouse.Environment.Instance;
            var designer = typeof(Alnotor.Warehouse.Design.StringEnumConverter).Assembly;
            int port = CassiniTests.FreePort();
            int panelPort = Alnotor.Warehouse.Design.SocketRPC.PanelPort;
            var rpc = new Alnotor.Warehouse.Design.SocketRPC();
            ClientRPC.TCPClientConnector handheld = null;
            var debugger = Alnotor.Warehouse.Design.Debugger.Instance;
            try
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(System.IO.Path.GetTempPath());
                var env = new Alnotor.Warehouse.Environment();
                var operation = new Alnotor.Warehouse.Operation { Name = "Приход" };
                var group = new Alnotor.Warehouse.GroupAction { Id = "g1" };
                group.Actions.Add(new Alnotor.Warehouse.OperationAction { Id = "a2" });
                operation.Actions.Add(group);
                env.Operations.Add(operation);
                string envXml = (string)designer.GetType("Alnotor.Warehouse.Design.DataUtil").GetMethod("SaveObjectToString").Invoke(null, new object[] { env });

                Alnotor.Warehouse.Design.SocketRPC.PanelPort = port;
                rpc.CreateHost();
                handheld = new ClientRPC.TCPClientConnector("127.0.0.1", port, true);
                object result;
                Assert.True(ClientRPC.BaseClient.TryInvokeMember(0, "EnvironmentSet", new object[] { envXml }, out result, handheld));
                Assert.True(ClientRPC.BaseClient.TryInvokeMember(0, "Flow", new object[] { "g1", "a2", null }, out result, handheld));
                Assert.Equal(true, result);
                Assert.IsType<Alnotor.Warehouse.OperationAction>(debugger.CurrentAction);
                Assert.Equal("a2", debugger.CurrentAction.Id);
                Assert.True(ClientRPC.BaseClient.TryInvokeMember(0, "ActionSessionSet", new object[] { "Count", "5" }, out result, handheld));
                Assert.Equal("5", debugger.Session["Count"]);
                Assert.True(ClientRPC.BaseClient.TryInvokeMember(0, "WorkflowFinished", new object[] { 0 }, out result, handheld));
                Assert.Null(debugger.CurrentAction);

                Assert.False(ClientRPC.BaseClient.TryInvokeMember(0, "DocumentSet", new object[] { "<Document" }, out result, handheld));
                Assert.Null(debugger.DebugDocument);
            }
            finally
            {
                if (handheld != null)
                    handheld.Close();
                rpc.Close();
                Alnotor.Warehouse.Design.SocketRPC.PanelPort = panelPort;
                debugger.ActionSessionClear();
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                Alnotor.Warehouse.Environment.Instance = instance;
            }
        }

        /// <summary>
        /// The 1C 8 connector's designer, made from the connector's [Designer] attribute as the property grid makes it:
        /// a web connector hides the COM connector's settings (database, path, pool), an application connector only
        /// the pool's, a COM connector none.
        /// </summary>
        [Fact]
        public void OneCConnectorDesignerHidesTheSettingsOfOtherConnectionTypes()
        {
            var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
            Func<Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName, List<string>> shown = type =>
            {
                var connector = new Alnotor.Connectivity.OneC.OneC_8_Connector { OneCTypeName = type };
                var attribute = (Alnotor.Warehouse.Design.DesignerAttribute)Attribute.GetCustomAttribute(connector.GetType(), typeof(Alnotor.Warehouse.Design.DesignerAttribute));
                var designer = (Alnotor.Warehouse.Design.IDesigner)Activator.CreateInstance(Type.GetType(attribute.DesignerTypeName, true), connector, host);
                var properties = new Alnotor.PropertyDescriptorCollectionEx();
                properties.AddRange(System.ComponentModel.TypeDescriptor.GetProperties(connector).Cast<System.ComponentModel.PropertyDescriptor>());
                designer.FilterProperties(properties);
                return properties.Select(p => p.Name).ToList();
            };

            var web = shown(Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName.WebConnector);
            var application = shown(Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName.Application);
            var com = shown(Alnotor.Connectivity.OneC.OneC_8_Connector.ConnectorTypeName.ComConnector);

            Assert.DoesNotContain("Database", web);
            Assert.DoesNotContain("ComConnectorPoolTimeout", web);
            Assert.Contains("Database", application);
            Assert.DoesNotContain("ComConnectorPoolTimeout", application);
            Assert.Contains("Database", com);
            Assert.Contains("ComConnectorPoolTimeout", com);
        }

        /// <summary>
        /// An invoke-method action in the algorithm tree (the manager the document types' host makes for it, over the
        /// server events' connectors): 118's SQL connector gives its own text and result type (its overrides of
        /// ConnectorBase's members, reached through IConnector); the server-operation connector gives none, and the text
        /// falls back to "var = Method(args)" and the type to InvokeResult.
        /// </summary>
        [Fact]
        public void InvokeMethodActionShowsItsConnectorsTextAndResultType()
        {
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            var instance = Alnotor.Warehouse.Environment.Instance;
            try
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(System.IO.Path.GetTempPath());
                var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
                host.SetEnvironment(new Alnotor.Warehouse.Environment());
                var events = new Alnotor.Warehouse.ServerEvents();
                events.ConnectivityManager.Connectors.Add(new Alnotor.Connectivity.SqlServer.SqlServerConnector { Id = "mssql" });
                host.SetServerEvents(events);
                Func<Alnotor.Warehouse.InvokeMethodAction, string[]> shown = action =>
                {
                    var manager = host.DocumentTypesHost.CreateObjectManager(action);
                    var vars = (List<Alnotor.Warehouse.Design.VarDescription>)manager.GetType().GetMethod("GetActionVariables").Invoke(manager, null);
                    return new[] { manager.GetDisplayText(), vars.Last().Type };
                };
                var query = new Alnotor.Warehouse.InvokeMethodAction { ConnectorId = "mssql", MethodName = "query", SessionVariable = "rows" };
                query.Parameters.Add(new Alnotor.Warehouse.InvokeParameter { Name = "query", Value = "select * from dbo.Cells" });
                var call = new Alnotor.Warehouse.InvokeMethodAction { ConnectorId = Alnotor.Connectivity.ServerOperationConnector.ServerOperationConnectorId, MethodName = "GetDocument", SessionVariable = "doc" };
                call.Parameters.Add(new Alnotor.Warehouse.InvokeParameter { Name = "id" });
                call.Parameters.Add(new Alnotor.Warehouse.InvokeParameter { Name = "mode" });

                Assert.Equal(new[] { "rows = select * from dbo.Cells", "RowCollection" }, shown(query));
                Assert.Equal(new[] { "doc = GetDocument(id, mode)", "InvokeResult" }, shown(call));
            }
            finally
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                Alnotor.Warehouse.Environment.Instance = instance;
            }
        }

        /// <summary>
        /// An operation call's node draws its coloured text: a key the called operation does not declare, with fewer
        /// values than keys, is shown with an empty value (the text was not drawn: ArgumentOutOfRange).
        /// </summary>
        [Fact]
        public void OperationCallWithAnUndeclaredKeyWithoutValueIsShown()
        {
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            var instance = Alnotor.Warehouse.Environment.Instance;
            try
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(System.IO.Path.GetTempPath());
                var environment = new Alnotor.Warehouse.Environment();
                environment.Operations.Add(new Alnotor.Warehouse.Operation { Name = "Count" });
                var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
                host.SetEnvironment(environment);
                var call = new Alnotor.Warehouse.OperationAction { OperationName = "Count" };
                call.InKeys.Add("cell");
                var manager = (Alnotor.Warehouse.Design.ObjectManager)host.DocumentTypesHost.CreateObjectManager(call);
                Assert.Contains("cell", manager.GetColorizedDisplayText());
            }
            finally
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                Alnotor.Warehouse.Environment.Instance = instance;
            }
        }

        /// <summary>
        /// Users and groups through the designer's pages as its tree opens them (the groups' and users' pages; Add opens
        /// the group's or user's dialog, whose Save stores the books at once): a new group and a user in it are read back
        /// from the database by a new connector; a second user of the same name and a second group of the same id take
        /// the page's refusal and are not stored. Groups made outside the designer, with the model's default role (as 1C
        /// makes them) or as administrators, show their roles on both pages.
        /// </summary>
        [Fact]
        public void UsersAndGroupsAreAddedThroughTheFormsAndDuplicatesRefused()
        {
            // A domain of its own, as a process (see DesignerJobsTests.Domain): the designer's forms scan the loaded
            // assemblies' types, and other tests load assemblies whose types Mono cannot load.
            var domain = AppDomain.CreateDomain("users", null, AppDomain.CurrentDomain.SetupInformation);
            ((UsersAndGroups)domain.CreateInstanceAndUnwrap(typeof(UsersAndGroups).Assembly.FullName, typeof(UsersAndGroups).FullName)).Run();
        }

        public class UsersAndGroups : MarshalByRefObject
        {
            public void Run()
            {
                var instance = StorageConnectorTests.AddFolderDatabase();
                var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
                var environment = Alnotor.Warehouse.Environment.Instance;
                var designer = typeof(Alnotor.Warehouse.Design.StringEnumConverter).Assembly;
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var refusals = new List<string>();
                Alnotor.Warehouse.Design.EditorMainForm window = null;
                var keptUsers = new System.Collections.ArrayList(Alnotor.Warehouse.Authorization.Users);
                var keptGroups = new System.Collections.ArrayList(Alnotor.Warehouse.Authorization.Groups);
                // The page's Add runs the dialog modally; a timer on the forms' thread fills it and presses Save, reads and
                // closes a message box the save shows, and then cancels the refused dialog.
                Action<System.Windows.Forms.Form, Action<System.Windows.Forms.Form>> add = (page, fill) =>
                {
                    System.Windows.Forms.Form dialog = null;
                    int ticks = 0;
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) =>
                    {
                        var forms = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList();
                        var box = forms.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                        if (box != null)
                        {
                            refusals.Add((string)box.GetType().GetField("msgbox_text", flags).GetValue(box));
                            box.Close();
                        }
                        else if (dialog == null && (dialog = forms.FirstOrDefault(f => f.GetType().Name.StartsWith("New"))) != null)
                        {
                            fill(dialog);
                            dialog.BeginInvoke(new System.Action(((System.Windows.Forms.Button)dialog.GetType().GetField("simpleButton1", flags).GetValue(dialog)).PerformClick));
                        }
                        else if (dialog != null && dialog.Visible && (refusals.Count > 0 || ++ticks > 100))
                            ((System.Windows.Forms.Button)dialog.GetType().GetField("simpleButton2", flags).GetValue(dialog)).PerformClick();
                    };
                    timer.Start();
                    page.GetType().GetMethod("AddRecord", Type.EmptyTypes).Invoke(page, null);
                    timer.Stop();
                };
                Action<System.Windows.Forms.Form, string, string> set = (form, field, text) => ((System.Windows.Forms.Control)form.GetType().GetField(field, flags).GetValue(form)).Text = text;
                try
                {
                    // the designer's connector keeps the books in the database's main folder (IsControlPanel)
                    var connector = new Alnotor.Warehouse.StorageConnector(false) { IsControlPanel = true };
                    connector.SelectCurrentApp(instance.Id);
                    var configuration = connector.GetEnvironment();
                    configuration.Warehouses.Add(new Alnotor.Warehouse.Warehouse { Id = "main", Name = "Основной" });
                    connector.SetEnvironment(configuration);
                    // groups made outside the designer (as 1C makes them: the model's default role) and an administrators' one
                    var outside = new Alnotor.Warehouse.UserGroupCollection();
                    outside.Add(new Alnotor.Warehouse.UserGroup { Id = "1c", Name = "Из 1С" });
                    outside.Add(new Alnotor.Warehouse.UserGroup { Id = "admins", Name = "Админы", Role = Alnotor.Security.RoleUserGroup.Administrator });
                    var outsiders = new Alnotor.Warehouse.UserCollection();
                    outsiders.Add(new Alnotor.Warehouse.User { Id = "7", Name = "Сидоров", Password = "7", GroupId = "1c" });
                    outsiders.Add(new Alnotor.Warehouse.User { Id = "8", Name = "Иванов", Password = "8", GroupId = "admins" });
                    outsiders.Cast<Alnotor.Warehouse.User>().ToList().ForEach(u => u.WarehouseIds.Add("main"));
                    // read by the designer at its opening
                    connector.SetUsersAndGroups(outsiders, outside);
                    Alnotor.Warehouse.Authorization.Users.Clear();
                    Alnotor.Warehouse.Authorization.Groups.Clear();
                    // the pages as the designer's window opens them: the section's node selected, its Edit clicked
                    System.Windows.Forms.Clipboard.SetText("designer");
                    window = DesignerJobsTests.Open(instance.Id);
                    Func<string, System.Windows.Forms.Form> open = section =>
                    {
                        // the user's click on the tree gives it the focus (the users' section's Edit asks for it)
                        var clock = System.Diagnostics.Stopwatch.StartNew();
                        while (!window.EnvironmentHost.TreeList.Focused && clock.ElapsedMilliseconds < 10000)
                        {
                            window.Activate();
                            window.EnvironmentHost.TreeList.Focus();
                            System.Windows.Forms.Application.DoEvents();
                        }
                        DesignerJobsTests.Click(window, window.EnvironmentHost.FindServerDataManager(designer.GetType("Alnotor.Warehouse.Design." + section)), Alnotor.Warehouse.Design.Commands.Edit);
                        return window.MdiChildren.Last();
                    };
                    var groups = open("NewUserGroupsManager");
                    var users = open("UsersManager");
                    Assert.Equal(new[] { "UserGroupsForm", "UsersForm" }, new[] { groups.GetType().Name, users.GetType().Name });
                    // the pages paint the role column (the grid formats each cell through the page's display text)
                    Func<System.Windows.Forms.Form, string[]> roles = page =>
                    {
                        page.Refresh();
                        var controls = new List<System.Windows.Forms.Control> { page };
                        for (int i = 0; i < controls.Count; i++) controls.AddRange(controls[i].Controls.Cast<System.Windows.Forms.Control>());
                        var grid = controls.OfType<System.Windows.Forms.DataGridView>().Single();
                        int column = grid.Columns.Cast<System.Windows.Forms.DataGridViewColumn>().Single(c => c.Name == "groupRoleColumn").Index;
                        return grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Select(r => (string)r.Cells[column].FormattedValue).ToArray();
                    };
                    Assert.Equal(new[] { "Mobile user", "Administrator" }, roles(groups));
                    Assert.Equal(new[] { "Mobile user", "Administrator" }, roles(users));

                    add(groups, dialog => { set(dialog, "idTextEdit", "store"); set(dialog, "nameTextEdit", "Кладовщики"); });
                    add(groups, dialog => { set(dialog, "idTextEdit", "store"); set(dialog, "nameTextEdit", "Грузчики"); });
                    Assert.Equal(new[] { "The user group ID must be unique!" }, refusals);
                    refusals.Clear();
                    foreach (string id in new[] { "1", "2" })
                        add(users, dialog =>
                        {
                            set(dialog, "idTextEdit", id);
                            ((System.Windows.Forms.ComboBox)dialog.GetType().GetField("groupBox", flags).GetValue(dialog)).SelectedValue = "store";
                            set(dialog, "textEdit1", "Петров");
                            set(dialog, "passwordEdit", "12" + id);
                            ((DevExpress.XtraEditors.CheckedListBoxControl)dialog.GetType().GetField("warehousesListBox", flags).GetValue(dialog)).SetItemChecked(0, true);
                        });
                    Assert.Equal(new[] { "The username must be unique!" }, refusals);

                    Alnotor.Warehouse.Authorization.Users.Clear();
                    Alnotor.Warehouse.Authorization.Groups.Clear();
                    var reread = new Alnotor.Warehouse.StorageConnector(false);
                    reread.SelectCurrentApp(instance.Id);
                    var group = reread.GetUserGroups().Cast<Alnotor.Warehouse.UserGroup>().Single(g => g.Id == "store");
                    Assert.Equal(new object[] { "Кладовщики", default(Alnotor.Security.RoleUserGroup) }, new object[] { group.Name, group.Role });
                    var user = reread.GetUsers().Cast<Alnotor.Warehouse.User>().Single(u => u.Id != "7" && u.Id != "8");
                    Assert.Equal(new object[] { "1", "Петров", "store", "main" }, new object[] { user.Id, user.Name, user.GroupId, user.WarehouseIds.Cast<string>().Single() });
                }
                finally
                {
                    window?.Dispose();
                    Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                    Alnotor.Warehouse.Environment.Instance = environment;
                    StorageConnectorTests.RemoveDatabase(instance);
                    Alnotor.Warehouse.Authorization.Users.Clear();
                    Alnotor.Warehouse.Authorization.Groups.Clear();
                    foreach (Alnotor.Warehouse.User user in keptUsers) Alnotor.Warehouse.Authorization.Users.Add(user);
                    foreach (Alnotor.Warehouse.UserGroup group in keptGroups) Alnotor.Warehouse.Authorization.Groups.Add(group);
                }
            }
        }

        /// <summary>
        /// A question action's buttons in the property grid (its QuestionActionDesigner, from the action's [Designer]
        /// attribute, shows Buttons with the button editor instead of the text and direction lists): the editor's form
        /// offers the other actions of the operation as directions; OK gives the buttons as edited, a row with no text
        /// left out; Cancel keeps them.
        /// </summary>
        [Fact]
        public void QuestionActionsButtonsAreEditedThroughTheButtonsEditor()
        {
            var reader = Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader;
            var instance = Alnotor.Warehouse.Environment.Instance;
            try
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(System.IO.Path.GetTempPath());
                var question = new Alnotor.Warehouse.QuestionAction { Name = "Вопрос" };
                question.Buttons.Add(new Alnotor.Warehouse.KeyToAction { Alias = "Да", Action = "Скан" });
                var operation = new Alnotor.Warehouse.Operation { Name = "Приёмка" };
                operation.Actions.Add(question);
                operation.Actions.Add(new Alnotor.Warehouse.ScanAction { Name = "Скан" });
                var configuration = new Alnotor.Warehouse.Environment();
                configuration.Operations.Add(operation);
                var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
                host.SetEnvironment(configuration);
                var wrapper = host.GetComponentWrapper(question);
                var properties = System.ComponentModel.TypeDescriptor.GetProperties(wrapper);
                Assert.Equal("QuestionActionDesigner", host.GetDesigner(question)?.GetType().Name);
                Assert.Null(properties["ButtonTexts"]);
                var editor = (System.Drawing.Design.UITypeEditor)properties["Buttons"].GetEditor(typeof(System.Drawing.Design.UITypeEditor));

                string[] offered = null;
                var edit = new PropertyGridContext(wrapper, form =>
                {
                    var flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    offered = ((DevExpress.XtraEditors.Repository.RepositoryItemComboBox)form.GetType().GetField("repositoryItemComboBox1", flags).GetValue(form)).Items.Cast<object>().Select(i => i.ToString()).ToArray();
                    var rows = (System.Collections.ArrayList)form.GetType().GetField("list", flags).GetValue(form);
                    rows.Add(new Alnotor.Warehouse.KeyToAction { Alias = "Нет", Action = "Вопрос" });
                    rows.Add(new Alnotor.Warehouse.KeyToAction { Action = "Скан" });
                    return System.Windows.Forms.DialogResult.OK;
                });
                var edited = (Alnotor.Warehouse.KeyToActionCollection)editor.EditValue(edit, edit, question.Buttons);
                Assert.Equal(new[] { "Скан" }, offered);
                Assert.Equal(new[] { "Да:Скан", "Нет:Вопрос" }, edited.Cast<Alnotor.Warehouse.KeyToAction>().Select(b => b.Alias + ":" + b.Action));
                var cancel = new PropertyGridContext(wrapper, form => System.Windows.Forms.DialogResult.Cancel);
                Assert.Same(question.Buttons, editor.EditValue(cancel, cancel, question.Buttons));
            }
            finally
            {
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = reader;
                Alnotor.Warehouse.Environment.Instance = instance;
            }
        }

        /// <summary>
        /// The model's classes name their designers (joined from 115's copies): a document type's grid shows the two
        /// creation modes in place of its three flags, and a mode set there sets the flags; an operation call's grid
        /// shows its parameters as pairs in place of the key and value lists, and its asynchronous settings only in
        /// the advanced edit mode.
        /// </summary>
        [Fact]
        public void DocumentTypesAndOperationCallsPropertiesAreFilteredByTheirDesigners()
        {
            var instance = Alnotor.Warehouse.Environment.Instance;
            try
            {
                var documentType = new Alnotor.Warehouse.DocumentType { Name = "Приход", AutoStartNewDocumentCreation = true };
                var call = new Alnotor.Warehouse.OperationAction { Name = "Вызов" };
                call.InKeys.Add("Склад");
                call.InValues.Add("Основной");
                var operation = new Alnotor.Warehouse.Operation { Name = "Приёмка" };
                operation.Actions.Add(call);
                var configuration = new Alnotor.Warehouse.Environment();
                configuration.DocumentTypes.Add(documentType);
                configuration.Operations.Add(operation);
                var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
                host.SetEnvironment(configuration);

                var wrapper = host.GetComponentWrapper(documentType);
                var properties = System.ComponentModel.TypeDescriptor.GetProperties(wrapper);
                Assert.Null(properties["AutoCreateNewDocument"]);
                Assert.Null(properties["AutoStartNewDocumentCreation"]);
                Assert.Null(properties["AutoStartNewDocumentCreationForEmptyList"]);
                Assert.NotNull(properties["ShowNewDocumentCreationFormMode"]);
                Assert.Equal(Alnotor.Warehouse.Design.NewDocumentCreationMode.ShowNewDocumentFormAlways, properties["NewDocumentCreationMode"].GetValue(wrapper));
                properties["NewDocumentCreationMode"].SetValue(wrapper, Alnotor.Warehouse.Design.NewDocumentCreationMode.ShowNewDocumentFormIfEmptyList);
                Assert.False(documentType.AutoStartNewDocumentCreation);
                Assert.True(documentType.AutoStartNewDocumentCreationForEmptyList);

                var callWrapper = host.GetComponentWrapper(call);
                var callProperties = System.ComponentModel.TypeDescriptor.GetProperties(callWrapper);
                Assert.Null(callProperties["InValues"]);
                Assert.Null(callProperties["IsAsync"]);
                var parameters = (Alnotor.Warehouse.Design.StringEntryCollection)callProperties["Params"].GetValue(callWrapper);
                Assert.Equal("Склад=Основной", string.Join(";", parameters.Select(e => e.Key + "=" + e.Value)));
                host.AdvancedEditMode = true;
                Assert.NotNull(System.ComponentModel.TypeDescriptor.GetProperties(host.GetComponentWrapper(call))["IsAsync"]);
            }
            finally
            {
                Alnotor.Warehouse.Environment.Instance = instance;
            }
        }

        /// <summary>
        /// A server task's designer (from 115's ServerTask [Designer]): the call period is shown as a time span and a
        /// period under 30 seconds is stored as 30; the input parameters are edited as pairs in the pairs dialog, OK
        /// stores the edited pairs, a row without a name left out, and Cancel keeps them.
        /// </summary>
        [Fact]
        public void ServerTasksPeriodAndParametersAreEditedThroughItsDesigner()
        {
            var instance = Alnotor.Warehouse.Environment.Instance;
            try
            {
                var task = new Alnotor.Warehouse.ServerTask { Name = "Выгрузка", Period = 90 };
                task.Parameters.Add(new Alnotor.Warehouse.FieldValue("Склад", "Основной"));
                var host = new Alnotor.Warehouse.Design.EnvironmentHost(new DevExpress.XtraTreeList.TreeList());
                host.SetEnvironment(new Alnotor.Warehouse.Environment());
                var wrapper = host.GetComponentWrapper(task);
                var properties = System.ComponentModel.TypeDescriptor.GetProperties(wrapper);
                Assert.Equal(TimeSpan.FromSeconds(90), properties["Period"].GetValue(wrapper));
                properties["Period"].SetValue(wrapper, TimeSpan.FromSeconds(10));
                Assert.Equal(30, task.Period);

                var editor = (System.Drawing.Design.UITypeEditor)properties["Parameters"].GetEditor(typeof(System.Drawing.Design.UITypeEditor));
                var shown = properties["Parameters"].GetValue(wrapper);
                var edit = new PropertyGridContext(wrapper, form =>
                {
                    var rows = (System.Collections.ArrayList)form.GetType().GetField("list", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    ((Alnotor.Warehouse.Design.StringEntry)rows[0]).Value = "Второй";
                    rows.Add(new Alnotor.Warehouse.Design.StringEntry("Дата", "01.12.2026"));
                    rows.Add(new Alnotor.Warehouse.Design.StringEntry(null, "без имени"));
                    return System.Windows.Forms.DialogResult.OK;
                });
                properties["Parameters"].SetValue(wrapper, editor.EditValue(edit, edit, shown));
                Assert.Equal("Склад=Второй;Дата=01.12.2026", string.Join(";", task.Parameters.Cast<Alnotor.Warehouse.FieldValue>().Select(p => p.FieldName + "=" + p.Value)));
                var cancel = new PropertyGridContext(wrapper, form => System.Windows.Forms.DialogResult.Cancel);
                Assert.Same(shown, editor.EditValue(cancel, cancel, shown));
            }
            finally
            {
                Alnotor.Warehouse.Environment.Instance = instance;
            }
        }

        /// <summary>The property grid's side of a type editor: the edited object and the dialog service.</summary>
        private class PropertyGridContext : System.ComponentModel.ITypeDescriptorContext, System.Windows.Forms.Design.IWindowsFormsEditorService
        {
            private readonly Func<System.Windows.Forms.Form, System.Windows.Forms.DialogResult> dialog;

            public PropertyGridContext(object instance, Func<System.Windows.Forms.Form, System.Windows.Forms.DialogResult> dialog)
            {
                Instance = instance;
                this.dialog = dialog;
            }

            public object Instance { get; }
            public System.ComponentModel.IContainer Container { get { return null; } }
            public System.ComponentModel.PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) { return serviceType == typeof(System.Windows.Forms.Design.IWindowsFormsEditorService) ? this : null; }
            public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.Form form) { return dialog(form); }
            public void DropDownControl(System.Windows.Forms.Control control) { }
            public void CloseDropDown() { }
        }
    }
}
