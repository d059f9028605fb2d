/*
 * Drop-down editor for a property grid that shows a list of values and returns the one picked.
 * EditValue gets the Windows Forms editor service, builds a new ListView filled from
 * GetListValues, selects the current value, and then waits in DropDownControl until the drop-down
 * closes. A mouse press or the Return key closes it. Escape marks the edit as cancelled, so the
 * value passed in comes back unchanged. The fields hold the state of the edit in progress and are
 * overwritten at each call.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Special.CommonClasses;

namespace Special.Design
{
    /// <summary>
    /// Represents base implementation of list-drop-down value editor.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ListableValueEditor : UITypeEditor
    {
        private object editingObject;
        private IWindowsFormsEditorService editorService;
        private IServiceProvider provider;
        private ListView list;
        private bool cancelEditing;

        public ListableValueEditor()
        {
        }

        /// <summary>
        /// Gets object, is changed in editing process.
        /// </summary>
        protected object EditingObject
        {
            get { return editingObject; }
        }
        /// <summary>
        /// This method should be overridden in subclasses.
        /// </summary>
        /// <returns>List of values array</returns>
        protected virtual object[] GetListValues()
        {
            return null;
        }

        protected object GetService(Type serviceType)
        {
            if (provider == null)
                return null;
            return provider.GetService(serviceType);
        }

        /// <summary>
        /// Each edit builds a fresh list. The one wide column is set to the list's width whenever
        /// the list is resized, and each item keeps its source object in Tag, so the item text from
        /// ObjectOperations.ToString is used only for display.
        /// </summary>
        private void InitializeComponent()
        {
            this.list = new ListView();
            this.list.BorderStyle = BorderStyle.None;
            this.list.Height = 200;
            this.list.MultiSelect = false;
            this.list.HeaderStyle = ColumnHeaderStyle.None;
            this.list.View = View.Details;
            this.list.FullRowSelect = true;
            this.list.Columns.Add("Value", 1024, HorizontalAlignment.Left);
            this.list.SizeChanged += list_SizeChanged;
            this.list.MouseDown += list_MouseDown;
            this.list.KeyDown += list_KeyDown;
            object[] objs = GetListValues();
            if (objs != null)
            {
                foreach (object obj in objs)
                {
                    ListViewItem item = new ListViewItem(ObjectOperations.ToString(obj));
                    item.Tag = obj;
                    this.list.Items.Add(item);
                }
            }
        }
        protected virtual object SelectedValue
        {
            get
            {
                if (list != null && list.SelectedItems.Count > 0)
                    return list.SelectedItems[0].Tag;
                return null;
            }
            // Items are matched by reference (object ==), so only the very instance found in the
            // list gets selected. If none matches, the selection stays empty and the getter
            // returns null.
            set
            {
                if (list != null)
                {
                    list.SelectedItems.Clear();
                    foreach (ListViewItem item in list.Items)
                    {
                        if (item.Tag == value)
                        {
                            item.Focused = true;
                            item.Selected = true;
                            return;
                        }
                    }
                }
            }
        }
        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // Without a context instance or a provider, the value is returned untouched.
            if (context != null && context.Instance != null && provider != null)
            {
                this.editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
                if (this.editorService == null)
                    return value;

                this.editingObject = context.Instance;
                this.provider = provider;

                InitializeComponent();

                SelectedValue = value;

                this.cancelEditing = false;
                this.editorService.DropDownControl(this.list);
                // After a non-cancelled close with no item selected, SelectedValue is null, so
                // null is returned.
                if (!this.cancelEditing)
                    value = SelectedValue;
            }
            return value;
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;
            return base.GetEditStyle(context);
        }

        private void list_MouseDown(object sender, MouseEventArgs e)
        {
            this.editorService.CloseDropDown();
        }

        private void list_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.editorService.CloseDropDown();
            else if (e.KeyCode == Keys.Escape)
                this.cancelEditing = true;
        }

        private void list_SizeChanged(object sender, EventArgs e)
        {
            this.list.Columns[0].Width = this.list.Width;
        }
    }
}
