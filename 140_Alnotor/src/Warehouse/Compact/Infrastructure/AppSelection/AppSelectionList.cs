/*
 * Shows the databases known on this device as a checkable list, where tapping an item opens that
 * database and checking items deletes them. OnStart subscribes to the apps manager's update event,
 * sets up the menu and fills the list, and OnStop undoes the subscription and the menu. Checking
 * any database item turns on delete mode. In that mode the action bar shows the checked count, the
 * delete menu item appears and the floating button turns red, while back or a declined
 * confirmation clears every check. A confirmed delete removes folders and manager entries on a new
 * thread, then rescans and rebinds the list through FormStack.InvokeIfNeeded.
 */
using Alnotor.CompactForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Views;
using Alnotor.Warehouse.Compact.Config;
using Alnotor.Warehouse.Compact.Forms;
using Alnotor.Warehouse.Compact.Forms.SpecializedListboxCollections;
using Alnotor.Infrastructure;
using Android.OS;

namespace Alnotor.Warehouse.Compact.Infrastructure.AppSelection
{
    /// <summary>
    /// Fragment with a list bases
    /// </summary>
    public class AppSelectionList : BaseWizardFragment
    {
        /// <summary>
        /// The group id lets RemoveMenuItems drop everything this fragment added with one
        /// RemoveGroup call, and the item id lets AddMenuItems see whether the delete item already
        /// exists.
        /// </summary>
        private const int MenuGroup = 11;
        private const int MenuIdDelete = 21;

        private AppSelectionForm _main;
        private AppsManager _appManager;
        private ListBox _listBox;
        private IMenuItem _miDelete;

        /// <summary>
        /// Set when the demo prompt is first shown, so CheckDemoConfig asks at most once per
        /// fragment instance.
        /// </summary>
        private bool _askedNewDemoBase;
        /// <summary>
        /// True while at least one database item is checked; it is recomputed on every check change
        /// and cleared by CancelSelection. It blocks item clicks and list refills from manager
        /// updates.
        /// </summary>
        private bool _deleteMode;

        /// <summary>
        /// Templates handed to ProcessAppList; the disabled variant also draws the name in the gray
        /// used for the details lines.
        /// </summary>
        const string BaseFormat = "<r>{Item.Name}</r>\r\n<r size=\"-2\" color=\"#6E6E6E\">{Item.GetConnectionString()}\r\n{Item.Comment:E80}</r>";
        const string BaseFormatDisabled = "<r color=\"#6E6E6E\">{Item.Name}</r>\r\n<r size=\"-2\" color=\"#6E6E6E\">{Item.GetConnectionString()}\r\n{Item.Comment:E80}</r>";

        /// <summary>
        /// Items carrying this tag are unchecked again as soon as their check changes.
        /// </summary>
        private readonly object _objNonCheckableTag = new object();

        public AppSelectionList(AppSelectionForm main, AppsManager manager)
        {
            _main = main;
            _appManager = manager;
        }

        public bool DeleteMode => _deleteMode;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.appselection_list, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _listBox = view.FindViewById<ListBox>(Resource.Id.selection_list);
            _listBox.ItemClick += listBox_ItemClick;
            _listBox.ItemCheckChanged += listBox_ItemCheckChanged;
            _listBox.ForeColor = FormStyle.CurrentStyle.ForeColor;
            // Checkboxes with multi-selection let several databases be marked for one delete.
            _listBox.Checkable = true;
            _listBox.ItemSelectionMode = ListBox.SelectionMode.Multi;
        }

        public override void OnStart()
        {
            base.OnStart();

            _appManager.OnUpdateAppList += AppManager_OnUpdateAppList;
            // With no apps the delete item is not created; the call then only sets the visibility
            // of an item created earlier.
            AddMenuItems(_appManager.AppsCount == 0);
            FillBasesForLocal();
            // With no apps the list holds only the placeholder message, so focus is not requested.
            if (_appManager.AppsCount > 0)
            {
                _listBox.RequestFocus();
            }
        }

        public override void OnStop()
        {
            base.OnStop();

            // Matches the subscription in OnStart, so repeated start and stop cycles do not stack
            // handlers.
            _appManager.OnUpdateAppList -= AppManager_OnUpdateAppList;
            RemoveMenuItems();
        }

        internal override bool OnCancel()
        {
            // In delete mode, back clears the checks and reports the cancel as handled instead of
            // leaving the fragment.
            if (_deleteMode)
            {
                CancelSelection();
                return true;
            }
            return base.OnCancel();
        }

        internal override void OwnerForm_OnIMenuItemSelectedEvent(object sender, EventArgs e)
        {
            var menuItem = (IMenuItem)sender;
            if (menuItem == _miDelete)
            {
                DeleteSelected();
            }
        }

