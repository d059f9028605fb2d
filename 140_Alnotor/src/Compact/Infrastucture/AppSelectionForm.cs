/*
 * Lets the user pick a database instance to open, either from the instances known on the device or
 * by browsing a remote server, and leaves the choice in FormStack.Session["selectedApp"] before
 * closing. UpdateOnShow loads the local list from the session key "avaibleApps" and calls
 * UpdateMode, which sets controls, captions and list contents according to searchMode. In search
 * mode the user types a server address or browses the servers list, and FillBasesForServer asks a
 * ManagerService for that server's instances. Select then registers a chosen instance through
 * RegisterNewApp, adds it to apps and returns to the local list. UpdateControlLayout re-stacks the
 * button rows and the list whenever visibility or size changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.DataExchanging;
using Alnotor.Warehouse.Compact.SharedForms;
using ListItem=Alnotor.CompactForms.ListItem;
using Button=Alnotor.CompactForms.Button;
using TextBox=Alnotor.CompactForms.TextBox;
using Label=Alnotor.CompactForms.Label;
using ListBox=Alnotor.CompactForms.ListBox;
using ColumnHeader=Alnotor.CompactForms.ColumnHeader;

namespace Alnotor.Compact.Infrastucture
{
    /// <summary>
    /// Form hosted in the FormStack; its result goes back through the shared Session dictionary
    /// rather than a return value.
    /// </summary>
    public class AppSelectionForm : FormControl
    {
        /// <summary>
        /// Instances shown outside search mode. It is replaced from the session on each show and
        /// reset on close, and it is the lock object for list rebuilds, removal and registration.
        /// </summary>
        private AppInstanceInfoList apps = new AppInstanceInfoList();
        /// <summary>
        /// Item template for instances returned by a server: an icon chosen by
        /// FolderBasedExchange(), the bold name, and the comment with the E80 specifier. Unlike
        /// baseFormat it has no connection string line.
        /// </summary>
        private string searchFormat = @"{Item.FolderBasedExchange():<img tcolor=""yes"">CoreResources.folder</img>;<img tcolor=""yes"">CoreResources.connected</img>} <b size=""-1"">{Item.Name}</b>" +
        "\r\n<r size=\"-2\">{Item.Comment:E80}</r>";
        /// <summary>
        /// Template for local instances; it adds a smaller connection string line between the name
        /// and the comment.
        /// </summary>
        private string baseFormat = @"{Item.FolderBasedExchange():<img tcolor=""yes"">CoreResources.folder</img>;<img tcolor=""yes"">CoreResources.connected</img>} <b size=""-1"">{Item.Name}</b>" +
        "\r\n<r size=\"-3\">{Item.GetConnectionString()}\r\n{Item.Comment:E80}</r>";

        /// <summary>
        /// False shows the device's instances; true shows the address box and remote results.
        /// UpdateOnShow sets it back to false on every show.
        /// </summary>
        private bool searchMode;
        /// <summary>
        /// Set when a server with an empty friendly name is opened, and cleared when one with a
        /// friendly name is opened or a search starts. FillListForServers reselects its row.
        /// </summary>
        private MSServerInfo currentMSServer;
        /// <summary>
        /// Result of the last server search. It stays null until findServerButton runs, and while
        /// it is null search mode shows an empty list.
        /// </summary>
        private List<MSServerInfo> servers;

        public AppSelectionForm()
        {
            InitializeComponent();
            // CalcSystemButtons places a row of buttons above the given bottom edge, and the
            // second row sits 2 pixels above the first. The list is then stretched to 2 pixels
            // above the upper row; for example, an upper row top of 216 and a list top of 59 give
            // a height of 216 - 2 - 59 = 155. A row is skipped if any of its buttons is null.
            // searchMode still has its default false here.
            if (this.searchMode)
                {
                    List<Button> busSearch = new List<Button>() { cancelButton };
                    if (!busSearch.Contains(null))
                        FormControl.CalcSystemButtons(busSearch, ClientSize.Width, ClientSize.Height - 2);
                    List<Button> busListItem = new List<Button>() {findServerButton, okButton};
                    if (!busListItem.Contains(null))
                        {
                            FormControl.CalcSystemButtons(busListItem, ClientSize.Width, busSearch[0].Top - 2);
                            listBox.Height = busListItem[0].Top - 2 - listBox.Top;
                        }
                    }
            else
                {
                    List<Button> busList = new List<Button>() { modeButton, removeButton, cancelButton };
                    if (!busList.Contains(null))
                        FormControl.CalcSystemButtons(busList, ClientSize.Width, ClientSize.Height - 2);
                    List<Button> busStart = new List<Button>() { okButton };
                    if (!busStart.Contains(null))
                        {
                            FormControl.CalcSystemButtons(busStart, ClientSize.Width, busList[0].Top - 2);
                            listBox.Height = busStart[0].Top - 2 - listBox.Top;
                        }
                }
            // The bigger font can change the label height, so the address box is positioned from
            // RealBottom only after the font is set. The 24-pixel search button starts 2 pixels
            // above the 20-pixel box.
            uplabel.Font = FormStyle.CurrentStyle.BiggerFont;
            serverAddressBox.Top = uplabel.RealBottom + 2;
            searchbutton.Top = serverAddressBox.Top - 2;

            // A single full-width column gives each item the whole list width.
            listBox.Headers.Add(new ColumnHeader("", new Length(100, LengthUnits.Percent)));
        }

        /// <summary>
        /// Clears both the session entry and the local list, so the next show depends only on what
        /// the session holds then.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            FormStack.Session["avaibleApps"] = null;
            this.apps = new AppInstanceInfoList();
        }

        public override void UpdateOnShow()
        {
            base.UpdateOnShow();

            // Each show starts in local mode, even if the form was last left in search mode.
            this.searchMode = false;
            // The as-cast yields null for a missing or differently typed entry. That case and an
            // empty list are both replaced with a new empty list, so apps is never null after
            // this.
            this.apps = FormStack.Session["avaibleApps"] as AppInstanceInfoList;
            if (this.apps == null || this.apps.Count == 0)
                this.apps = new AppInstanceInfoList();

            UpdateMode();
            // Focus goes to the list when there are entries, otherwise to Add, or to Exit when Add
            // is hidden.
            if (this.apps.Count > 0)
                this.listBox.Focus();
            else if (this.modeButton.Visible)
                this.modeButton.Focus();
            else
                this.cancelButton.Focus();
        }

        /// <summary>
        /// Nothing is reloaded when a child form returns; the current list stays as it was.
        /// </summary>
        public override void UpdateOnRestore(FormControl childForm)
        {
            base.UpdateOnRestore(childForm);
        }

        private void UpdateMode()
        {
            if (this.searchMode)
            {
                // In search mode a click selects an item even before the list has focus.
                this.listBox.ItemClickOnlyAfterFocus = false;
                this.findServerButton.Visible = true;
                this.modeButton.Visible = false;
                this.removeButton.Visible = false;
                this.cancelButton.Text = LR.Get("Cancel");
                this.uplabel.Text = LR.Get("Server address:");
                // Layout is redone only when the address box changes from hidden to shown, so
                // repeated calls do not move the controls again.
                if (!serverAddressBox.Visible)
                {
                    serverAddressBox.Visible = true;
                    searchbutton.Visible = true;

                    UpdateControlLayout();
                }
                // The address box takes focus first. The list takes focus only when a previous
                // search found servers, and with no search yet the list is emptied.
                this.serverAddressBox.Focus();
                if (servers != null)
                {
                    FillListForServers();
                    if (servers.Count > 0)
                        this.listBox.Focus();
                }
                else
                    this.listBox.SetItemsCollection(new CompactForms.ListBox.ListItemCollection(this.listBox, ""), -1);
            }
            else
            {
                this.findServerButton.Visible = false;
                this.modeButton.Visible = true;
                this.removeButton.Visible = true;
                this.cancelButton.Text = LR.Get("Exit");
                this.uplabel.Text = LR.Get("Databases on device:");
                // The box and the search button are hidden, and the layout is redone, only when
                // the box was showing; hiding it moves the list up under the label.
                if (this.serverAddressBox != null && this.serverAddressBox.Visible)
                {
                    searchbutton.Visible = false;
                    serverAddressBox.Visible = false;
                    UpdateControlLayout();
                    this.listBox.Focus();
                }
                // The list is rebuilt from apps each time, so registrations and removals made
                // since the last call appear.
                FillBasesForLocal(this.apps);
            }
        }


        /// <summary>
        /// The list starts 4 pixels below the label, or below the address box when that is visible,
        /// and is first sized to end 2 pixels above okButton. The button rows are then recalculated
        /// as in the constructor, and the list height is corrected to the new row position.
        /// </summary>
        private void UpdateControlLayout()
        {
            if (serverAddressBox == null)
                return;
            if (!serverAddressBox.Visible)
                listBox.Location = new Point(3,uplabel.RealBottom + 4);
            else
                listBox.Location = new Point(3, serverAddressBox.Bottom + 4);
            // Leaves a 3-pixel margin on each side: a 240-wide client area gives a 234-wide list.
            listBox.Size = new Size(ClientRectangle.Width-6, okButton.Top - 2 - listBox.Top);

            if (searchMode)
            {
                List<Button> busSearch = new List<Button>() { cancelButton };
                if (!busSearch.Contains(null))
                    FormControl.CalcSystemButtons(busSearch, ClientSize.Width, ClientSize.Height - 2);
                List<Button> busListItem = new List<Button>() { findServerButton, okButton };
                if (!busListItem.Contains(null))
                {
                    FormControl.CalcSystemButtons(busListItem, ClientSize.Width, busSearch[0].Top - 2);
                    listBox.Height = busListItem[0].Top - 2 - listBox.Top;
                }
            }
            else
            {
                List<Button> busList = new List<Button>() { modeButton, removeButton, cancelButton };
                if (!busList.Contains(null))
                    FormControl.CalcSystemButtons(busList, ClientSize.Width, ClientSize.Height - 2);
                List<Button> busStart = new List<Button>() { okButton };
                if (!busStart.Contains(null))
                {
                    FormControl.CalcSystemButtons(busStart, ClientSize.Width, busList[0].Top - 2);
                    listBox.Height = busStart[0].Top - 2 - listBox.Top;
                }
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Every size change re-stacks the controls for the current mode.
            UpdateControlLayout();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // In search mode the button only returns to the local list. Otherwise it clears
            // selectedApp so that no choice is reported, and closes the form.
            if (searchMode)
            {
                searchMode = false;
                UpdateMode();
            }
            else
            {
                FormStack.Session["selectedApp"] = null;
                this.Close();
            }
        }

        private void serverAddressBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the typed address as a server with an empty friendly name, so no '[..]'
            // row is added and the address becomes currentMSServer. Down moves focus to the list,
            // and Up moves it to the cancel button.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    this.FillBasesForServer(new MSServerInfo() { Url = this.serverAddressBox.Text, ServerFriendlyName = "" });
                    break;
                case Keys.Down:
                    this.listBox.Focus();
                    break;
                case Keys.Up:
                    this.cancelButton.Focus();
                    break;
            }
        }


        private string GetCloudAppInstance(string url, out ManagerService managerService)
        {
            var uri = new Uri(url);
            managerService = ManagerService.CreateManagerService(string.Format("{0}://{1}:{2}", uri.Scheme, uri.Host, uri.Port));
            if(managerService!=null)
                return managerService.GetServerAppInstanceById(uri.LocalPath.TrimStart('/'));
            else
                return string.Empty;
        }


        private void FillBasesForServer(MSServerInfo msServerInfo)
        {
            string urlAdr = msServerInfo.Url.Trim();
            // The list is cleared first, so an empty address or a failed service creation leaves
            // it blank.
            this.listBox.SetItemsCollection(new CompactForms.ListBox.ListItemCollection(this.listBox, ""), -1);
            if (string.IsNullOrEmpty(urlAdr))
                return;
            ManagerService service = ManagerService.CreateManagerService(urlAdr);
            if (service == null)
                return;

            CompactForms.ListBox.ListItemCollection basesList = new CompactForms.ListBox.ListItemCollection(this.listBox, "");
            bool needIndexRestore = false;
            // A server with a friendly name gets a leading '[..]' row, which Select handles by
            // showing the servers list again, and currentMSServer is cleared. needIndexRestore
            // then selects that row (index 0) when no instances follow; otherwise nothing is
            // selected (-1).
            if (!string.IsNullOrEmpty(msServerInfo.ServerFriendlyName))
            {
                this.currentMSServer = null;
                CompactForms.ListItem backItem = new CompactForms.ListItem("[..]");
                basesList.Add(backItem);
                needIndexRestore = true;
            }
            else
                this.currentMSServer = msServerInfo;

            try
            {
                this.ShowWaitMessage(LR.Get("...Please wait..."), Color.DarkGray, this);

                string list = "";

                try
                {
                    // A short link is first resolved to a full URL, and the service is replaced
                    // with one built from that URL's host, which is asked for the single instance
                    // named by the path. Any other address lists all instances of the server.
                    if (urlAdr.Contains("shortlink.example"))
                    {
                        urlAdr = MSConnectionString.GetUrlFromShortUrl(urlAdr);
                        list = GetCloudAppInstance(urlAdr, out service);
                    }
                    else
                    {
                        list = service.GetServerAppInstanceInfos();
                    }
                } 
                catch (WebException)
                {
                    throw;
                }
                // The reply is serialized text. Text containing 'AppInstanceInfoList' is read as a
                // list; anything else is read as one AppInstanceInfo and wrapped in a one-item
                // list.
                AppInstanceInfoList serial = null;
                if (!string.IsNullOrEmpty(list))
                {
                    if (list.Contains("AppInstanceInfoList"))
                        serial = Serializer.Deserialize(list) as AppInstanceInfoList;
                    else
                    {
                        AppInstanceInfoList temp = new AppInstanceInfoList();
                        temp.Add(Serializer.Deserialize(list) as AppInstanceInfo);
                        serial = temp;
                        // In the single-instance case the address is parsed as a connection
                        // string, and a non-empty TempUid is kept in the session under
                        // '__tempuid__'.
                        var connectionString = MSConnectionString.Parse(urlAdr);
                        if (!string.IsNullOrEmpty(connectionString.TempUid))
                            FormStack.Session["__tempuid__"] = connectionString.TempUid;
                    }
                }
                // An empty reply, a failed cast or an empty list all show the 'absent' row.
                if (serial == null || serial.Count == 0)
                {
                    basesList.Add(new CompactForms.ListItem(LR.Get("network databases absent ")));
                    this.listBox.SetItemsCollection(basesList, needIndexRestore ? 0 : -1);
                }
                else
                {
                    foreach (var app in serial)
                    {
                        // Each instance gets the address and port of the service that answered,
                        // which after short-link resolution is the replaced service. The first row
                        // is then selected.
                        app.MSServerAddress = service.AddressPort;
                        CompactForms.ListItem item = new CompactForms.ListItem(searchFormat, app);
                        basesList.Add(item);
                    }
                    this.listBox.SetItemsCollection(basesList, 0);
                    this.listBox.Focus();
                }
            }
            catch(Exception ex)
            {
                // Any failure, including a WebException passed on by the inner catch, is logged
                // with the address. Its message then becomes a row after any '[..]' row, so a
                // return to the servers list is still possible.
                Log.Write(string.Format(LR.Get("Getting databases at '{0}'"), urlAdr), ex);
                HideWaitMessage(this);
                basesList.Add(new CompactForms.ListItem(ex.Message));
                this.listBox.SetItemsCollection(basesList, needIndexRestore ? 0 : -1);
            }
            finally
            {
                // The wait message is hidden on every path.
                this.HideWaitMessage(this);
            }
        }

        /// <summary>
        /// Shows a hint row when there are no instances. Otherwise it binds the instances as one
        /// full-width column formatted with baseFormat and selects the first row. It runs under the
        /// apps lock.
        /// </summary>
        private void FillBasesForLocal(AppInstanceInfoList applications)
        {
            lock (this.apps)
            {
                if (applications.Count == 0)
                {
                    var empList = new CompactForms.ListBox.ListItemCollection(this.listBox, "");
                    empList.Add(new CompactForms.ListItem(LR.Get("<i size=\"-1\">You have not worked with any database on this mobile device yet. Connect over a network or download initial data to your mobile device via direct connection to PC.</i>")));
                    this.listBox.SetItemsCollection(empList, -1);
                }
                else
                {
                    ItemsColumnCollection columns = new ItemsColumnCollection();
                    columns.Add(new ItemsColumn {Format = this.baseFormat, Width = new Length(100, LengthUnits.Percent)});
                    MulticolumnCachedCollection assort = new MulticolumnCachedCollection(this.listBox, ActionSession.ActiveSession, applications, columns);
                    this.listBox.SetItemsCollection(assort, 0);
                }
            }
        }

        private void modeButton_Click(object sender, EventArgs e)
        {
           // Switches to search mode, where the last server search result, if any, is shown again.
           searchMode = true;
           UpdateMode();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            var item = this.listBox.SelectedItem;
            if (item == null)
                return;
            // Only rows tagged with an AppInstanceInfo can be removed, after a Yes/No prompt that
            // defaults to No.
            if (item.Tag is AppInstanceInfo)
            {
                var app = item.Tag as AppInstanceInfo;

                if (CompactForms.MessageBox.Show(string.Format(LR.Get("Remove base '{0} ' from the list?"), app.Name), "", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Remove saves the hidden flag. The entry is then dropped from apps, and the
                    // bound collection is rebound to the changed list before the repaint.
                    Remove(app);

                    lock (this.apps)
                    {
                        this.apps.Remove(app);
                        MulticolumnCachedCollection assort = this.listBox.Items as MulticolumnCachedCollection;
                        if (assort != null)
                            assort.RefreshBinding(ActionSession.ActiveSession, this.apps);
                    }
                    listBox.Invalidate();
                }                
            }
        }

        /// <summary>
        /// Saves the local setting 'WinClient.RemoveFromList' = true on the instance, which
        /// RegisterNewApp checks to let the same instance be added back. Entries without an
        /// AppInstance are left unchanged.
        /// </summary>
        private void Remove(AppInstanceInfo selected)
        {
            AppInstance inst = selected.AppInstance;
            if (inst == null)
                return;
            AppInstanceSettings sett = inst.CacheSettings;
            sett.LocalSetValue("WinClient.RemoveFromList", true);
            inst.SaveSettings(sett);
        }

        private void listBox_ItemClick(object sender, EventArgs e)
        {
            // Handles both item clicks and okButton.
            Select();
        }

        /// <summary>
        /// Acts on the selected row's Tag. An instance is registered in search mode or returned as
        /// the choice in local mode, a server opens its instance list, and the '[..]' row returns
        /// to the servers list. Rows matching none of these do nothing.
        /// </summary>
        private void Select()
        {
            var item = this.listBox.SelectedItem;
            if (item == null)
                return;
            if (item.Tag is AppInstanceInfo)
            {
                var app = item.Tag as AppInstanceInfo;
                if (this.searchMode)
                {
                    RegisterNewApp(app);
                }
                else
                {
                    // A web-mode instance with a loaded AppInstance is handed over as a new info
                    // object created from that instance.
                    if (app.AppInstance != null && app.AppMode == AppInstanceMode.Web)
                        app = app.AppInstance.CreateAppInstanceInfo(true, false);
                    FormStack.Session["selectedApp"] = app;
                    Close();
                }
            }
            else if (item.Tag is MSServerInfo)
            {
                this.FillBasesForServer(item.Tag as MSServerInfo);
            }
            else if (item.Text == "[..]")
            {
                this.FillListForServers();
            }
        }

        /// <summary>
        /// Looks for an existing instance by id, then by connection string with a second argument
        /// of false. A match without the hidden flag is reported as already connected, and false is
        /// returned. With no match, the connection-string lookup runs again with true. The
        /// resulting instance's info is added to apps, and the form returns to local mode.
        /// </summary>
        private bool RegisterNewApp(AppInstanceInfo selected)
        {
            /* ряд проверок */
            AppsManager man = new AppsManager();
            AppInstance inst = null;
            inst = man.FindById(selected.Id);
            if (inst == null)
                inst = man.FindByConnectionString(selected.GetConnectionString(), false);

            if (inst != null)
            { /* дубликат */
                object val = inst.CacheSettings.LocalGetValue("WinClient.RemoveFromList");
                // A missing flag value counts as not removed.
                if (val == null || !Convertion.ToBoolean(val))
                {
                    CompactForms.MessageBox.Show(LR.Get("This database was already connected earlier."), "", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return false;
                }
                else
                { /* Было в списке - теперь снова будут выводиться! */
                    AppInstanceSettings sett = inst.CacheSettings;
                    sett.LocalSetValue("WinClient.RemoveFromList", false);
                    inst.SaveSettings(sett);
                }
            }
            else
                inst = man.FindByConnectionString(selected.GetConnectionString(), true);

            AppInstanceInfo val2 = inst.CreateAppInstanceInfo(false, false);
            lock (this.apps)
            {
                this.apps.Add(val2);
            }
            
            searchMode = false;
            UpdateMode();
            return true;
        }

        private void searchbutton_Click(object sender, EventArgs e)
        {
            // With a blank or whitespace-only address the button runs a server search; otherwise
            // it opens the typed address as Enter does.
            if (string.IsNullOrEmpty(serverAddressBox.Text.Trim()))
            {
                findServerButton_Click(sender, e);
            }
            else
            {
                FillBasesForServer(new MSServerInfo() { Url = serverAddressBox.Text, ServerFriendlyName = "" });
            }
        }

        private void listBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    Select();
                    break;
                case Keys.Up:
                case Keys.Left:
                    // Up or Left at index 0 or below leaves the list for the address box, with its
                    // text selected, or for the cancel button when the box is hidden.
                    if (this.listBox.SelectedIndex <= 0)
                        if (serverAddressBox.Visible)
                        {
                            this.serverAddressBox.SelectAll();
                            this.serverAddressBox.Focus();
                        }
                        else
                            this.cancelButton.Focus();
                    break;
                case Keys.Down:
                case Keys.Right:
                    // Down or Right on the last row or in an empty list moves to findServerButton
                    // when it is visible, else to okButton; for example, with 3 rows this happens
                    // at index 2.
                    if (this.listBox.Items.Count <= 0 || this.listBox.SelectedIndex >= this.listBox.Items.Count - 1)
                        if (findServerButton.Visible)
                            this.findServerButton.Focus();
                        else
                            okButton.Focus();
                    break;
            }
        }

        private void AppSelectionForm_KeyDown(object sender, KeyEventArgs e)
        {
        }


        /// <summary>
        /// Escape, or the configured escape key, acts as the cancel button: in search mode it goes
        /// back to the local list, and otherwise it closes without a choice. Keys already marked
        /// handled are ignored.
        /// </summary>
        public override void Form_KeyDown(KeyEventArgs e)
        {
            if (e.Handled)
                return;
            if (e.KeyCode == Keys.Escape || e.KeyCode == FormOptions.EscapeKey)
            {
                e.Handled = true;
                this.cancelButton_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears currentMSServer, empties the list and stores the search result in servers before
        /// showing it. The wait message is hidden even if the search throws.
        /// </summary>
        private void findServerButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.currentMSServer = null;
                this.listBox.SetItemsCollection(new CompactForms.ListBox.ListItemCollection(this.listBox, ""), -1);
                this.ShowWaitMessage(LR.Get("...Please wait..."), Color.DarkGray, this);

                this.servers = this.SearchRemoteServers();

                this.FillListForServers();
                if (this.servers.Count > 0)
                    this.listBox.Focus();
            }
            finally
            {
                this.HideWaitMessage(this);
            }
        }

        /// <summary>
        /// A null servers list gives an empty list, and an empty one shows a hint to enter an
        /// address. Otherwise the servers are bound with name and URL lines, and the row of
        /// currentMSServer is selected. A row not found (negative index) falls back to 0.
        /// </summary>
        private void FillListForServers()
        {
            if (this.servers == null)
            {
                this.listBox.SetItemsCollection(new CompactForms.ListBox.ListItemCollection(this.listBox, ""), -1);
                return;
            }
            if (this.servers.Count == 0)
            {
                this.listBox.SetItemsCollection(new CompactForms.ListBox.ListItemCollection(this.listBox, ""), -1);
                this.listBox.Items.Add(new CompactForms.ListItem(LR.Get("<i size=\"-1\">Failed to find any server automatically. Specify server address manually.</i>")));
            }
            else
            {
                string format = "<r size=\"-1\">{Item.ServerFriendlyName}\r\n{Item.Url}</r>";
                ItemsColumnCollection columns = new ItemsColumnCollection();
                columns.Add(new ItemsColumn { Format = format, Width = new Length(100, LengthUnits.Percent) });
                MulticolumnCachedCollection assort = new MulticolumnCachedCollection(this.listBox, ActionSession.ActiveSession, this.servers, columns);
                int curIndex = 0;
                if (this.currentMSServer != null)
                    curIndex = assort.IndexOf(this.currentMSServer);
                if (curIndex < 0)
                    curIndex = 0;
                this.listBox.SetItemsCollection(assort, curIndex);
            }
        }

        private List<MSServerInfo> SearchRemoteServers()
        {
            return new List<MSServerInfo>();
        }

        private IContainer components;
        private TextBox serverAddressBox;
        private Label uplabel;
        private Button cancelButton;
        private Button okButton;
        private Button modeButton;
        private ListBox listBox;
        private Button searchbutton;
        private Button removeButton;
        private Button findServerButton;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls of a 240x288 form at 96 DPI, positions them and wires their events.
        /// The constructor and UpdateControlLayout later move the buttons and the list, so these
        /// positions are starting values only.
        /// </summary>
        private void InitializeComponent()
        {
            this.serverAddressBox = new TextBox();
            this.uplabel = new Label();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.listBox = new ListBox();
            this.modeButton = new Button();
            this.searchbutton = new Button();
            this.removeButton = new Button();
            this.findServerButton = new Button();
            this.SuspendLayout();
            // 
            // serverAddressBox
            // 
            this.serverAddressBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.serverAddressBox.Location = new Point(3, 28);
            this.serverAddressBox.Name = "serverAddressBox";
            this.serverAddressBox.Size = new Size(204, 20);
            this.serverAddressBox.TabIndex = 0;
            this.serverAddressBox.KeyDown += new KeyEventHandler(this.serverAddressBox_KeyDown);
            // 
            // uplabel
            // 
            this.uplabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.uplabel.Location = new Point(3, 3);
            this.uplabel.Name = "uplabel";
            this.uplabel.Size = new Size(234, 21);
            this.uplabel.TabIndex = 0;
            this.uplabel.Text = LR.Get("Server address:");
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.AutoSize = false;
            this.cancelButton.Location = new Point(162, 252);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 33);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = LR.Get("Exit");
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.AutoSize = false;
            this.okButton.Location = new Point(135, 216);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(102, 33);
            this.okButton.TabIndex = 4;
            this.okButton.Text = LR.Get("Select");
            this.okButton.Click += new EventHandler(this.listBox_ItemClick);
            // 
            // listBox
            // 
            this.listBox.Location = new Point(3, 59);
            this.listBox.Name = "listBox";
            this.listBox.ProcessNumericArrows = true;
            this.listBox.Size = new Size(234, 154);
            this.listBox.TabIndex = 2;
            this.listBox.Text = "listBox1";
            this.listBox.KeyDown += new KeyEventHandler(this.listBox_KeyDown);
            this.listBox.ItemClick += new EventHandler(this.listBox_ItemClick);
            // 
            // modeButton
            // 
            this.modeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.modeButton.AutoSize = false;
            this.modeButton.Location = new Point(3, 252);
            this.modeButton.Name = "modeButton";
            this.modeButton.Size = new Size(76, 33);
            this.modeButton.TabIndex = 5;
            this.modeButton.Text = LR.Get("Add");
            this.modeButton.Click += new EventHandler(this.modeButton_Click);
            // 
            // searchbutton
            // 
            this.searchbutton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.searchbutton.AutoSize = false;
            this.searchbutton.Location = new Point(213, 26);
            this.searchbutton.Name = "searchbutton";
            this.searchbutton.Size = new Size(24, 24);
            this.searchbutton.TabIndex = 1;
            this.searchbutton.Text = "<img tcolor=\"yes\">CoreResources.search</img>";
            this.searchbutton.Click += new EventHandler(this.searchbutton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.removeButton.AutoSize = false;
            this.removeButton.Location = new Point(80, 252);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new Size(81, 33);
            this.removeButton.TabIndex = 6;
            this.removeButton.Text = LR.Get("Delete");
            this.removeButton.Click += new EventHandler(this.removeButton_Click);
            // 
            // findServerButton
            // 
            this.findServerButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.findServerButton.AutoSize = false;
            this.findServerButton.Location = new Point(3, 216);
            this.findServerButton.Name = "findServerButton";
            this.findServerButton.Size = new Size(131, 33);
            this.findServerButton.TabIndex = 3;
            this.findServerButton.Text = LR.Get("Search for server");
            this.findServerButton.Click += new EventHandler(this.findServerButton_Click);
            // 
            // AppSelectionForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this.serverAddressBox);
            this.Controls.Add(this.searchbutton);
            this.Controls.Add(this.listBox);
            this.Controls.Add(this.findServerButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.modeButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.uplabel);
            this.Name = "AppSelectionForm";
            this.Size = new Size(240, 288);
            this.KeyDown += new KeyEventHandler(this.AppSelectionForm_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
