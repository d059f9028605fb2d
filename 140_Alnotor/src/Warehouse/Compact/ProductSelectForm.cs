/*
 * Shows a full-screen product picker and returns the user's choice through a polling loop instead
 * of a modal call. ShowAsDialog shows the form and pumps messages until closeEvent is set.
 * OnClosing cancels the real close, hides the form and records RealResult, so one instance can be
 * shown again. Enter or an item click runs Select, which either ends with OK and a SelectedProduct
 * or drills into packings through _stackUpLevels. Typed characters go into searchBox, and after a
 * 350 ms pause OnSearchQueryChanged filters the list. A scan or a pasted string ends the dialog
 * with Cancel and fills ScannedBarcode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.Barcoding;


namespace Alnotor.Warehouse.Compact
{
    public partial class ProductSelectForm : Alnotor.CompactForms.Form
    {
        /// <summary>
        /// Style colours and fonts are applied after InitializeComponent so they replace the fixed
        /// Tahoma fonts and colours set there.
        /// </summary>
        public ProductSelectForm()
        {
            InitializeComponent();
            BackColor = FormStyle.CurrentStyle.MainBackColor;
            ForeColor = FormStyle.CurrentStyle.MainForeColor;

            // Lets the form's key handlers see keys aimed at child controls. InitializeComponent
            // wires the form's KeyDown to productListBox_KeyDown, so list navigation keys work
            // even while the search box has focus.
            KeyPreview = true;

            if (headerLabel != null)
            {
                headerLabel.Font = FormStyle.CurrentStyle.NormalFont;
            }

            if (infoLabel != null)
            {
                infoLabel.Font = FormStyle.CurrentStyle.BiggerFont;
            }

            if (FormStack.OwnerForm != null)
            {
                Icon = FormStack.OwnerForm.Icon;
            }

            ShowInTaskbar = true;
            productListBox.Focus();
        }

        /// <summary>
        /// Setting this property also closes the form, so every assignment to DialogResult in this
        /// class ends the current ShowAsDialog run through OnClosing. Code that must clear the
        /// value without closing writes base.DialogResult instead.
        /// </summary>
        public new DialogResult DialogResult { get { return base.DialogResult; } set { base.DialogResult = value; Close(); } }
        /// <summary>
        /// Stays empty unless the run ended with a scan or a Ctrl+V paste. That is how a caller
        /// tells a Cancel caused by a barcode from a real cancel.
        /// </summary>
        public string ScannedBarcode { get; protected set; }

        /// <summary>
        /// Resets the per-run state, attaches the scanner, shows the form without blocking, and
        /// then waits in 50 ms steps while calling Application.DoEvents so the form keeps working.
        /// The result comes from RealResult, which OnClosing sets. A form that is being disposed
        /// returns Cancel before the scanner is attached, so no handler is left behind on that
        /// path.
        /// </summary>
        public DialogResult ShowAsDialog()
        {
            EnvironmentTest.EnvironmentTest.Instance.RegisterLastProductSelectForm(this);
            // closeEvent is a manual-reset event that the previous OnClosing left set. Without
            // this reset, the wait loop below would exit at once on every later showing.
            closeEvent.Reset();
            ScannedBarcode = "";
            // Writes the base property directly, because the new DialogResult setter would call
            // Close.
            base.DialogResult = DialogResult.None;
            selectedProduct = null;

            if (isDisposing)
            {
                return DialogResult.Cancel;
            }

            CommonDevice.Current.Scan += Current_Scan;
            
            // Matches the owner's size before Show so that the first layout already uses the final
            // client area.
            if (FormStack.OwnerForm != null) ResizeForm(FormStack.OwnerForm.Width, FormStack.OwnerForm.Height);
            
            Show();
            BringToFront();

            // WaitOne returns true once OnClosing sets the event. The isDisposing check stops the
            // loop if the form is disposed while it is shown.
            while (!closeEvent.WaitOne(50, false))
            {
                if (isDisposing)
                {
                    break;
                }

                Application.DoEvents();
            }
            
            return RealResult;
        }

        /// <summary>
        /// Does nothing when the size already matches. Otherwise the three property changes below
        /// would each raise OnResize and lay out the controls again. _lockResizeUpdates suppresses
        /// those layouts, and one LocateControls call runs at the end. WindowState goes to Normal
        /// first because InitializeComponent leaves the form Maximized.
        /// </summary>
        private void ResizeForm(int width, int height)
        {
            if (Width != width || Height != height)
            {
                _lockResizeUpdates = true;
                try
                {
                    WindowState = FormWindowState.Normal;
                    Width = width;
                    Height = height;
                }
                finally 
                {
                    // Cleared in finally so that an exception while resizing cannot leave OnResize
                    // layouts switched off for good.
                    _lockResizeUpdates = false;
                }
                LocateControls();
            }
        }

        /// <summary>
        /// A copy of DialogResult taken when the form is closed, which ShowAsDialog returns after
        /// its wait loop ends.
        /// </summary>
        public DialogResult RealResult { get; private set; }

        /// <summary>
        /// The close is always cancelled and the form is only hidden, so the same instance serves
        /// the next ShowAsDialog call. The scanner is detached here so scans between showings do
        /// not reach a hidden form. Setting the event last releases the wait loop after RealResult
        /// is already stored.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            CommonDevice.Current.Scan -= Current_Scan;
            Hide();
            RealResult = DialogResult;
            closeEvent.Set();
            e.Cancel = true;
        }

        /// <summary>
        /// A scan always ends the dialog with Cancel. The barcode text is kept in ScannedBarcode,
        /// and the event is marked handled.
        /// </summary>
        void Current_Scan(object sender, ScanEventArgs e)
        {
            ScannedBarcode = e.BarcodeString;
            e.Handled = true;
            DialogResult = DialogResult.Cancel;
        }
        
        /// <summary>
        /// Passes focus straight on to the list so that arrow keys and Enter act on it. Any
        /// exception thrown by Focus is ignored.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            try
            {
                productListBox.Focus();
            }
            catch (Exception){}
        }

        /// <summary>
        /// Replaces the borderless, maximized setup from InitializeComponent: the form takes the
        /// owner's size and position and stays above other windows.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            WindowState = FormWindowState.Normal;
            Size = FormStack.OwnerForm.Size;
            Location = FormStack.OwnerForm.Location;
            TopMost = true;
            base.OnLoad(e);
        }

        /// <summary>
        /// serverList is true only after InitializeForServer. It makes search wait for Enter and
        /// send queries to the data storage service. isEmpty marks the single "empty" placeholder
        /// row.
        /// </summary>
        private bool serverList, isEmpty;
        private CompactForms.Label waitLabel;
        private System.Windows.Forms.Timer searchTimer;
        private SearchMode searchMode;
        /// <summary>
        /// The collection that was shown before the first search query, with its selection index.
        /// OnSearchQueryChanged restores it when the query gets too short. Search takes the item
        /// format for result rows from it.
        /// </summary>
        private CompactForms.ListBox.ListItemCollection productListBox_ItemsBeforeSearch;
        private int productListBox_IndexBeforeSearch;

        /// <summary>
        /// Chosen in LocateControls. NoSearch hides the search row. SearchImmediately searches once
        /// typing pauses. SearchByEnter clears the list and waits for Enter.
        /// </summary>
        enum SearchMode
        {
            NoSearch, SearchImmediately, SearchByEnter
        };

        public string WelcomeText
        {
            get { return infoLabel.TextTemplate; }
            set { infoLabel.SetOrUpdateTemplatedText(value); }
        }

        public string HeaderText
        {
            get { return headerLabel.TextTemplate; }
            set { headerLabel.SetOrUpdateTemplatedText(value); }
        }
        
        /// <summary>
        /// Footer text changes the footer height and so the space left for the list, which is why
        /// the controls are laid out again.
        /// </summary>
        public string FooterText
        {
            get { return footerTextLabel.TextTemplate; }
            set { footerTextLabel.SetOrUpdateTemplatedText(value); LocateControls(); }
        }

        private PackedProduct selectedProduct;

        public PackedProduct SelectedProduct
        {
            get { return selectedProduct; }
        }

        /// <summary>
        /// Acts on the current selection exactly as pressing Enter in the list does.
        /// </summary>
        public void PerformSubmit()
        {
            Select();
        }

        /// <summary>
        /// Key bindings that end the dialog with Cancel. The binding that matched is left in
        /// SelectedKeyToAction for the caller.
        /// </summary>
        public KeyToActionCollection KeyJumps { get; set; }

        public KeyToAction SelectedKeyToAction { get; set; }

        /// <summary>
        /// Checks the bindings in order, and the first match wins. A binding matches on its key
        /// code, or it is an Escape binding and the device's escape key was pressed; its modifiers
        /// must also be equal. A match with an empty Action returns null at once, so no later
        /// binding is tried and Common_KeyDown treats the key as unbound. A Condition must evaluate
        /// to the boolean true. A string "true", null or a failed lookup skips the binding and the
        /// loop goes on with the next one.
        /// </summary>
        private KeyToAction ProcessKey(KeyEventArgs e)
        {
            foreach (KeyToAction k in KeyJumps)
            {
                if (k.Key == Keys.None)
                {
                    continue;
                }

                if (k.Key == e.KeyCode || (k.Key == Keys.Escape && e.KeyData == FormOptions.EscapeKey))
                    if (k.Modifiers == e.Modifiers)
                    {
                        if (k.Action == null || k.Action == "") { return null; }
                        if (!String.IsNullOrEmpty(k.Condition))
                        {
                            object conditionResult = null;
                            try
                            {
                                conditionResult = ActionSession.ActiveSession.FindTemplateValue(k.Condition, true);
                            }
                            catch (Exception ex)
                            {
                                // The failure is only logged, and the null result then makes the
                                // binding count as not matched.
                                Alnotor.Log.Write(string.Format(LR.Get("Failed to check condition for the '{0}' button"), k.Condition), ex);
                            }

                            if (conditionResult == null || !(conditionResult is bool) || ((bool)conditionResult) == false)
                            {
                                continue;
                            }
                        }
                        e.Handled = true;
                        SelectedKeyToAction = k;
                        return k;
                    }
            }
            return null;
        }

        /// <summary>
        /// Adds one placeholder row. Because isEmpty is set, Select cancels instead of returning
        /// that row.
        /// </summary>
        private void InitializeEmpty()
        {
            productListBox.Items.Add(Alnotor.LR.Get("empty"));
            isEmpty = true;
        }

        private bool intSearchAvaible = true;
        private string itemFormat = "";

        /// <summary>
        /// A null or empty source only gets the placeholder row, and itemFormat stays as it was.
        /// For a given list, search inside the form is turned off, so LocateControls hides the
        /// search row. Document items use their own adapter. Any other list is wrapped with a flag
        /// that is the inverse of showWithAllPackings.
        /// </summary>
        public void Initialize(IList source, string itemFormat, bool showWithAllPackings)
        {
            if (source == null || source.Count == 0)
            {
                InitializeEmpty();
                return;
            }

            this.itemFormat = itemFormat;

            intSearchAvaible = false;
            showAllPackings = showWithAllPackings;
            productListBox.Visible = true;
            if (source is DocumentItemCollection)
            {
                productListBox.SetItemsCollection(new DocumentItemsToProductsListItemCollection(source as DocumentItemCollection, productListBox, this.itemFormat), 0);
            } else productListBox.SetItemsCollection(new ListToProductsListItemCollection(source, productListBox, this.itemFormat, !showWithAllPackings), 0);
        }

        /// <summary>
        /// Lists the packings of one product, with search off. showAllPackings is set so that
        /// Select does not replace a chosen row with the base packing.
        /// </summary>
        public void InitializeForProduct(Product product, string itemFormat)
        {
            this.itemFormat = itemFormat;

            intSearchAvaible = false;
            showAllPackings = true;
            productListBox.Visible = true;
            productListBox.SetItemsCollection(new ChildPackingsListItemCollection(productListBox, this.itemFormat, product, false, serverList), 0);
        }

        /// <summary>
        /// Search stays available here. Because serverList is set, LocateControls picks
        /// SearchByEnter and Search queries the server.
        /// </summary>
        public void InitializeForServer(string itemFormat, bool showWithAllPackings)
        {
            serverList = true;
            this.itemFormat = itemFormat;

            showAllPackings = showWithAllPackings;
            productListBox.SetItemsCollection(new FullProductsListItemCollection(productListBox, itemFormat, !showWithAllPackings, true), 0);
        }

        /// <summary>
        /// Uses the locally loaded products and falls back to the placeholder row when none are
        /// loaded.
        /// </summary>
        public void InitializeForTrie(string itemFormat, bool showWithAllPackings)
        {
            serverList = false;
            if (ProductsManager.Count == 0)
            {
                InitializeEmpty();
                return;
            }

            this.itemFormat = itemFormat;

            showAllPackings = showWithAllPackings;
            productListBox.SetItemsCollection(new FullProductsListItemCollection(productListBox, itemFormat, !showWithAllPackings, false), 0);
        }

        /// <summary>
        /// Replaces the shown items but does not push onto _stackUpLevels. Returning to the full
        /// list therefore goes through OnSearchQueryChanged, not through Escape.
        /// </summary>
        public void InitializeForSearchResults(IList items, string itemFormat)
        {
            productListBox.SetItemsCollection(new ListToProductsListItemCollection(items, productListBox, itemFormat, false), 0);
        }

        bool showAllPackings = true;
        private readonly ManualResetEvent closeEvent = new ManualResetEvent(false);

        /// <summary>
        /// With nothing selected it does nothing. The placeholder row cancels. A row that already
        /// has a packing is stored in the session and ends with OK. A row without a packing first
        /// tries the base packing when not all packings are shown. If it still has no packing, the
        /// current list and index are pushed and its child packings are shown. The wait cursor is
        /// reset in finally, whichever way the method returns.
        /// </summary>
        private void Select()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (productListBox.SelectedItem == null) return;

                if (isEmpty)
                {
                    selectedProduct = null;
                    DialogResult = DialogResult.Cancel;
                    return;
                }

                if (productListBox.SelectedItem.Tag is PackedProduct)
                {
                    selectedProduct = (PackedProduct)productListBox.SelectedItem.Tag;
                    
                    if (selectedProduct.Packing != null)
                    {
                        FormStack.Session["selectedProduct"] = selectedProduct;
                        DialogResult = DialogResult.OK;
                        return;
                    } 
                    
                    if (!showAllPackings)
                    {
                        var defaultProduct = ProductsManager.FindByIds(selectedProduct.ProductId, selectedProduct.Product.BasePackingId);
                        
                        if (defaultProduct != null)
                        {
                            selectedProduct = defaultProduct.PackDefault();
                            FormStack.Session["selectedProduct"] = selectedProduct;
                            DialogResult = DialogResult.OK;
                        }
                    }

                    if (selectedProduct.Packing == null)
                    {
                        BlockSearching();
                        // The pushed index and collection let the ".." row or Escape bring back
                        // the same list with the same row selected.
                        _stackUpLevels.Push(new KeyValuePair<int, CompactForms.ListBox.ListItemCollection>(productListBox.SelectedIndex, productListBox.Items));
                        productListBox.SetItemsCollection(new ChildPackingsListItemCollection(productListBox, itemFormat, selectedProduct.Product, true, serverList), 1);
                        return;
                    }
                }
                else if (productListBox.SelectedItem.Tag != null && 
                    productListBox.SelectedItem.Tag.ToString() == "..")
                {
                    // Undoes the latest drill-down: it restores the parent collection with its
                    // former selection and turns the search box back on.
                    KeyValuePair<int, CompactForms.ListBox.ListItemCollection> top = _stackUpLevels.Pop();
                    productListBox.SetItemsCollection(top.Value, top.Key);
                    UnblockSearching();
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Skipped while ResizeForm is changing the size, because ResizeForm runs one layout itself
        /// when it is done.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (!_lockResizeUpdates)
            {
                LocateControls();
            }
        }
        
        /// <summary>
        /// Stacks the controls from the top down, with the footer fixed at the bottom and the list
        /// filling the gap. This method also sets searchMode, so search is only active after the
        /// first layout. For example, with a 240x320 client area, no header, an info label ending
        /// at 20 and a footer 15 high: search row at 22, list at 48, footer at 304, list height
        /// 304-48-2 = 254.
        /// </summary>
        protected void LocateControls()
        {
            var width = ClientSize.Width;
            var height = ClientSize.Height;

			if (headerLabel == null) return;
			int top = 0;

            if (FormOptions.Kiosk)
            {
                top = 1;
            }

			if (headerLabel.Text == "" || headerLabel.Text == null)
			{
				headerLabel.Visible = false;
			}
			else
			{
				headerLabel.Visible = true;
				headerLabel.Location = new Point(2, top);
				headerLabel.Width = width - 4;
				top = headerLabel.RealBottom + 2;
			}

            infoLabel.Visible = true;
            infoLabel.Location = new Point(2, top);
            infoLabel.Width = width - 4;
            top = infoLabel.RealBottom + 2;

			// A server list always searches on Enter. A local catalogue searches as the user types
			// only below 40000 products: 39999 products search immediately, 40000 wait for Enter.
			if (ProductsManager.IsSearchAvailable(serverList, false) && intSearchAvaible)
			{
				if (serverList)
				{
					searchMode = SearchMode.SearchByEnter;
				}
				else if (ProductsManager.Count < 40000)
				{
					searchMode = SearchMode.SearchImmediately;
				}
				else
				{
					searchMode = SearchMode.SearchByEnter;
				}

				// The label is as wide as its measured text plus 5 pixels and sits 4 pixels lower
				// to line up with the box. The box takes the rest of the width.
				SizeF formsSize = TextMarkup.MeasureText(searchLabel.Text, searchLabel.Font, searchLabel, width);
				int labelWidth = (int)formsSize.Width + 5;
				searchLabel.Location = new Point(2, top + 4);
				searchLabel.Size = new Size(labelWidth, 24);
				searchBox.Location = new Point(searchLabel.Right, top);
				searchBox.Size = new Size(width - 2 - searchLabel.Right, 24);
				top = searchBox.Bottom + 2;
				searchBox.Visible = true;
				searchLabel.Visible = true;
			}
			else
			{
				searchMode = SearchMode.NoSearch;
				searchBox.Visible = false;
				searchLabel.Visible = false;
			}

			// Numeric-arrow handling is on only when there is no search, because otherwise
			// CommonKeyPress sends the typed characters into the search text.
			if (searchMode == SearchMode.NoSearch)
			{
				productListBox.ProcessNumericArrows = true;
			}
			else
			{
				productListBox.ProcessNumericArrows = false;
			}

			if (String.IsNullOrEmpty(footerTextLabel.Text))
			{
				footerTextLabel.Visible = false;
			}
			else
			{
				footerTextLabel.Visible = true;

				if (footerTextLabel.Width != width - 4)
				{
					footerTextLabel.Width = width - 4;
				}

				// Moves the bottom edge up by the footer height plus one pixel. The list's height
				// below is measured against this reduced value.
				height -= (footerTextLabel.RealHeight + 1);
				footerTextLabel.Location = new Point(2, height);
			}

			productListBox.Location = new Point(2, top);
			productListBox.Size = new Size(width - 4, height - top - 2);
        }

        /// <summary>
        /// Set by Dispose so that ShowAsDialog neither starts nor keeps waiting on a form that is
        /// being torn down.
        /// </summary>
        private bool isDisposing = false;

        protected override void Dispose(bool disposing)
        {
            isDisposing = true;
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Creates the overlay label on the first call and lays it over the top of the list. Only
        /// the first text decides the font: under 20 characters gives 14 pt, otherwise 10 pt, and
        /// later calls keep that font. DoEvents paints the message before a search that may block.
        /// </summary>
        public void ShowWaitMessage(string text)
        {
            if (waitLabel == null)
            {
                waitLabel = new CompactForms.Label();
                waitLabel.Disposed += waitLabel_Disposed;
                waitLabel.ForeColor = Color.DarkGray;
                waitLabel.TextAlign = ContentAlignment.TopCenter;
                if (text.Length < 20)
                {
                    waitLabel.Font = new Font("Tahoma", 14F, FontStyle.Bold);
                }
                else
                {
                    waitLabel.Font = new Font("Tahoma", 10F, FontStyle.Bold);
                }
                waitLabel.Visible = false;
                Controls.Add(waitLabel);
            }
            waitLabel.Text = text;
            waitLabel.Location = new Point(productListBox.Left + 1, productListBox.Top + 1);
            waitLabel.Width = productListBox.Width - 2;
            waitLabel.BringToFront();
            waitLabel.Visible = true;
            Application.DoEvents();
        }

        /// <summary>
        /// Clears the reference so that the next ShowWaitMessage builds a new label instead of
        /// using a disposed one.
        /// </summary>
        void waitLabel_Disposed(object sender, EventArgs e)
        {
            waitLabel = null;
        }

        public void HideWaitMessage()
        {
            if (waitLabel != null)
            {
                waitLabel.Visible = false;
            }
        }
        
        /// <summary>
        /// Wired to the list's ItemClick. The pending search timer is stopped so that a delayed
        /// search cannot replace the list after the user has picked a row.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
		{
            searchTimer.Enabled = false;
			Select();
		}

        /// <summary>
        /// Runs after the typing pause. The first query saves the current list. A query shorter
        /// than 3 characters after trimming brings that list back, for example "ab". With 3 or more
        /// characters, SearchByEnter empties and disables the list and shows a hint. Otherwise the
        /// search runs at once. Errors are logged and not shown.
        /// </summary>
        private void OnSearchQueryChanged()
        {
            try
            {
                if (searchMode == SearchMode.NoSearch)
                {
                    return;
                }

                if (productListBox_ItemsBeforeSearch == null)
                {
                    productListBox_ItemsBeforeSearch = productListBox.Items;
                }

                // The index is saved only while the original list is on screen, so a selection in
                // a results list never overwrites it.
                if (ReferenceEquals(productListBox.Items, productListBox_ItemsBeforeSearch))
                {
                    productListBox_IndexBeforeSearch = productListBox.SelectedIndex;
                }

                if (searchBox.Text.Trim().Length < 3)
                {
                    if (!ReferenceEquals(productListBox.Items, productListBox_ItemsBeforeSearch))
                    {
                        productListBox.SetItemsCollection(productListBox_ItemsBeforeSearch, productListBox_IndexBeforeSearch);
                    }

                    productListBox.Enabled = true;
                    productListBox.Focus();
                    HideWaitMessage();
                }
                else if (searchMode == SearchMode.SearchByEnter)
                {
                    productListBox.Enabled = false;
                    // Clears results from an earlier query so that they are not taken for matches
                    // of the new text before Enter is pressed.
                    productListBox.SetItemsCollection(new CompactForms.ListBox.ListItemCollection(productListBox, null), 0);
                    ShowWaitMessage(Alnotor.LR.Get(".. to search, press Enter.."));
                    searchBox.Select(searchBox.Text.Length, 0);
                    searchBox.Focus();
                }
                else
                {
                    Search();
                    productListBox.Enabled = true;
                    productListBox.Focus();
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("ProductSelectForm::OnSearchQueryChanged failed", ex);
            }
        }

        /// <summary>
        /// One entry per drill-down level, holding the parent's selected index and collection.
        /// Entries are popped by the ".." row or by Escape.
        /// </summary>
        private readonly Stack<KeyValuePair<int, CompactForms.ListBox.ListItemCollection>> _stackUpLevels = 
            new Stack<KeyValuePair<int, CompactForms.ListBox.ListItemCollection>>();

        /// <summary>
        /// While packings are browsed, the search box is disabled. CommonKeyPress and
        /// Common_KeyDown check searchBox.Enabled, so typing then no longer changes the search
        /// text.
        /// </summary>
        private void BlockSearching()
        {
            if (searchBox != null && searchBox.Visible)
            {
                searchBox.Enabled = false;
                if (!productListBox.Focused)
                {
                    productListBox.Focus();
                }
            }
        }

        private void UnblockSearching()
        {
            if (searchBox != null && searchBox.Visible)
            {
                searchBox.Enabled = true;
            }
        }

        /// <summary>
        /// Tries the combined modes in the product schema's search order and stops at the first
        /// mode that returns rows. Server or ERP modes are queried only for a server list, with the
        /// query and mode passed as serialized InvokeArgs. The other modes search the local
        /// catalogue. If the query is empty after trimming, nothing changes.
        /// </summary>
        private void Search()
        {
            if (searchMode == SearchMode.NoSearch)
            {
                return;
            }

            try
            {
                var q = searchBox.Text.Trim();
                if (String.IsNullOrEmpty(q))
                {
                    return;
                }

                if (productListBox_ItemsBeforeSearch == null)
                {
                    productListBox_ItemsBeforeSearch = productListBox.Items;
                    productListBox_IndexBeforeSearch = productListBox.SelectedIndex;
                }

                ShowWaitMessage(Alnotor.LR.Get("...searching..."));
                IList list = null;
                var searchCombinedModes = Environment.ProductSchema.SearchOrder.GetCombinedModes();

                for (var i = 0; i < searchCombinedModes.Length; i++)
                {
                    if (searchCombinedModes[i].HasServerOrErp())
                    {
                        if (serverList)
                        {
                            try
                            {
                                var args = new InvokeArgs();
                                args.AddArg("query", q);
                                args.AddArg("searchMode", searchCombinedModes[i].ToCombinedString());
                                var serializedArgs = DataExchanging.SaveObjectToString(args);
                                list = MainApp.DataStorageService.FindProductsPacked(serializedArgs);
                            }
                            catch (Exception ex) { Log.Write(ex); }
                        }
                    }
                    else
                    {
                        list = ProductsManager.SearchLookupOffsets(q);
                    }
                    // An empty result falls through to the next mode. When every mode comes back
                    // empty, the last result is shown.
                    if (list != null && list.Count > 0) break;
                }
                
                // Results use the item format of the list from before the search, so that list
                // must already have been saved, which is done above if it was not yet.
                InitializeForSearchResults(list, productListBox_ItemsBeforeSearch.ItemFormat);

                if (list.Count == 0)
                {
                    ShowWaitMessage(Alnotor.LR.Get("nothing found"));
                }
                else
                {
                    HideWaitMessage();
                }
            }
            catch (Exception ex)
            {
                // Any failure during the search is shown to the user as an error balloon.
                Baloon.ShowErrorAnyway(ex.Message);
            }
        }
        
        /// <summary>
        /// Enter in SearchByEnter mode runs the search at once and drops the pending timer tick. In
        /// every mode Enter then moves focus to the list, so the next Enter selects a row. Escape
        /// is handled like Escape in the list: it goes up a level or closes the dialog.
        /// </summary>
        private void searchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == FormOptions.EnterKey)
            {
                if (searchMode == SearchMode.SearchByEnter)
                {
                    searchTimer.Enabled = false;
                    Search();
                    e.Handled = true;
                }
                productListBox.Enabled = true;
                productListBox.Focus();
            }
			else if (e.KeyCode == Keys.Cancel || e.KeyCode == Keys.Escape || e.KeyData == FormOptions.EscapeKey)
			{
				productListBox_KeyDown(sender, e);
			}
			else if (e.KeyCode == Keys.Delete
				&& searchBox.SelectionStart == searchBox.Text.Length
				&& searchBox.Text.Length > 0)
			{
				searchBox.Select(searchBox.Text.Length - 1, 1);
				searchBox.SelectedText = "";
			}
        }

        /// <summary>
        /// Turning the timer off and on again restarts its 350 ms interval, so the query runs only
        /// after typing has paused that long.
        /// </summary>
        private void searchBox_TextChanged(object sender, EventArgs e)
        {
            searchTimer.Enabled = false;
            searchTimer.Enabled = true;
        }

        /// <summary>
        /// The timer works as a one-shot. It turns itself off, so each pause triggers the query
        /// only once, and a tick that arrives while it is already off does nothing.
        /// </summary>
        private void searchTimer_Tick(object sender, EventArgs e)
        {
            bool r = searchTimer.Enabled;
            searchTimer.Enabled = false;
            if (r)
            {
                OnSearchQueryChanged();
            }
        }

        /// <summary>
        /// Ctrl+V with text on the clipboard is treated like a scan: the text becomes
        /// ScannedBarcode and the dialog cancels. Keys not handled here are passed on to the global
        /// key handlers.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.V && e.Control)
            {
                var d = Clipboard.GetDataObject();
                if (d != null)
                {
                    var s = d.GetData(typeof (string)) as string;
                    if (s != null)
                    {
                        ScannedBarcode = s;
                        DialogResult = DialogResult.Cancel;
                        e.Handled = true;
                    }
                }
            }

            if (!e.Handled)
            {
                FormControl.RaiseGlobalKeyDown(this, e);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);

            if (!e.Handled)
            {
                FormControl.RaiseGlobalKeyUp(this, e);
            }
        }

        /// <summary>
        /// Despite its name, InitializeComponent wires this to the form's KeyDown.
        /// searchBox_KeyDown also calls it for Escape.
        /// </summary>
        private void productListBox_KeyDown(object sender, KeyEventArgs e)
        {
            Common_KeyDown(e);
        }

        /// <summary>
        /// Backspace or Delete first removes the last search character, for example "abc" becomes
        /// "ab" and restarts the debounce. Enter then selects, but only when the list has focus, so
        /// an Enter aimed at the search box is left to searchBox_KeyDown. While a packing level is
        /// shown, Escape goes back up. Otherwise a matching key binding or Escape cancels the
        /// dialog.
        /// </summary>
        private void Common_KeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.None)
            {
                return;
            }

            if (searchMode != SearchMode.NoSearch && searchBox.Enabled)
            {
                var c = (char)e.KeyValue;
                Char.GetUnicodeCategory(c);

                if (e.KeyData == Keys.Back || e.KeyData == Keys.Delete)
                {
                    if (searchBox.Text.Length > 0)
                    {
                        searchBox.Text = searchBox.Text.Substring(0, searchBox.Text.Length - 1);
                        e.Handled = true;
                    }
                }
            }

            if (e.KeyCode == Keys.Return || e.KeyCode == FormOptions.EnterKey)
            {
                if (!productListBox.Focused)
                {
                    return;
                }

                e.Handled = true;
                Select();
            }
            else if (_stackUpLevels.Count > 0 
                && !ReferenceEquals(productListBox.Items, _stackUpLevels.Peek().Value))
            {
                if (e.KeyCode == Keys.Cancel || e.KeyCode == Keys.Escape || e.KeyData == FormOptions.EscapeKey)
                {
                    KeyValuePair<int, CompactForms.ListBox.ListItemCollection> top = _stackUpLevels.Pop();
                    productListBox.SetItemsCollection(top.Value, top.Key);
                    UnblockSearching();
                    e.Handled = true;
                }
            }
            else
            {
                var k = ProcessKey(e);
                if (k != null)
                {
                    e.Handled = true;
                    DialogResult = DialogResult.Cancel;
                }
                else if (e.KeyCode == Keys.Cancel || e.KeyCode == Keys.Escape || e.KeyData == FormOptions.EscapeKey)
                {
                    e.Handled = true;
                    DialogResult = DialogResult.Cancel;
                }
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            CommonKeyPress(e);
            base.OnKeyPress(e);
        }

        private void productListBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            CommonKeyPress(e);
        }

        /// <summary>
        /// Printable characters are added to the search text only while search is active and the
        /// box is enabled. The event is marked handled so the receiving control does not process
        /// the character as well. This is reached from both the form and the list's key-press
        /// paths.
        /// </summary>
        private void CommonKeyPress(KeyPressEventArgs e)
        {
            if (searchMode != SearchMode.NoSearch
                && searchBox.Enabled
                && !Char.IsControl(e.KeyChar)
                && e.KeyChar != '\b'
                && e.KeyChar != '\r' && e.KeyChar != '\n')
            {
                searchBox.Text += e.KeyChar;
                e.Handled = true;
            }
        }

        private void productListBox_GotFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each time the form is activated, focus returns to the list so that keys and scans act on
        /// it first.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            productListBox.Focus();
        }
    }
}