        private void RemoveMenuItems()
        {
            var form = FormStack.OwnerForm;
            if (form != null)
            {
                form.Menu?.RemoveGroup(MenuGroup);
            }
        }

        private void AddMenuItems(bool fAddOnly)
        {
            // FindItem prevents a second delete item when OnStart runs again. Visibility then
            // follows _deleteMode, so the item shows only while something is checked.
            if (!fAddOnly && FormStack.OwnerForm.Menu.FindItem(MenuIdDelete) == null)
            {
                _miDelete = FormStack.OwnerForm.Menu.Add(MenuGroup, MenuIdDelete, 2, LR.Get("Delete"));
                _miDelete.SetShowAsAction(ShowAsAction.Always);
                _miDelete.SetIcon(Android.Resource.Drawable.IcMenuDelete);
            }

            if (_miDelete != null)
            {
                _miDelete.SetVisible(_deleteMode);
            }
        }

        private void AppManager_OnUpdateAppList(bool needUpdate)
        {
            // Updates are ignored in delete mode, so the checked items are not replaced
            // mid-selection. The demo check runs even when no refill is needed.
            if (!_deleteMode)
            {
                if (needUpdate)
                    FormStack.Invoke(() => FillBasesForLocal(), false);
                CheckDemoConfig();
            }
        }

        private void listBox_ItemCheckChanged(object sender, ListItem item)
        {
            if (item.Tag == _objNonCheckableTag)
            {
                item.Checked = false;
            }

            // Example: checking two database items gives count 2, so the title becomes "2", the
            // delete item shows and the button turns red. Unchecking the last one clears delete
            // mode and restores the normal look.
            var checkedItems = GetCheckedItems();
            _deleteMode = checkedItems.Any();
            UpdateThemedActionBar(checkedItems.Count);
            AddMenuItems(_appManager.AppsCount == 0);
            _listBox.InvalidateViews();

            UpdateDeleteMode();
        }

        internal void DeleteSelected()
        {
            // The checked items are captured before the dialog and handed to the worker thread.
            // Choosing No clears every check.
            var listChecked = GetCheckedItems();
            if (listChecked.Count == 0)
                return;

            MessageBox.Show(Context, LR.Get("Delete selected databases and all their data?"),
                            "", MessageBoxButtons.YesNo,
                            (fResult) =>
                            {
                                if (fResult)
                                {
                                    var thread = new Thread(DeleteAction);
                                    thread.Start(listChecked);
                                }
                                else
                                {
                                    CancelSelection();
                                }
                            });
        }

        /// <summary>
        /// For each item, the files are removed before the manager entry. Nulling the tag stops the
        /// item from counting as a database in GetCheckedItems.
        /// </summary>
        private void DeleteAction(object list)
        {
            if (list is List<ListItem> listChecked)
            {
                foreach (var item in listChecked)
                {
                    var info = item.Tag as AppInstanceInfo;
                    Remove(info);
                    _appManager.Remove(info);
                    item.Tag = null;
                }
            }
            // After removal the manager rescans, then the list is refilled and the selection
            // cleared through FormStack.InvokeIfNeeded.
            _appManager.SearchNewApps(null, true);
            FormStack.InvokeIfNeeded(RefreshListBoxBinding, false);
            FormStack.InvokeIfNeeded(CancelSelection, false);
        }

        private void RefreshListBoxBinding()
        {
            FillBasesForLocal();
            _listBox.NotifyDataChanged();
        }

