/*
 * Runs a property-grid drop-down list that the user narrows by typing digits. Each digit key or
 * Backspace changes a filter string, rebuilds the list from the behavior's GetListValues for that
 * filter, and echoes "AI" plus the filter into the grid's edit box. InitializeComponent finds that
 * edit box through reflection, and PostDropDown forgets it. The Pre hooks clear the filter, and so
 * does Space when it closes the list with a row selected.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Com.Design.Editors
{
    public class Ean128AIDropDownListEditorHelper : DropDownListEditorHelper
    {
        /// <summary>
        /// The grid's in-place text box, or null when reflection finds nothing; every write to it
        /// checks for null first.
        /// </summary>
        private TextBox editControl;
        /// <summary>
        /// Digits typed so far. It is never null, and only the characters 0 to 9 are ever appended.
        /// </summary>
        private string filterValue = string.Empty;

        public Ean128AIDropDownListEditorHelper(IDropDownListEditorBehaivor getListValues) : base(getListValues) { }

        /// <summary>
        /// Walks the provider's non-public GridEntryHost property and then that object's non-public
        /// Edit property. If any step is missing, editControl stays null and the filter is simply
        /// not echoed.
        /// </summary>
        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            if (provider != null)
            {
                var propertyInfo = provider.GetType().GetProperty("GridEntryHost", BindingFlags.NonPublic | BindingFlags.Instance);
                if (propertyInfo != null)
                {
                    var gridEntryHost = propertyInfo.GetValue(provider);
                    if (gridEntryHost != null)
                    {
                        var editProperty = gridEntryHost.GetType().GetProperty("Edit", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (editProperty != null)
                        {
                            editControl = editProperty.GetValue(gridEntryHost) as TextBox; 
                        }
                    }
                }
            }
        }

        protected override void PreDropDown()
        {
            base.PreDropDown();
            if (editControl != null)
            {
                // For example, a filter of "01" shows "AI01", and an empty filter clears the box.
                editControl.Text = string.IsNullOrEmpty(filterValue) ? string.Empty : "AI" + filterValue;
            }
        }

        protected override void PostDropDown()
        {
            base.PostDropDown();
            // Later writes skip the text box until InitializeComponent looks it up again.
            editControl = null;
        }

        protected override void PreEditValue()
        {
            base.PreEditValue();
            // Each Pre hook resets the filter, so typing always starts from an empty filter.
            filterValue = string.Empty;
        }

        protected override void PreMouseDown()
        {
            base.PreMouseDown();
            filterValue = string.Empty;
        }

        protected override void PreKeyDown()
        {
            base.PreKeyDown();
            filterValue = string.Empty;
        }

        protected override void PrePreviewDown()
        {
            base.PrePreviewDown();
            filterValue = string.Empty;
        }

        protected override void KeyDownHandler(KeyEventArgs e)
        {
            // Set when the key changed the filter. It makes the code rebuild the list, swallow the
            // key and skip the base handler.
            bool searchKeyWasPressed = false;
            switch (e.KeyCode)
            {
                case Keys.Back:
                    // Backspace on an empty filter changes nothing and falls through to the base
                    // handler. For example, "017" becomes "01".
                    if (!string.IsNullOrEmpty(filterValue))
                    {
                        if (filterValue.Length == 1)
                            filterValue = string.Empty;
                        else
                            filterValue = filterValue.Substring(0, filterValue.Length - 1);
                        searchKeyWasPressed = true;
                    }
                    break;
                case Keys.D0:
                case Keys.NumPad0:
                    filterValue += "0";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D1:
                case Keys.NumPad1:
                    filterValue += "1";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D2:
                case Keys.NumPad2:
                    filterValue += "2";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D3:
                case Keys.NumPad3:
                    filterValue += "3";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D4:
                case Keys.NumPad4:
                    filterValue += "4";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D5:
                case Keys.NumPad5:
                    filterValue += "5";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D6:
                case Keys.NumPad6:
                    filterValue += "6";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D7:
                case Keys.NumPad7:
                    filterValue += "7";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D8:
                case Keys.NumPad8:
                    filterValue += "8";
                    searchKeyWasPressed = true;
                    break;
                case Keys.D9:
                case Keys.NumPad9:
                    filterValue += "9";
                    searchKeyWasPressed = true;
                    break;
            }
            if (searchKeyWasPressed)
            {
                // Marking the key handled and suppressing the key press keeps the digit from
                // reaching the control as ordinary input.
                e.Handled = true;
                e.SuppressKeyPress = true;

                if (list != null)
                {
                    // Clear removes items and columns alike, so the single wide column is added
                    // again and the previous selection is dropped.
                    selectedItem = null;
                    list.Clear();
                    list.BorderStyle = BorderStyle.None;
                    list.Height = 200;
                    list.MultiSelect = false;
                    list.HeaderStyle = ColumnHeaderStyle.None;
                    list.View = View.Details;
                    list.FullRowSelect = true;
                    list.Columns.Add("Value", 1024, HorizontalAlignment.Left);

                    // After Backspace back to an empty filter, GetListValues receives an empty
                    // string. A null result leaves the list empty.
                    var valuesList = _getListValuesBehavior.GetListValues(filterValue);
                    if (valuesList != null)
                    {
                        var children = new List<ListViewItem>(valuesList.Length);
                        foreach (var item in valuesList)
                        {
                            var listItem = new ListViewItem(GetValueDisplayName(item)) { Tag = item };
                            children.Add(listItem);
                        }
                        if (children.Count > 0)
                            list.Items.AddRange(children.ToArray());
                    }
                    // Only focus moves to the first row; no row becomes selected.
                    if (list.Items.Count > 0)
                        list.Items[0].Focused = true;
                    list.Focus();

                    if (editControl != null)
                    {
                        editControl.Text = string.IsNullOrEmpty(filterValue) ? string.Empty : "AI" + filterValue;
                    }
                }
                return;
            }

            //обработка нажатия клавиши Пробел
            if ((e.KeyCode == Keys.Space) && (list.SelectedItems.Count > 0))
            {
                // Accepts the selected row: editing is no longer cancelled, the filter is cleared
                // and the drop-down closes. The base handler still runs afterwards.
                cancelEditing = false;
                filterValue = string.Empty;
                editorService.CloseDropDown();
            }

            // Every non-digit key, and Backspace on an empty filter, reaches the base handler.
            base.KeyDownHandler(e);
        }
    }
}
