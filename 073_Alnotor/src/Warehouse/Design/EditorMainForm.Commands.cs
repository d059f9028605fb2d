/*
 * Runs the editor window's commands. It picks a server or app instance and connects to it, loading
 * add-in assemblies from the app folder first. It also uploads and refreshes data, and switches
 * the toolbars between the connected and disconnected states. It finds open MDI child forms and
 * exports the configuration to a folder, a zip file, an e-mail attachment or a data collection
 * terminal. The partial class shares the `changed` flag, `connector`, `environment` and
 * `closeFormsWithOutQuery` across these handlers. Handlers that drop the current data first call
 * CheckChanged, so the user can cancel while unsaved edits exist.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Alnotor.Compact;
using Alnotor.Warehouse.Com.Design.Forms;
using Alnotor.Warehouse.Design;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Design
{
    public partial class EditorMainForm : XtraForm
    {
        /// <summary>
        /// Диалог выбора существующего источника данных.
        /// </summary>
        /// <returns>Выбранный источник данных.</returns>
        public DataSource SelectDataSource()
        {
            // With no data sources configured, the user may open the settings editor. The list is
            // checked again afterwards, because the editor can be closed without adding a server.
            // In that case the method reports the error and returns null.
            if (Settings.CurrentSettings.DataSources.Count == 0)
            {
                if (MessageBox.Show(MultiLang.TR.Translate("BLI14w-1946", "No server is specified. Specify?"), this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) ==
                    DialogResult.Cancel)
                    return null;

                EditSettings(false, 1);
                if (Settings.CurrentSettings.DataSources.Count == 0)
                {
                    MessageBox.Show(MultiLang.TR.Translate("BLI14w-1947", "No server is specified."), this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }

            // Every failure path returns null: Cancel in the dialog, or OK with nothing selected.
            // Callers therefore test only for null. The dialog's OK button is relabelled because
            // this selection is used for uploading.
            var form = new DataSourceForm(Settings.CurrentSettings);
            form.OkButtonText = MultiLang.TR.Translate("BLI14w-1948", "Upload");
            form.Text = MultiLang.TR.Translate("BLI14Q-1941", "Selecting a data source");
            if (form.ShowDialog() == DialogResult.OK)
            {
                var dataSource = form.SelectedDataSource;
                if (dataSource == null)
                {
                    MessageBox.Show(MultiLang.TR.Translate("BLI12g-1940", "No server is selected."), this.Text, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return null;
                }
                return dataSource;
            }
            return null;
        }

        /// <summary>
        /// Returns null when no data source was chosen. Otherwise the result is whatever
        /// GetConnector builds for the chosen source.
        /// </summary>
        public StorageConnector SelectConnector()
        {
            var ds = SelectDataSource();
            if (ds == null)
                return null;

            var conn = GetConnector(ds);
            return conn;
        }



        private void UploadToServer()
        {
            // The target is an app instance picked in a dialog, not a configured data source. A
            // transient DataSource is built from that instance's own settings. Closing the dialog
            // or choosing nothing ends the upload silently.
            var f = new Alnotor.Infrastructure.AppSelectForm();
            if (f.ShowDialog() != DialogResult.OK)
                return;

            var ai = f.SelectedAppInstance;
            if (ai == null)
                return;

            var settings = ai.GetSettings();

            var dataSource = new DataSource();
            dataSource.Name = ai.Name;

            StorageConnector conn;
            if (settings.LocalServerMode)
                dataSource.Path = "http://localhost:" + settings.ServerSettings.DataService.Port.ToString() + "/ZalvaVik/DataStorage.asmx";
            else
            {
                var storage = ai.GetDataStorage();
                dataSource.Path = storage.Url;
            }
            
            // Proxy values are copied from the instance settings. The port is parsed only when it
            // is non-empty, and Int32.Parse throws on non-numeric text, which is not caught here.
            dataSource.Proxy = settings.ProxyServer;
            if (!String.IsNullOrEmpty(settings.ProxyPort))
                dataSource.ProxyPort = Int32.Parse(settings.ProxyPort);
            dataSource.User = settings.ProxyUser;
            dataSource.Password = settings.ProxyPassword;

            conn = GetConnector(dataSource);
            if (conn == null)
                return;

            // Nothing is saved when the connector cannot select this app.
            if (conn.SelectCurrentApp(ai.Id) != null)
            {
                // The unsaved marker is cleared only when the save succeeded and the data source
                // name equals the current storage setting, meaning the data went to the storage
                // this window shows. An upload to any other instance leaves the title and the
                // `changed` flag as they were.
                if (SaveAllToServer(conn) && dataSource.Name == Settings.CurrentSettings.CurrentDataStorage)
                {
                    changed = false;
                    SetWindowText();
                }
            }
        }

                
        private void OpenCurrentAppOrSelectNew()
        {
            // Reuses the app id of the existing connector. It falls back to the selection dialog
            // when there is no connector, the id is empty, or appsManager no longer finds an
            // instance with that id.
            var selectedAppInstanceName = "";
            if (connector != null)
                selectedAppInstanceName = connector.CurrentAppId;

            if (String.IsNullOrEmpty(selectedAppInstanceName))
            {
                SelectAppAndConnect();
                return;
            }

            var ai = appsManager.FindById(selectedAppInstanceName);
            if (ai == null)
            {
                SelectAppAndConnect();
                return;
            }

            ConnectToSelectedApp(ai);
        }

        //Активация обновления данных
        private void RefreshData()
        {
            // CheckChanged returns false only when there are unsaved changes and the user
            // declines. In that case nothing is closed or reloaded.
            if (!CheckChanged(MultiLang.TR.Translate("BLI11w-1939", "Are you sure you want to update the data?")))
                return;

            // The flag is true only while the tab forms are being closed, and it is reset before
            // reconnecting. Code that reads it sees true only during that call.
            closeFormsWithOutQuery = true;
            //Закрытие дочерних окон
            EnvironmentControl.CloseTabForms();
            closeFormsWithOutQuery = false;

            OpenCurrentAppOrSelectNew();
            // The string template cache is cleared after reconnecting, so templates are read again
            // for the reopened app.
            StringTemplatesLoader.ClearCache();
        }


        private void uploadButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UploadToServer();
        }

        private void downLoadButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DownloadFromServer();
        }


        private void downloadToolBarItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DownloadFromServer();
        }

        private void uploadToolBarItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UploadToServer();
        }

        private void barButtonItem3_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

        }

        private void barButtonItem3_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Shows the splash form modally as an about box, with a control box added. A click
            // anywhere on it closes it through form_Click.
            var f = new SplashForm();
            f.ControlBox = true;
            f.Text = EditorMainForm.formText;
            f.Click += new EventHandler(form_Click);
            f.ShowDialog(this);
        }

        /// <summary>
        /// Closes whichever form raised Click. It relies on the sender being a Form.
        /// </summary>
        private void form_Click(object sender, EventArgs e)
        {
            (sender as Form).Close();
        }
              
        /// <summary>
        /// Подключиться к выбранному приложению.
        /// </summary>
        /// <param name="ai">Выбранное приложение.</param>
        /// <returns>Истина, если удалось подключиться к приложению.</returns>
        private bool ConnectToSelectedApp(Alnotor.Infrastructure.AppInstance ai)
        {
            // Returns false before changing anything when the instance has no settings. Otherwise
            // the default app id in the current settings is rewritten only when it differs from
            // the chosen one.
            var settings = ai.GetSettings();
            if (settings == null)
                return false;

            if (Settings.CurrentSettings != null && Settings.CurrentSettings.CurrentAppId != ai.Id)
            {
                // Меняем приложение по умолчанию.
                Settings.CurrentSettings.CurrentAppId = ai.Id;
            }
            
            // Local products are reset before a new connector is created for the chosen app. The
            // add-ins are loaded before ConnectToServer, so extension assemblies from that app's
            // folder are registered when the connection is made. The window title is updated only
            // on success.
            ProductsBook.ResetLocalProducts();
            StorageConnector conn = new StorageConnector(false);
            conn.IsControlPanel = true;            
            conn.SelectCurrentApp(ai.Id);
            LoadPanelAddins(conn);
            var result = ConnectToServer(conn);
            if (result)
            {
                SetWindowText(ai.Name);
            }
            return result;       
        }

        private bool SelectAppAndConnect()
        {
            // Returns false when the dialog is cancelled or nothing is selected. Otherwise it
            // returns the result of ConnectToSelectedApp.
            var f = new AppSelectForm();
            if (f.ShowDialog() != DialogResult.OK)
                return false;

            var ai = f.SelectedAppInstance;
            if (ai == null)
                return false;

            return ConnectToSelectedApp(ai);            
        }

        private void LoadPanelAddins(StorageConnector connector)
        {
            // The static extension list is cleared only once a current app exists. Calling this
            // with a null connector, or with no current app, keeps the previous list.
            if (connector == null)
                return;

            var ai = connector.GetCurrentApp();
            if (ai == null)
                return;

            StorageConnector.ExtensionAssemblies.Clear();
            
            // Only top-level *.dll files in the "Control Panel\Addins" subfolder of the app folder
            // are scanned. Nothing is added when either folder is missing.
            var folder = ai.Folder;
            if (Directory.Exists(folder))
            {
                var addinFolder = Path.Combine(folder, @"Control Panel\Addins");
                if (Directory.Exists(addinFolder))
                {
                    var dllFiles = Directory.GetFiles(addinFolder, "*.dll");
                    foreach (var dllFile in dllFiles)
                    {
                        try
                        {
                            // Assembly.LoadFile loads by exact path. A file that fails to load is
                            // reported and skipped, so the remaining files are still tried.
                            StorageConnector.ExtensionAssemblies.Add(Assembly.LoadFile(dllFile));
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(MultiLang.TR.Translate("BLI1zg-1937", "Error loading the library") + dllFile + ":" +
                                            System.Environment.NewLine + e.Message);
                        }
                    }
                }
            }

        }

        private bool CheckChanged(string message)
        {
            // The caller's question is appended to the "not all saved" prefix. The method returns
            // true when nothing has changed, or when the user answers Yes, which is the default
            // button.
            var q = MultiLang.TR.Translate("BLI1xw-1934", "Not all data has been saved.") + message;
            if (changed && MessageBox.Show(this, q, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                return false;
            return true;
        }


        private void connectButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!CheckChanged(MultiLang.TR.Translate("BLI1yg-1935", "Are you sure you want to upload the data?")))
                return;

            // The flag is raised around the whole app selection and connection, so forms closed
            // during the switch see it set.
            closeFormsWithOutQuery = true;
            SelectAppAndConnect();
            closeFormsWithOutQuery = false;
        }


        private void EnabledConnectButton(bool enable)
        {
            // Passing true puts the window in the disconnected state: Connect is enabled and every
            // data command is disabled, with the terminal upload menu item hidden. Passing false
            // does the reverse.
            this.connectButton.Enabled = enable;
            this.disconnectButton.Enabled = !enable;
            this.saveAsButtonItem.Enabled = !enable;
            this.saveAllButtonItem.Enabled = !enable;
            this.terminalButtonItem.Enabled = !enable;
            this.deviceInfoButtonItem.Enabled = !enable;
            this.compareConfigSubItem.Enabled = !enable;
            this.impexpSubItem.Enabled = !enable;
            this.findButton.Enabled = !enable;
            this.findButtonItem.Enabled = !enable;
            this.cleanConfButtonItem.Enabled = !enable;
            this.uploadToTerminalToolBarItem.Enabled = !enable;
            this.uploadToTerminalItem.Visibility = enable ? DevExpress.XtraBars.BarItemVisibility.Never : DevExpress.XtraBars.BarItemVisibility.Always;
            this.clientUpdateButtonItem.Enabled = !enable;
            this.saveToArchiveButtonItem.Enabled = !enable;
            // The archive command also needs CheckRemoteServerMode to return true. That check runs
            // only when the button was just enabled, so in the disconnected state the host is
            // never queried.
            if (this.saveToArchiveButtonItem.Enabled)
            {
                this.saveToArchiveButtonItem.Enabled = CreateArchiveEnvironment.CheckRemoteServerMode(this.EnvironmentHost);
            }
            this.refreshButtonItem.Enabled = !enable;
        }

        private void disconnectButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Runs the steps in order: close the label editors, hide the panels and disconnect,
            // then clear the tree navigation. The toolbars are then rebuilt from the host's
            // context commands, and finally the buttons are switched to the disconnected state.
            if (!CheckChanged(MultiLang.TR.Translate("BLI1yg-1936", "Are you sure you want to disconnect?")))
                return;
            
            closeFormsWithOutQuery = true;
            Alnotor.GlyphDesigner.Editor.LabelEditorApp.CloseOpenEditorLabelForms();
            SetNotVisiblePanels(false);
            DisconnectFromServer(true);

            this.EnvironmentHost.TreeList.NavigateClear();
            CommandCollection commands = this.EnvironmentHost.GetContextCommands();
            commandsManager.UpdateToolBars(commands);

            EnabledConnectButton(true);
        }

        private void saveAllButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Save();
        }

        private void newButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {            
            New();
        }

        private void checkConfigButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            CheckConfiguration();
        }

        private void errorsControl1_ShowError(object sender, ConfigError error)
        {
            // Jumps to the tree node of the object that the selected configuration error refers
            // to.
            environmentControl1.ShowObjectNode(error, true);
        }

        private void docsItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditDocuments();
        }

        private void productsItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EditProducts();
        }

        private void environmentControl1_ShowFormPage(object sender, Form form, bool bringToFront)
        {            
            try
            {
                // Every page is shown as an MDI child of this window. The Enter handler is removed
                // before it is added, so showing the same form again attaches mdiForm_Activated
                // only once. Errors are shown and logged instead of being thrown to the caller.
                form.MdiParent = this;
                form.Show();
                if (bringToFront)
                    form.BringToFront();
                form.Enter -= mdiForm_Activated;
                form.Enter += mdiForm_Activated;
            }
            catch(Exception ex)
            {
                MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Write(ex);
            }
        }

        internal NewUserForm GetUserForm(User user)
        {
            // Compares each open user form's AddedUser with the argument using ==. It returns null
            // for a null user or when no form matches.
            if (user == null)
                return null;
            foreach (NewUserForm f in this.MdiChildren.OfType<NewUserForm>())
            {
                if (f.AddedUser == user)
                {
                    return f;                    
                }
            }
            return null;            
        }

        internal DiagnosticsForm GetDiagnosticsForm(string fileName)
        {
            // Unlike the other lookups, this one never returns null. When no open diagnostics form
            // has the same file name, a new form is created, but it is not shown here.
            foreach (DiagnosticsForm f in this.MdiChildren.OfType<DiagnosticsForm>())
            {
                if (f.FileName == fileName)
                {
                    return f;
                }
            }
            return new DiagnosticsForm(fileName);
        }

        internal StringEditorForm GetLabelForm(LabelManager labelManager)
        {
            // Finds the open string editor bound to the given label manager, or returns null.
            foreach (StringEditorForm f in this.MdiChildren.OfType<StringEditorForm>())
            {
                if (f.LabelManager == labelManager)
                {
                    return f;
                }
            }
            return null;
        } 

        internal void CloseUserForms()
        {
            // The loop runs over the array that MdiChildren returned when the loop started.
            // Closing forms inside it does not disturb the enumeration.
            foreach (NewUserForm f in this.MdiChildren.OfType<NewUserForm>())
            {
                f.Close();
            }            
        }

        internal NewGroupForm GetGroupForm(UserGroup group)
        {
            // Same lookup as GetUserForm, matching on AddedGroup. A null group or no match gives
            // null.
            if (group == null)
                return null;
            foreach (NewGroupForm f in this.MdiChildren.OfType<NewGroupForm>())
            {
                if (f.AddedGroup == group)
                {
                    return f;
                }
            }
            return null;
        }

        internal void CloseGroupForm()
        {
            foreach (NewGroupForm f in this.MdiChildren.OfType<NewGroupForm>())
            {
                f.Close();
            }
        }

        private void refreshButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Panel sizes are saved before the reload and reapplied after it, so the dock layout
            // from before the refresh comes back.
            Alnotor.GlyphDesigner.Editor.LabelEditorApp.CloseOpenEditorLabelForms();
            SavePanelSize();
            RefreshData();
            SetPanelsSize();
        }

        private void form_VisibleChanged(object sender, EventArgs e)
        {
         
        }

        private void saveBranchBarItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        { 

        }

        private void terminalButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ShowTerminalForm();
        }

        private void ShowTerminalForm()
        {
            try
            {
                // The wait cursor covers connecting to the terminal. An error from Connect or from
                // the form is shown and logged, and the finally block restores the cursor in every
                // case.
                Cursor.Current = Cursors.WaitCursor;
                Terminal t = new Terminal();
                t.Connect();
                TerminalForm f = new TerminalForm(t);
                f.ShowDialog(this);
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Write(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void deviceInfoButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Any exception raised while building or showing the device info form, including
                // one from GetConnector, is reported and logged here.
                DeviceInfoForm f = new DeviceInfoForm(GetConnector());
                f.ShowDialog(this);
            }
            catch (Exception ex)
            {                
                MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Write(ex);
            } 
        }


        private void clientUpdateButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
 
        }

        private void SaveAllData(string folder)
        {
            // Creates the target folder and its Documents subfolder when missing. The locally
            // saved configuration goes into Documents first, and a false result from that save
            // stops the export.
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            var docFolder = Path.Combine(folder, "Documents");
            if (!Directory.Exists(docFolder))
                Directory.CreateDirectory(docFolder);

            if (!SaveAllToFolder(docFolder, false, false))
                return;

            // Server data is added only while connected. A failure fetching the documents or the
            // products book is reported and ends the export, leaving the files already written to
            // disk.
            if (environmentControl1.ConnectedToServer)
            {
                DocumentCollection docs = null;
                ProductsBook products = null;
                try
                {
                    docs = connector.GetDocuments("", false);
                    products = ProductStorage.GetProductsBook();
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIY6A-1846", "Failed to upload documents. Error: {0}."), ex.Message), MultiLang.TR.Translate("BLIKaw-1393", "Documents"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Each server document is written under its common file name, and the products
                // book under a fixed file name. Each table listed in the environment is fetched by
                // name and saved as Tables\<name>.xml. Exceptions here are not caught and reach
                // the caller.
                foreach (Document doc in docs)
                {
                    string fileName = Path.Combine(docFolder, doc.GetCommonDocumentFileName());
                    DataUtil.SaveObjectToFile(doc, fileName);
                }
                DataUtil.SaveObjectToFile(products, System.IO.Path.Combine(docFolder, "Alnotor.Warehouse.ProductsBook.xml"));

                var tableFolder = Path.Combine(docFolder, "Tables");
                if (!Directory.Exists(tableFolder))
                    Directory.CreateDirectory(tableFolder);

                foreach (DocumentTableInfo ti in environment.Tables)
                {
                    DocumentTable dt = connector.GetTable(ti.Name);
                    string fileName = Path.Combine(tableFolder, dt.Name + ".xml");
                    DataUtil.SaveObjectToFile(dt, fileName);
                }

                // Logs are written to the root export folder, not to Documents. This is the last
                // step, so a missing logs manager only skips the logs.
                LogsManager log = environmentControl1.EnvironmentHost.GetLogsManager();
                if (log == null)
                    return;
                log.SaveLogs(folder, true);
            }
        }


        private void AddDirectoryToZip(ICSharpCode.SharpZipLib.Zip.ZipFile z, string dirName)
        {
            // Walks the tree depth first. It adds the directory entry, recurses into the
            // subdirectories, then adds the files. A file whose path equals the zip file's Name is
            // skipped, so an archive stored inside the tree is not added to itself.
            string[] dirs = Directory.GetDirectories(dirName);
            z.AddDirectory(dirName);
            foreach (string dirPath in dirs)
            {
                AddDirectoryToZip(z, dirPath);
            }

            string[] files = Directory.GetFiles(dirName);
            foreach (string filePath in files)
            {
                if (filePath == z.Name)
                    continue;
                z.Add(filePath);
            }
        }

        private void CreateConfigArchive(string configFolder, string zipFileName)
        {
            // Any existing zip is deleted first. FastZip then packs the folder recursively, and
            // CreateEmptyDirectories keeps empty subfolders such as an empty Tables folder in the
            // archive.
            if (File.Exists(zipFileName))
                File.Delete(zipFileName);
            ICSharpCode.SharpZipLib.Zip.FastZip z = new ICSharpCode.SharpZipLib.Zip.FastZip();            
            z.CreateEmptyDirectories = true;
            z.CreateZip(zipFileName, configFolder, true, "");
        }


        private void MailAll()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Without a MAPI mail client, the user can save an archive instead. Choosing No
                // ends the command without exporting anything.
                bool mailInstalled = SendFileTo.MAPI.IsMailClientInstalled();
                if (!mailInstalled)
                {
                    if (MessageBox.Show(MultiLang.TR.Translate("BLI1uA-1933", "The mail client is not installed! Save the configuration to the archive?"), 
                                        MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"),
                                        MessageBoxButtons.YesNo, 
                                        MessageBoxIcon.Question)
                                == DialogResult.No)
                        return;
                    ArchiveAll();
                    return;
                }

                // The timestamp uses dots instead of colons because colons are not allowed in
                // Windows file names, for example "ZalvaVik Main[2024-01-31 14.05].zip" when
                // the environment name is "Main".
                string zipFileName = String.Format("{0} {1}[{2}].zip", "ZalvaVik", environment.Name, DateTime.Now.ToString("yyyy-MM-dd HH.mm"));
                // The zip is written directly in the temp path, outside the config folder it is
                // built from, so it is not packed into itself.
                string tempFolder = Path.GetTempPath();
                string folder = Path.Combine(tempFolder, "ZalvaVik Config");

                string fileName = Path.Combine(tempFolder, zipFileName);
                // The archive is built from the fixed temp folder "ZalvaVik Config" as it is
                // on disk. SaveAllData fills that folder first.
                SaveAllData(folder);
                CreateConfigArchive(folder, fileName);

                // Opens the mail client's compose window with the zip attached and addressed to
                // SendLogsEmail. Nothing is sent without the user confirming in that window.
                SendFileTo.MAPI mapi = new SendFileTo.MAPI();
                mapi.AddAttachment(fileName);
                mapi.AddRecipientTo(Settings.CurrentSettings.SendLogsEmail);
                mapi.SendMailPopup(String.Format(MultiLang.TR.Translate("BLI1rw-1932", "Configuration{0}"), "ZalvaVik"), "");
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Write(ex);               
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void ArchiveAll()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Proposes a default file name with the same pattern the mail export uses.
                // Cancelling the save dialog ends the command before anything is written.
                string zipFileName = String.Format("{0} {1}[{2}].zip", "ZalvaVik", environment.Name, DateTime.Now.ToString("yyyy-MM-dd HH.mm"));
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = zipFileName;
                saveFileDialog.Filter = "Zip files (*.zip)|*.zip";

                string fileName = null;
                if( saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = saveFileDialog.FileName;
                }
                else
                {
                    return;
                }

                // The archive is built by CreateArchiveEnvironment from the environment host, not
                // through SaveAllData. A success message appears only when it returns true, and a
                // false result shows nothing here.
                bool archiveCreated = CreateArchiveEnvironment.CreateFile(environmentControl1.EnvironmentHost, fileName);

                if (archiveCreated)
                {
                    MessageBox.Show(MultiLang.TR.Translate("BLI1nw-1930", "The configuration archive was created successfully."), 
                        MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel"));
                }
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(String.Format(MultiLang.TR.Translate("BLIV_A-1757", "Error: {0}"), ex.Message), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Write(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        //Загрузка конфигурации на терминал
        private void UploadEnvironmentToTerminal()
        {
            try
            {
                // With unsaved changes, Cancel aborts the upload. Yes clears the change flags,
                // refreshes the title and updates the selected view. No continues with the current
                // state.
                if (changed)
                {
                    DialogResult res = AskForSave();
                    if (res == DialogResult.Cancel)
                        return;
                    if ( res == DialogResult.Yes )
                    {
                        this.changed = false;
                        EnvironmentHost.IsChanged = false;
                        SetWindowText();
                        EnvironmentHost.UpdateSelectedView();
                    }
                }

                // A terminal program folder must be set in the settings. When it is missing, the
                // user may open the settings window, but the upload stops either way.
                string appFolder = Settings.CurrentSettings.WarehouseClientDir;
                if (String.IsNullOrEmpty(appFolder))
                {
                    DialogResult res = MessageBox.Show(MultiLang.TR.Translate("BLI1pA-1931", "The configuration cannot be uploaded to the terminal. The path to the program on the terminal is not set in the application settings. Open the settings window?"), MultiLang.TR.Translate("BLIVdQ-1741", "Error"), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (res == DialogResult.Yes)
                        EditSettings(true, 2);
                    return;
                }

                MessageBox.Show(MultiLang.TR.Translate("BLI1mg-1928", "Attention! The modified configuration that you upload will be replaced with the old one at the first exchange of terminal data with the ZalvaVik server, the data collection terminal driver, or another program that uploads data to the terminal."), MultiLang.TR.Translate("BLI1mw-1929", "Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                Cursor.Current = Cursors.WaitCursor;
                Terminal t = new Terminal();
                // A missing program folder on the device throws. The catch below turns that into
                // the error message.
                t.Connect();
                if (!t.DeviceFileExists(appFolder))
                    throw new Exception(String.Format(MultiLang.TR.Translate("BLI1lg-1927", "The ZalvaVik folder on the terminal along the {0} path was not found."), appFolder));

                // Configuration files go to the "Configuration" subfolder when it exists on the
                // device. Otherwise they go to the terminal's documents folder, which is created
                // when missing.
                string configFolder = Path.Combine(appFolder, "Configuration");
                string terminalDocFolder = TerminalUtil.GetTerminalDocumentsFolder(t, appFolder);
                if (!t.DeviceFileExists(configFolder))
                    configFolder = terminalDocFolder;

                if (!t.DeviceFileExists(terminalDocFolder))
                    t.CreateDeviceDirectory(terminalDocFolder);

                // The temp folder is deleted and recreated, so only files written by this upload
                // are copied to the device.
                string tempFolder = Path.Combine(Path.GetTempPath(), "MsTempDocuments");
                if (Directory.Exists(tempFolder))
                   Directory.Delete(tempFolder, true);
                Directory.CreateDirectory(tempFolder);
                                
                SaveAllToFolder(tempFolder, false, false);
                
                
                // Only top-level *.xml files are copied, and each file overwrites its copy on the
                // device. Matching uses EndsWith, so any name ending in a listed file name is
                // treated the same way. For example, Alnotor.Warehouse.Environment.xml goes to
                // configFolder, while a document file goes to terminalDocFolder.
                string[] files = Directory.GetFiles(tempFolder, "*.xml");
                foreach (string fileName in files)
                {
                    if (fileName.EndsWith("Alnotor.Warehouse.PrintersBook.xml") ||
                        fileName.EndsWith("Alnotor.Warehouse.LabelTemplates.xml") ||
                        fileName.EndsWith("Alnotor.Warehouse.ServerEvents.xml"))
                        continue;//принтеры, шаблоны этикеток в терминальную конфигурацию не выгружаем
                    var shortName = Path.GetFileName(fileName);
                    string terminalOuputFile;
                    if (fileName.EndsWith("Alnotor.Warehouse.Environment.xml") ||
                        fileName.EndsWith("Alnotor.Warehouse.ClassificatorsBook.xml") ||
                        fileName.EndsWith("Alnotor.Warehouse.PalletsBook.xml") ||
                        fileName.EndsWith("Alnotor.Warehouse.Authorization.xml"))
                    {
                        terminalOuputFile = configFolder;
                    }
                    else
                        terminalOuputFile = terminalDocFolder;
                    t.CopyFileToDevice(fileName, Path.Combine(terminalOuputFile, shortName), true);                    
                }

                // After the copies, the update file is written to the terminal documents folder
                // from the same temp folder.
                TerminalUtil.WriteUpdateFile(t, tempFolder, terminalDocFolder);
                MessageBox.Show(MultiLang.TR.Translate("BLJYEg-2238", "The configuration is uploaded to the terminal in the folder:") + configFolder, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex) 
            {
                Cursor.Current = Cursors.Default;
                MessageBox.Show(MultiLang.TR.Translate("BLJYEQ-2237", "Error when directly uploading the configuration to the terminal:") + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Log.Write(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }


        private void mailButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MailAll();
        }

        private void archiveButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ArchiveAll();
        }

        private void uploadToTerminalToolBarItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UploadEnvironmentToTerminal();
        }

        private void uploadToTerminalItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            UploadEnvironmentToTerminal();
        }

        internal void AddOperationReferences(Alnotor.Warehouse.Com.Design.Forms.OperationReferencesControl form)
        {
            // The container holds a single control, which is replaced by the given references
            // control and docked to fill it. The panel caption is reset to the default text.
            this.Operation_Container.Controls.Clear();
            this.Operation_Container.Controls.Add(form);
            form.Dock = DockStyle.Fill;
            this.operationDockPanel.Text = MultiLang.TR.Translate("BLJYDw-2236", "References to the operation");

            // When the panel is a tab inside a docked DockPanel, its tab is made active. When it
            // floats, it becomes the float form's active control. Either way, Select then moves
            // focus to it.
            if (this.operationDockPanel.Parent is DevExpress.XtraBars.Docking.DockPanel)
            {
                DevExpress.XtraBars.Docking.DockPanel dockPanel = (DevExpress.XtraBars.Docking.DockPanel)this.operationDockPanel.Parent;                
                dockPanel.ActiveChildIndex = dockPanel.Controls.IndexOf(this.operationDockPanel);
            }
            else if (this.operationDockPanel.Parent is DevExpress.XtraBars.Docking.FloatForm)
            {
                DevExpress.XtraBars.Docking.FloatForm floatForm = (DevExpress.XtraBars.Docking.FloatForm)this.operationDockPanel.Parent;
                int panelIndex = floatForm.Controls.IndexOf(this.operationDockPanel);
                floatForm.ActiveControl = this.operationDockPanel;
            }
            this.operationDockPanel.Select();

        }

        internal void AddOperationReferences(OperationReferencesControl form, string text)
        {
            // The default caption is set first and then overwritten, so the given text is the one
            // that stays.
            AddOperationReferences(form);
            this.operationDockPanel.Text = text;
        }
    }
}
