using System;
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
                string[] added = Domain().AddDocumentTypeAndOperation(instance.Id);
                Assert.Equal("", added[3]);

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

        static AppDomain domain;

        /// <summary>
        /// The designer runs in a domain of its own, as in its process: its actions' palette scans the loaded
        /// assemblies' types, and other tests load assemblies whose WPF types Mono cannot load.
        /// </summary>
        static Runner Domain()
        {
            if (domain == null)
                domain = AppDomain.CreateDomain("designer", null, AppDomain.CurrentDomain.SetupInformation);
            return (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
        }

        public class Runner : MarshalByRefObject
        {
            /// <summary>The commands clicked and the configuration saved: the document type's name and alias, the operation's name, the boxes shown.</summary>
            public string[] AddDocumentTypeAndOperation(string appId)
            {
                string boxes = "";
                // The step type's choice picks the scan screen; any other window that waits for an answer (an error
                // box) is noted and closed, so that the run goes on.
                var answer = new System.Windows.Forms.Timer { Interval = 200 };
                answer.Tick += (s, e) =>
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToArray())
                        if (form is CreateActionForm)
                        {
                            var list = form.Controls.OfType<System.Windows.Forms.ListView>().Single();
                            list.Items.Cast<System.Windows.Forms.ListViewItem>().First(i => ((TypeItem)i.Tag).Type == typeof(ScanAction)).Selected = true;
                            form.DialogResult = System.Windows.Forms.DialogResult.OK;
                        }
                        else
                        {
                            boxes += form.Text + ": " + string.Join(" ", form.Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text)) + "\n";
                            form.Close();
                        }
                };
                answer.Start();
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
                    ((DevExpress.XtraBars.BarItem)Field(designer, "saveButtonItem")).PerformClick();
                    answer.Stop();
                    return new[] { docType.Name, docType.Alias, operation.Name, boxes };
                }
            }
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

        internal static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }
    }
}
