/*
 * Implements the drop-down part of a property-grid editor. EditValue gets the forms editor service
 * and hands the edited object and current value to the behavior object. It then builds a ListView
 * from the behavior's values, preselects the current value and shows the list as a drop-down. A
 * mouse click, or Enter or Space with a selection, clears cancelEditing and closes the drop-down,
 * and EditValue then takes SelectedValue; otherwise the original value stays. Virtual Pre/Post
 * hooks let subclasses act at each step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class DropDownListEditorHelper
    {
        protected IDropDownListEditorBehaivor _getListValuesBehavior;
        protected IWindowsFormsEditorService editorService;
        protected IServiceProvider provider;
        protected ListView list;
        protected ListViewItem selectedItem;
        /// <summary>
        /// Every EditValue call resets it to true before showing the list. Only the mouse and key
        /// handlers clear it, which is what commits a choice.
        /// </summary>
        protected bool cancelEditing = true;

        /// <summary>
        /// Initializes a new instance of the DropDownListEditorHelper class.
        /// </summary>
        public DropDownListEditorHelper(IDropDownListEditorBehaivor getListValues)
        {
            _getListValuesBehavior = getListValues;
        }

        protected object GetService(Type serviceType)
        {
            if (provider == null) return null;
            return provider.GetService(serviceType);
        }

        /// <summary>
        /// Rebuilt on every EditValue call, so the values come from the behavior after
        /// SetEditingObject. The wide first column is fitted to the list width by list_SizeChanged.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            list = new ListView();
            list.BorderStyle = BorderStyle.None;
            list.Height = 200;
            list.MultiSelect = false;
            list.HeaderStyle = ColumnHeaderStyle.None;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Columns.Add("Value", 1024, HorizontalAlignment.Left);
            list.SizeChanged += new EventHandler(list_SizeChanged);
            list.MouseDown += new MouseEventHandler(list_MouseDown);
            list.KeyDown += new KeyEventHandler(list_KeyDown);
            list.PreviewKeyDown += new PreviewKeyDownEventHandler(List_PreviewKeyDown);

            object[] values = _getListValuesBehavior.GetListValues(null);
            if (values != null)
            {
                List<ListViewItem> listItems = new List<ListViewItem>(values.Length);
                foreach (object value in values)
                {
                    ListViewItem listItem = new ListViewItem(GetValueDisplayName(value));
                    listItem.Tag = value;
                    listItems.Add(listItem);
                }
                if (listItems.Count > 0)
                {
                    list.Items.AddRange(listItems.ToArray());
                }
            }
        }

        protected virtual void PrePreviewDown()
        {
        }

        /// <summary>
        /// Escape only runs the hook. cancelEditing stays true, so the value is not changed.
        /// </summary>
        private void List_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == (Keys.Return))
            {
                if (list.SelectedItems.Count > 0)
                {
                    cancelEditing = false;
                    PrePreviewDown();
                    editorService.CloseDropDown();
                }
            }
            else if (e.KeyCode == Keys.Escape)
            {
                PrePreviewDown();
            }
        }

        protected virtual string GetValueDisplayName(object value)
        {
            return _getListValuesBehavior.GetValueDisplayName(value);
        }

        /// <summary>
        /// Takes the item clicked with the mouse first, then the list's selection, and finally the
        /// behavior's OriginalValue.
        /// </summary>
        protected virtual object SelectedValue
        {
            get
            {
                object value;
                if (selectedItem != null)
                {
                    value = selectedItem.Tag;
                }
                else if (list != null && list.SelectedItems.Count > 0)
                {
                    value = list.SelectedItems[0].Tag;
                }
                else
                {
                    value = _getListValuesBehavior.OriginalValue;
                }
                return value;
            }
            // Matches items by Equals on their Tag. With no match, nothing stays selected.
            set
            {
                if (list != null)
                {
                    list.SelectedItems.Clear();
                    foreach (ListViewItem itm in list.Items)
                    {
                        if (itm.Tag != null && itm.Tag.Equals(value))
                        {
                            itm.Focused = true;
                            itm.Selected = true;
                            return;
                        }
                    }
                }
            }
        }

        protected virtual void PreDropDown()
        {
        }

        protected virtual void PostDropDown()
        {
        }

        protected virtual void PreEditValue()
        {
        }

        /// <summary>
        /// Returns the value object unchanged when the editor service is missing. On every other
        /// path the result is turned into a string, and null becomes string.Empty.
        /// </summary>
        public object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            PreEditValue();

            if (context != null && context.Instance != null && provider != null)
            {

                // Clears a click left over from an earlier session of the same helper.
                this.selectedItem = null;

                this.editorService = (IWindowsFormsEditorService)provider.
                    GetService(typeof(IWindowsFormsEditorService));
                if (this.editorService == null)
                    return value;
                _getListValuesBehavior.SetEditingObject(context.Instance);
                _getListValuesBehavior.OriginalValue = value;


                this.provider = provider;
                this.InitializeComponent();
                this.SelectedValue = value;
                this.cancelEditing = true;
                this.PreDropDown();
                // Blocks until CloseDropDown is called or the drop-down is dismissed.
                this.editorService.DropDownControl(this.list);
                this.PostDropDown();
                if (!this.cancelEditing)
                    value = SelectedValue;

            }
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Indicates whether the editor provides a drop down dialog.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information.</param>
        /// <param name="editStyle">Receives the drop down edit style when the context has an instance.</param>
        /// <returns>True if the edit style was set; otherwise false.</returns>
        public bool GetEditStyle(ITypeDescriptorContext context,
                                            ref UITypeEditorEditStyle editStyle)
        {
            if (context != null && context.Instance != null)
            {
                editStyle = UITypeEditorEditStyle.DropDown;
                return true;
            }
            return false;
        }


        protected virtual void PreMouseDown()
        {
        }

        /// <summary>
        /// A click outside any item still commits. SelectedValue then falls back to the list
        /// selection or the original value.
        /// </summary>
        private void list_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewItem item = this.list.GetItemAt(e.X, e.Y);
            if (item != null)
            {
                selectedItem = item;
            }
            PreMouseDown();
            cancelEditing = false;
            this.editorService.CloseDropDown();
        }

        protected virtual void PreKeyDown()
        {
        }

        /// <summary>
        /// Space commits like Enter, but only when an item is selected.
        /// </summary>
        protected virtual void KeyDownHandler(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                if (list.SelectedItems.Count > 0)
                {
                    cancelEditing = false;
                    PreKeyDown();
                    editorService.CloseDropDown();
                }
            }
        }

        private void list_KeyDown(object sender, KeyEventArgs e)
        {
            KeyDownHandler(e);
        }

        private void list_SizeChanged(object sender, EventArgs e)
        {
            if (list.Columns.Count > 0)
            {
                list.Columns[0].Width = list.Width;
            }
        }
    }
}
