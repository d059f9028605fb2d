/*
 * Shows a list of entities in a foreground form and lets the user pick one, open nested lists and
 * step back up, and search through a delegate. SelectFromForm builds the form, or reuses the
 * wrapper's form after a back step. It hides the current form and shows this one, and a
 * caller-supplied procedure fills the list through Initialize. Item clicks, a submit or a back key
 * set DialogResult, and on closing OnClosingCallback hides the form and reports either a cancel
 * with the matched key jump or the selected object. Parent lists live on two stacks kept at equal
 * depth, and the list shown before the first search is kept so short or cleared queries can bring
 * it back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Alnotor.CompactForms;
using Alnotor.CompactForms.ActionBar;
using Alnotor.Warehouse;
using static Alnotor.CompactForms.CancelEventArgs;
using static Alnotor.CompactForms.ListBox;
using Action = System.Action;
using Color = Android.Graphics.Color;
using KeyEvent = Android.Views.KeyEvent;
using View = Android.Views.View;

//Choose from a list form

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// TEntity is the type held in a row's Tag; rows whose Tag is of another type are only checked
    /// for the ".." step back.
    /// </summary>
    public class EntitySelectForm<TEntity> : FormControl, ISearchListener
        where TEntity : class
    {
        public const string DEFAULT_LOCATION_LIST_ITEM_FORMAT = "{Item.Name}";

        /// <summary>
        /// Forced to NoSearch when Initialize gets an empty list, which also turns NeedSearch off.
        /// </summary>
        private SearchMode _searchMode;
        private Label _headerLabel;
        private Label _footerLabel;

        private ListBox _listbox;

        /// <summary>
        /// Passed to the search delegate and stored under "fromServer" in the parameters given to
        /// the select delegate; when true the list starts in refreshing state.
        /// </summary>
        private bool _fromServer;
        private TEntity _selectedObject;
        /// <summary>
        /// Set once the list holds only the placeholder row, after which any select cancels the
        /// dialog instead of calling the delegate.
        /// </summary>
        private bool _isEmpty;

        private SelectItemDelegate _onItemSelect;
        private SearchDelegate _searchDelegate;

        /// <summary>
        /// Index of the row last opened; pushed on _upIndexes when drilling down and popped back
        /// when stepping up.
        /// </summary>
        private int _upIndex;
        private string welcomeText = "";

        public override bool NeedScanButton => false;

        public bool IsFromServerList => _fromServer;

        /// <summary>
        /// Replaced by the caller's dictionary when one is given, so the "fromServer" entry written
        /// in Initialize lands in that same dictionary.
        /// </summary>
        private Dictionary<string, object> _additionalParameters = new Dictionary<string, object>();

        /// <summary>
        /// One saved scroll offset, or -1 when none is stored; Select overwrites it on every entity
        /// row, and MoveProductListBoxUp uses it once and resets it.
        /// </summary>
        private int _upListBoxScrollPosition = -1;

        /// <summary>
        /// Captured from the list on the first search and not cleared anywhere here, so every later
        /// empty or short query restores that same collection.
        /// </summary>
        private ListItemCollection _itemsBeforeSearch;

        /// <summary>
        /// Parent lists saved when drilling down. It is a stack, so each step back brings back the
        /// list directly above, together with the row index that opened it.
        /// </summary>
        private Stack<ListItemCollection> _upCollection = new Stack<ListItemCollection>();
        /// <summary>
        /// Moves in step with _upCollection: each drill-down pushes onto both, each step back pops
        /// from both.
        /// </summary>
        private Stack<int> _upIndexes = new Stack<int>();

        public EntitySelectForm(Context context)
            : base(context)
        {
            this.SetBackgroundColor(FormStyle.CurrentStyle.BackColor);
            // Default only; SelectFromForm sets Title, and UpdateOnFirstDraw copies it to the
            // owner form.
            Title = LR.Get("Select a product");
        }

        public string Title { get; set; }

        public string WelcomeText { get => welcomeText; set => welcomeText = value; }

        /// <summary>
        /// Reads and writes go straight to the header label, so they need Initialize() to have
        /// created it and Cleanup not to have nulled it.
        /// </summary>
        public string HeaderText { get => _headerLabel.Text; set => _headerLabel.Text = value; }

        public string FooterText
        {
            get { return _footerLabel.Text; }
            set
            {
                // Layout is redone only on a real change, since the footer's height sets how much
                // room the list, laid out above it, gets.
                if (_footerLabel.Text != value)
                {
                    _footerLabel.Text = value;
                    RequestLayout();
                    Invalidate();
                }
            }
        }

        public TEntity SelectedObject { get { return _selectedObject; } }

        public KeyToActionCollection KeyJumps { get; set; }

        public KeyToAction SelectedKeyToAction { get; set; }

        /// <summary>
        /// Called from OnClosing with the form's DialogResult; SelectFromForm uses it to hide the
        /// form and report to the caller.
        /// </summary>
        public Action<DialogResult> OnClosingCallback { get; set; }

        /// <summary>
        /// Disposes header, footer and list and nulls each, so a second call skips them; after this
        /// HeaderText, FooterText and the list methods no longer have views to work on.
        /// </summary>
        public void Cleanup()
        {
            FormStack.InvokeIfNeeded(() =>
            {
                // Undoes PostSetViewInitialize so the search bar no longer calls into this form.
                FormStack.OwnerForm.ActionBarManager.SetSearchBarCallback(null);
                if (_headerLabel != null)
                {
                    _headerLabel.RemoveAllViews();
                    _headerLabel.Dispose();
                    _headerLabel = null;
                }

                if (_footerLabel != null)
                {
                    _footerLabel.RemoveAllViews();
                    _footerLabel.Dispose();
                    _footerLabel = null;
                }

                if (_listbox != null)
                {
                    _listbox.RemoveAllViews();
                    _listbox.RemoveAllViewsInLayout();
                    _listbox.Dispose();
                    _listbox = null;
                }
            }, false);
        }

        /// <summary>
        /// The base runs first, then the callback gets the DialogResult set by Select,
        /// DispatchKeyEvent or the empty-list path.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            if (OnClosingCallback != null)
            {
                OnClosingCallback(DialogResult);
            }
        }

        /// <summary>
        /// Select checks _isEmpty before looking at any Tag, so tapping this placeholder row
        /// cancels the dialog.
        /// </summary>
        private void InitializeEmpty()
        {
            _listbox.Items.Add(LR.Get("Empty"));
            _isEmpty = true;
        }

        protected override void OnVisibilityChanged(View changedView, [GeneratedEnum] ViewStates visibility)
        {
            base.OnVisibilityChanged(changedView, visibility);

            // InClosing is cleared each time the form becomes visible, as UpdateOnShow,
            // UpdateOnRestore and PostSetViewInitialize also do.
            if (visibility == ViewStates.Visible)
            {
                InClosing = false;
            }
        }

        public ListBox GetListBox()
        {
            return _listbox;
        }

        /// <summary>
        /// Stores the delegates, mode and parameters, then fills the list. A null or empty
        /// collection switches search off and shows the placeholder row. Otherwise the list is made
        /// visible, marked as refreshing for server data, and given the collection starting at
        /// index 0 on a worker task, so the call returns before the items are in place.
        /// </summary>
        public void Initialize(ListItemCollection listItemCollection, SearchMode searchMode, bool intSearchAvailable,
            bool fromServer, SelectItemDelegate onItemSelect, SearchDelegate searchDelegate, Dictionary<string, object> additionalParameters)
        {
            _fromServer = fromServer;
            _searchDelegate = searchDelegate;
            _onItemSelect = onItemSelect;
            _searchMode = searchMode;
            if (additionalParameters != null)
            {
                _additionalParameters = additionalParameters;
            }
            _additionalParameters["fromServer"] = _fromServer;
            // With no rows there is nothing to search, so search is forced off and the method
            // returns before the list is made visible.
            if (listItemCollection == null || listItemCollection.Count == 0)
            {
                _searchMode = SearchMode.NoSearch;
                InitializeEmpty();
                return;
            }

            _listbox.Visible = true;

            if (fromServer)
            {
                _listbox.SetRefrehingState(true);
            }

            Task.Run(() =>
            {
                _listbox.SetItemsCollection(listItemCollection, 0);
            });
        }

        /// <summary>
        /// Called by SelectFromForm once the form is shown; registers it with the search bar so the
        /// ISearchListener methods below can receive its events.
        /// </summary>
        public void PostSetViewInitialize()
        {
            FormStack.OwnerForm.ActionBarManager.SetSearchBarCallback(this);
            InClosing = false;
        }

        /// <summary>
        /// Handles a chosen row. A placeholder list cancels and a row with no Tag is ignored. A
        /// TEntity tag goes to the select delegate, whose result either ends the dialog with OK or
        /// swaps in a nested list, while a result of None leaves the form as it is. Any other tag
        /// whose text is ".." steps back up when a parent list is saved.
        /// </summary>
        private void Select(ListItem listItem)
        {
            SelectDelegateResult selectResult;

            if (_isEmpty)
            {
                _selectedObject = default(TEntity);
                DialogResult = DialogResult.Cancel;
                return;
            }

            if (listItem == null || listItem.Tag == null)
            {
                return;
            }

            if (listItem.Tag is TEntity)
            {
                _selectedObject = listItem.Tag as TEntity;

                // Row index and scroll offset are saved before the delegate runs, so leaving a
                // nested list can return to this row.
                _upIndex = listItem.Index;

                _upListBoxScrollPosition = _listbox.GetVisibleItemScrollOffset(listItem.Index);
                selectResult = _onItemSelect(this, _selectedObject, _additionalParameters);

                switch (selectResult.ResultType)
                {
                    case SelectDelegateResultType.ObjectSelected:
                        DialogResult = DialogResult.OK;
                        break;
                    case SelectDelegateResultType.ShowNestedList:
                        // In search mode, focus is cleared and the keyboard hidden before the list
                        // is replaced.
                        if (FormStack.OwnerForm.ActionBarManager.ActionBarMode == ActionBarMode.Search)
                        {
                            FormStack.OwnerForm.ActionBarManager.ClearSearchFocus();
                            FormStack.OwnerForm.HideSoftInput(HideSoftInputFlags.None);
                        }

                        // Example: drilling from row 5 of list A pushes A and 5; a later step back
                        // pops both and shows A with row 5 as the index.
                        _upCollection.Push(_listbox.Items);
                        _upIndexes.Push(_upIndex);
                        _listbox.SetRefrehingState(true);
                        Task.Run(() =>
                        {
                            // Nested lists are set starting at index 1, where top-level and search
                            // lists use 0.
                            _listbox.SetItemsCollection(selectResult.NestedList, 1);
                        });
                        break;
                }
            }
            else
            {
                // Without a saved parent list the ".." row does nothing.
                if (listItem.Tag.ToString() == ".." && _upCollection.Count != 0)
                {
                    MoveProductListBoxUp();
                }
            }
        }

        /// <summary>
        /// Restores the last pushed parent list and the index of the row that opened it. The stored
        /// scroll offset is passed only when set, then reset to -1. Example: A to B to C saves the
        /// offset of the row in B; stepping back to B uses it, and stepping on to A restores by
        /// index alone.
        /// </summary>
        private void MoveProductListBoxUp()
        {
            // Callers check _upCollection.Count first, and both stacks have equal depth, so this
            // Pop has an entry too.
            _upIndex = _upIndexes.Pop();
            if (_upListBoxScrollPosition != -1)
            {
                _listbox.SetItemsCollection(_upCollection.Pop(), _upIndex, false, _upListBoxScrollPosition);
            }
            else
            {
                _listbox.SetItemsCollection(_upCollection.Pop(), _upIndex);
            }

            _upListBoxScrollPosition = -1;
        }

        /// <summary>
        /// Builds the layout: header pinned to the top, footer to the bottom, and the list filling
        /// the space between through Below and Above rules on their ids.
        /// </summary>
        protected override void Initialize()
        {
            MarginCollpaseEnabled = true;

            var mainMargin = FormStyle.CurrentStyle.MainHorizSpacing;
            var vertOffset = FormStyle.CurrentStyle.MainVerticalSpacing;
            var vertDist = FormStyle.CurrentStyle.ElementsNormalVerticalSpacing;

            var dp4 = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, Resources.DisplayMetrics);
            base.Initialize();

            _headerLabel = new Label(Context);
            _headerLabel.TextAlign = Common.ContentAlignment.TopCenter;
            _headerLabel.Font = FormStyle.CurrentStyle.NormalFont;
            _headerLabel.ForeColor = FormStyle.CurrentStyle.ForeColor;
            // Ids come from Common.GetNextId so the list's Below and Above rules can refer to the
            // labels.
            _headerLabel.Id = Common.GetNextId();

            var headerLayout = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            headerLayout.AddRule(LayoutRules.AlignParentTop);
            FormStyle.CurrentStyle.SetDefaultHeaderOffsets(_headerLabel, headerLayout);
            AddView(_headerLabel, headerLayout);

            _footerLabel = new Label(Context);
            _footerLabel.Font = FormStyle.CurrentStyle.NormalFont;
            _footerLabel.Id = Common.GetNextId();

            var footerLayout = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
            FormStyle.CurrentStyle.SetDefaultFooterOffsets(_footerLabel, footerLayout);
            footerLayout.AddRule(LayoutRules.AlignParentBottom);
            AddView(_footerLabel, footerLayout);

            _listbox = new ListBox(Context);
            _listbox.PrefetchAllowRenderInGUIThread = false;
            _listbox.Id = Common.GetNextId();
            _listbox.GrayscaleEvenItems = false;
            // Row clicks go through Select, the same path PerformSubmit takes.
            _listbox.ItemClick += productListBox_ItemClick;

            var listLayout = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            FormStyle.CurrentStyle.SetDefaultListBoxOffsets(_listbox, listLayout);
            listLayout.AddRule(LayoutRules.Below, _headerLabel.Id);
            listLayout.AddRule(LayoutRules.Above, _footerLabel.Id);

            AddView(_listbox, listLayout);
        }

        protected override bool NeedSearch
        {
            // Off only in NoSearch, which Initialize also sets for an empty list.
            get { return _searchMode != SearchMode.NoSearch; }
        }

        /// <summary>
        /// Works only in SearchImmediately mode: queries shorter than 3 characters restore the list
        /// saved before searching, and longer ones save the current list once and search.
        /// </summary>
        private void _etSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_searchMode != SearchMode.SearchImmediately)
            {
                return;
            }

            // e.Text is a character sequence, copied here into a string.
            string query = new string(e.Text.ToArray());

            if (string.IsNullOrEmpty(query) || query.Length < 3)
            {
                if (_itemsBeforeSearch != null)
                {
                    _listbox.SetItemsCollection(_itemsBeforeSearch);
                }
            }
            else
            {
                if (_itemsBeforeSearch == null)
                {
                    _itemsBeforeSearch = _listbox.Items;
                }

                Search(query);
            }
        }

        /// <summary>
        /// Runs the search delegate on the calling thread between showing and hiding a wait
        /// message, then shows its results. Errors are logged and their message shown, and the wait
        /// message is hidden in every case.
        /// </summary>
        private void Search(string strQuery)
        {
            if (_searchMode == SearchMode.NoSearch)
            {
                return;
            }
            try
            {
                ShowWaitMessage(LR.Get("...searching..."), this);
                ListItemCollection items = _searchDelegate(this, strQuery, _fromServer);
                InitializeForSearchResults(items);
            }
            catch (Exception ex)
            {
                StdProcessException(ex);
            }
            finally
            {
                HideWaitMessage(this);
            }
        }

        public void InitializeForSearchResults(ListItemCollection items)
        {
            // Results replace the list from index 0; the drill-down stacks are left as they are.
            _listbox.SetItemsCollection(items, 0);
        }

        private void productListBox_ItemClick(object sender, ListItem item)
        {
            Select(item);
        }

        protected override void UpdateOnFirstDraw()
        {
            FormStack.OwnerForm.Title = Title;
            FormStack.OwnerForm.SubTitle = "";
            base.UpdateOnFirstDraw();

            _headerLabel.Invalidate();
            _footerLabel.Invalidate();
            _listbox.Invalidate();
        }

        public override void UpdateOnRestore(FormControl childForm)
        {
            base.UpdateOnRestore(childForm);
            InClosing = false;
        }

        public override void UpdateOnShow()
        {
            base.UpdateOnShow();
            InClosing = false;
        }

        /// <summary>
        /// Selects the highlighted row as a click would and does nothing when no row is selected;
        /// the wrapper's ActionExternalSubmit calls it.
        /// </summary>
        public void PerformSubmit()
        {
            if (_listbox.SelectedIndex >= 0 && _listbox.SelectedItem != null)
            {
                FormStack.InvokeIfNeeded(() => { Select(_listbox.SelectedItem); }, false);
            }
        }

        /// <summary>
        /// On key down of Back, Escape or FormOptions.EscapeKey, an active scanner's floating
        /// button takes the key first. Otherwise a ChildPackingsListItemCollection with saved
        /// parents steps back one level, and any other list cancels the dialog and keeps the
        /// matching key jump for the caller. Both cases consume the key; everything else goes to
        /// the base.
        /// </summary>
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            if (e.Action == KeyEventActions.Down)
            {
                if (e.KeyCode == Keycode.Back || e.KeyCode == Keycode.Escape ||
                    e.KeyCode == FormOptions.EscapeKey)
                {
                    bool wasRaised = FormStack.OwnerForm.RaiseFloatingButtonClickIfScannerActive();

                    if (wasRaised)
                    {
                        return true;
                    }

                    // Only this collection type steps back on the back key; in other nested lists
                    // the back key cancels and only the ".." row steps up.
                    if (_listbox.Items is ChildPackingsListItemCollection
                        && _upCollection.Count != 0)
                    {
                        this.MoveProductListBoxUp();
                    }
                    else
                    {
                        // Set before DialogResult so it is in place when the closing callback in
                        // SelectFromForm reads SelectedKeyToAction.
                        this.SelectedKeyToAction = ProcessKeyJumps(e);
                        DialogResult = DialogResult.Cancel;
                    }

                    return true;
                }
            }

            return base.DispatchKeyEvent(e);
        }

        /// <summary>
        /// Returns the first key jump matching the pressed key, where an Escape jump also matches
        /// Back. A match with no action returns null at once. When Enabled is set, the Condition
        /// template value must be the boolean true, otherwise the next entry is tried; an
        /// evaluation error is logged and counts as not true. Example: jumps Escape with a false
        /// condition and Back, with Back pressed, return the Back jump.
        /// </summary>
        private KeyToAction ProcessKeyJumps(KeyEvent e)
        {
            foreach (KeyToAction keyJump in KeyJumps)
            {
                if (keyJump.Key == e.KeyCode || ((keyJump.Key == Keycode.Escape) && (e.KeyCode == Keycode.Back)))
                {
                    if (keyJump.Action == null || keyJump.Action == "")
                    {
                        return null;
                    }

                    if (!string.IsNullOrEmpty(keyJump.Enabled))
                    {
                        object enabled = null;

                        try
                        {
                            enabled = ActionSession.ActiveSession.FindTemplateValue(keyJump.Condition, true);
                        }
                        catch (Exception exc)
                        {
                            Log.Write(LR.Get("Couldn't check the condition for the button") + keyJump.Condition, exc);
                        }

                        if (enabled == null || !(enabled is bool) || !((bool)enabled))
                        {
                            continue;
                        }
                    }

                    return keyJump;
                }
            }

            return null;
        }

        /// <summary>
        /// An empty query restores the pre-search list in any mode and returns false. Otherwise
        /// only SearchImmediately with at least 3 characters searches, after saving the current
        /// list if none is saved yet. Example: "ab" returns false and changes nothing; "abc"
        /// searches and returns true.
        /// </summary>
        public bool OnQueryTextChange(string newText)
        {
            if (String.IsNullOrEmpty(newText))
            {
                if (_itemsBeforeSearch != null)
                {
                    _listbox.SetItemsCollection(_itemsBeforeSearch);
                }

                return false;
            }

            if (_searchMode != SearchMode.SearchImmediately || newText.Length < 3)
            {
                return false;
            }

            if (_itemsBeforeSearch == null)
            {
                _itemsBeforeSearch = _listbox.Items;
            }

            Search(newText);
            return true;
        }

        /// <summary>
        /// Not limited to SearchImmediately, so in SearchByEnter mode a submit is the only listener
        /// path that starts a search; Search itself still returns at once in NoSearch. Queries
        /// under 3 characters restore the saved list.
        /// </summary>
        public bool OnQueryTextSubmit(string query)
        {
            try
            {
                if (string.IsNullOrEmpty(query) || query.Length < 3)
                {
                    if (_itemsBeforeSearch != null)
                    {
                        _listbox.SetItemsCollection(_itemsBeforeSearch);
                    }

                    return false;
                }

                if (_itemsBeforeSearch == null)
                {
                    _itemsBeforeSearch = _listbox.Items;
                }

                Search(query);
                return true;
            }
            catch (Exception exc)
            {
                StdProcessException(exc);
                return false;
            }
        }

        public void OnSearchVisibleChanged(bool visible)
        {
            try
            {
                // Hiding the search bar brings back the list shown before the first search, if one
                // was saved.
                if (!visible)
                {
                    if (_itemsBeforeSearch != null)
                    {
                        _listbox.SetItemsCollection(_itemsBeforeSearch);
                    }
                }
            }
            catch (Exception exc)
            {
                StdProcessException(exc);
            }
        }

        /// <summary>
        /// Logs the exception and shows its message to the user.
        /// </summary>
        private void StdProcessException(Exception exc)
        {
            Log.Write(exc);
            Baloon.ShowErrorAnyway(exc.Message);
        }

        /// <summary>
        /// NoSearch turns search off, SearchImmediately searches while typing from 3 characters,
        /// and SearchByEnter searches only on submit.
        /// </summary>
        public enum SearchMode
        {
            NoSearch,
            SearchImmediately,
            SearchByEnter
        }

        /// <summary>
        /// Returned by the select delegate: ObjectSelected closes with OK, ShowNestedList swaps in
        /// NestedList, and None leaves the form open.
        /// </summary>
        public enum SelectDelegateResultType
        {
            None,
            ObjectSelected,
            ShowNestedList
        }

        public class SelectDelegateResult
        {
            public SelectDelegateResultType ResultType { get; set; }
            public ListItemCollection NestedList { get; set; }

            public SelectDelegateResult()
            {
            }
        }

        /// <summary>
        /// additionalParams includes the "fromServer" entry added in Initialize.
        /// </summary>
        public delegate SelectDelegateResult SelectItemDelegate(EntitySelectForm<TEntity> form, TEntity entity, Dictionary<string, object> additionalParams);

        /// <summary>
        /// Called synchronously from Search, and its result replaces the list.
        /// </summary>
        public delegate ListItemCollection SearchDelegate(EntitySelectForm<TEntity> form, String query, bool fromServer);

        /// <summary>
        /// Runs view cleanup, removes the form from the owner form, disposes it, then clears the
        /// wrapper so a new form can be set.
        /// </summary>
        private static void CleanupEntitySelectForm<T>(EntitySelectFormWrapper<T> formWrapper)
            where T : class
        {
            if (formWrapper.Form != null)
            {
                formWrapper.Form.Cleanup();
                FormStack.OwnerForm?.RemoveView(formWrapper.Form, true);
                formWrapper.Form.Dispose();
                formWrapper.SetForm(null);
            }
        }

        /// <summary>
        /// On cancel with processBackOnDialogCancel, a synthetic Back key-down goes to the parent
        /// action first. If a form is still set, it is hidden, actionToStartState runs on cancel,
        /// and the parent's menu and action bar are rebuilt. afterFormClose runs last, followed by
        /// another footer update.
        /// </summary>
        private static void CloseEntitySelectForm<T>(VisualAction parentAction, EntitySelectFormWrapper<T> formWrapper,
            bool processBackOnDialogCancel, Action actionToStartState, Action afterFormClose)
            where T : class
        {
            if (formWrapper.Form == null)
            {
                return;
            }

            if ((formWrapper.Form.DialogResult == DialogResult.Cancel) && processBackOnDialogCancel)
            {
                var e = new View.KeyEventArgs(false, Keycode.Back,
                    new KeyEvent(KeyEventActions.Down, Keycode.Back));
                parentAction.ProcessKey(e);
            }

            // Checked again after the parent action has handled the Back key.
            if (formWrapper.Form != null)
            {
                FormStack.HideForegroundForm(formWrapper.Form);

                parentAction.UpdateFooter();

                if ((formWrapper.Form.DialogResult == DialogResult.Cancel) && (actionToStartState != null))
                {
                    actionToStartState();
                }

                // The menu is rebuilt from scratch: the parent's items are removed, the owner menu
                // cleared, then the parent's items added again.
                parentAction.DeinitializeMenu();
                FormStack.OwnerForm.MenuItems.Clear();
                parentAction.InitializeMenu();
                parentAction.UpdateActionBar(false);
            }

            if (afterFormClose != null)
            {
                afterFormClose();
            }

            parentAction.UpdateFooter();
        }

        /// <summary>
        /// Builds a new form unless the application just stepped back and the wrapper still holds
        /// one, in which case that form is shown again as it was; a barcode-driven call always
        /// rebuilds. The current form and info footer are hidden and the selection form shown in
        /// front, and for a non-interactive parent the wait dialog is paused until the closing
        /// callback resumes it.
        /// </summary>
        public static void SelectFromForm<T>(VisualAction parentAction,
            EntitySelectFormWrapper<T> formWrapper, bool processBackOnDialogCancel,
            Action actionToStartState, Action afterFormClose,
            ActionSession session,
            IList sourceLines, KeyToActionCollection keyJumps,
            string titleText,
            string headerText, string footerText,
            Action<IList, Dictionary<string, object>> initializeListProcedure,
            Dictionary<string, object> additionalParams,
            Action<bool, bool, KeyToAction, T> callback,
            bool fromProcessBarcode)
            where T : class
        {
            if (!ActionsApplication.Current.WasBackStepped || formWrapper.Form == null || fromProcessBarcode)
            {
                CleanupEntitySelectForm(formWrapper);

                var form = new EntitySelectForm<T>(Common.Context);
                form.KeyJumps = keyJumps;
                form.Title = titleText;
                form.HeaderText = headerText;
                form.FooterText = footerText;
                formWrapper.SetForm(form);

                // The wrapper already holds the new form at this point, so the procedure can reach
                // it there to fill the list.
                initializeListProcedure(sourceLines, additionalParams);

                if (!parentAction.NeedScanner)
                {
                    CommonDevice.Current.TurnOffScanner();
                }

                // Captured before the form's first draw replaces the owner's titles, so a cancel
                // in an interactive action can put them back.
                string oldTitle = FormStack.OwnerForm.Title;
                string oldSubTitle = FormStack.OwnerForm.SubTitle;

                // Runs from OnClosing. On cancel the key jump is read before CloseEntitySelectForm
                // runs, and the caller gets (true, false, keyJump, null). Otherwise the caller
                // gets the selected object, also read before closing, or (false, false, null,
                // null) when the wrapper has no form.
                form.OnClosingCallback = res =>
                {
                    if (!parentAction.Interactive)
                    {
                        ComplexWaitDialog.Resume();
                    }
                    if (res == DialogResult.Cancel)
                    {
                        if (parentAction.Interactive)
                        {
                            FormStack.OwnerForm.Title = oldTitle;
                            FormStack.OwnerForm.SubTitle = oldSubTitle;
                        }

                        KeyToAction keyToAction = null;

                        if (formWrapper.Form != null)
                        {
                            keyToAction = formWrapper.Form.SelectedKeyToAction;
                        }

                        CloseEntitySelectForm(parentAction, formWrapper, processBackOnDialogCancel, actionToStartState, afterFormClose);

                        callback(true, false, keyToAction, null);
                    }
                    else
                    {
                        if (formWrapper.Form == null)
                        {
                            callback(false, false, null, null);
                            return;
                        }

                        var selectedObject = formWrapper.Form.SelectedObject;

                        CloseEntitySelectForm(parentAction, formWrapper, processBackOnDialogCancel, actionToStartState, afterFormClose);

                        callback(false, false, null, selectedObject);
                    }
                };
            }

            parentAction.DeinitializeMenu();

            // The underlying form stays hidden and disabled while the selection form is in front.
            FormStack.Current.Visibility = ViewStates.Gone;
            FormStack.Current.Enabled = false;
            session.WorkspaceForm.InfoFooter.Visibility = ViewStates.Gone;
            // Once shown, the form is enabled, registered with the search bar, and asks for focus
            // 500 ms later; the delayed call allows for the wrapper's form being null by then.
            FormStack.ShowForegroundForm(formWrapper.Form, () =>
            {
                formWrapper.Form.Enabled = true;
                formWrapper.Form.PostSetViewInitialize();

                formWrapper.Form.PostDelayed(() => { formWrapper.Form?.RequestFocusFromTouch(); }, 500);
            });

            if (!parentAction.Interactive)
            {
                // Paired with the Resume call in the closing callback.
                ComplexWaitDialog.Pause();
            }
        }
    }
}