        /// <summary>
        /// A null info, from an item whose tag was not an AppInstanceInfo, is skipped. Each folder
        /// has its own try, so a failure on the database folder still lets the data folder be
        /// removed. Failures are logged, not thrown.
        /// </summary>
        private void Remove(AppInstanceInfo selected)
        {
            if (selected == null)
            {
                return;
            }

            try
            {
                string path = selected.GetDatabasePath();
                string dataPath = selected.GetDatabaseDataPath();

                if (!string.IsNullOrEmpty(path) && System.IO.Directory.Exists(path))
                {
                    try
                    {
                        Common.RemoveDirectory(path);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(string.Format(LR.Get("Deleting the '{0}' folder"), path), ex);
                    }
                }

                if (!string.IsNullOrEmpty(dataPath) && System.IO.Directory.Exists(dataPath))
                {
                    try
                    {
                        Common.RemoveDirectory(dataPath);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(string.Format(LR.Get("Deleting the '{0}' folder"), dataPath), ex);
                    }
                }

            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        private List<ListItem> GetCheckedItems()
        {
            var list = new List<ListItem>();

            // Only items tagged with AppInstanceInfo count, so the placeholder message is never
            // returned.
            if (!_listBox.Checkable)
                return list;

            for (var i = 0; i < _listBox.Items.Count; i++)
            {
                var item = _listBox.Items[i];
                if (item.Tag is AppInstanceInfo && item.Checked)
                    list.Add(item);
            }

            return list;
        }

        private void CancelSelection()
        {
            // The flag is cleared first, so UpdateThemedActionBar takes the normal branch and
            // AddMenuItems hides the delete item.
            _deleteMode = false;
            FormStack.InvokeIfNeeded(() =>
            {
                UpdateThemedActionBar();
                AddMenuItems(_appManager.AppsCount == 0);
            }, false);

            for (var i = 0; i < _listBox.Items.Count; i++)
            {
                _listBox.Items[i].Checked = false;
            }

            FormStack.InvokeIfNeeded(() =>
            {
                _listBox.InvalidateViews();
            }, false);

            UpdateDeleteMode();
        }

        private void UpdateDeleteMode()
        {
            // Delete mode shows a red button with a delete icon; otherwise it is orange (255, 127,
            // 35) with an add icon. FloatButtons on the main form is then called.
            if (_deleteMode)
            {
                FloatingActionButton.NewOp.CustomBackgroundColor = Android.Graphics.Color.Red;
                FloatingActionButton.NewOp.SetFloatingButtonResorceImage(Resource.Drawable.ic_delete_white_36dp);
            }
            else
            {
                FloatingActionButton.NewOp.CustomBackgroundColor = new Android.Graphics.Color(255, 127, 35);
                FloatingActionButton.NewOp.SetFloatingButtonResorceImage(Alnotor.CompactForms.Resource.Drawable.ic_add_white_36dp);
            }
            _main.FloatButtons();
        }

        private void UpdateThemedActionBar(int count = 0)
        {
            if (_deleteMode)
            {
                FormStack.OwnerForm.ActionBarManager.ProcessBack();
                FormStack.OwnerForm.ActionBarManager.UpdateDarkTheme();
                // count defaults to 0 and becomes the title, showing how many databases are
                // checked.
                FormStack.OwnerForm.Title = count.ToString() ?? "";
                FormStack.OwnerForm.ActionBarManager.Apply();
            }
            else
            {
                FormStack.OwnerForm.ActionBarManager.UpdateTheme(ActionBar.ActionBarTheme.Dark);
                _main.UpdateTitle();
                FormStack.OwnerForm.ActionBarManager.Apply();
            }
        }

        private void listBox_ItemClick(object sender, ListItem item)
        {
            // Clicks do nothing in delete mode, and items without database info, such as the
            // placeholder, are ignored.
            if (_deleteMode)
                return;

            if (item == null)
                return;

            var itInfo = item.Tag;

            if (itInfo is AppInstanceInfo)
            {
                var info = itInfo as AppInstanceInfo;
                // A filtered database sets an error text, clears the session selection and leaves
                // the form open. Otherwise the info is stored under "selectedApp" and the main
                // form closes.
                if (Config.Config.Instance.IsAppFiltered(info))
                {
                    AppsOps.GetAppOps().ErrorText = LR.Get("Selected database relates to another Alnotor Platform product! ");
                    FormStack.Session["selectedApp"] = null;
                    return;
                }
                FormStack.Session["selectedApp"] = info;
                _main.Close();
            }
        }

        private void FillBasesForLocal()
        {
            ListBox.ListItemCollection list;
            // An empty manager yields a single placeholder item with no selection (-1). Otherwise
            // the first entry is selected (index 0).
            if (_appManager.AppsCount == 0)
            {
                list = new ListBox.ListItemCollection(_listBox, "");
                list.Add(new MultiLineListItem(LR.Get("<i size=\"- 1\">You haven't worked with any databases on this mobile device yet. Use a network connection or upload data to your mobile device for the first time using a direct PC connection.</i>")));
                _listBox.SetItemsCollection(list, -1);
            }
            else
            {
                var items = _appManager.ProcessAppList(_listBox, BaseFormat, BaseFormatDisabled);
                _listBox.SetItemsCollection(items, 0);
            }
        }

        private void CheckDemoConfig()
        {
            // The prompt needs an app type id, no filtered apps, a pending demo extraction and no
            // earlier prompt. Accepting extracts the demo config and rescans, which can raise
            // OnUpdateAppList again.
            if (string.IsNullOrEmpty(Config.Config.Instance.AppTypeId))
                return;
            if (_appManager.AppsFilteredCount != 0)
                return;

            if ((!_askedNewDemoBase) && Config.Config.Instance.NeedExtractDemo)
            {
                _askedNewDemoBase = true;
                MessageBox.Show(Context, LR.Get("List is empty. Create a DEMO database?"), "", MessageBoxButtons.YesNo,
                                fResult =>
                                {
                                    if (!fResult)
                                        return;

                                    Config.Config.ExtractDemoConfig();
                                    _appManager.SearchNewApps(null);
                                });
            }
        }
    }
}
