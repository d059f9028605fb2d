using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// A property grid editor that drops down the list its subclass gives and returns the picked
    /// item itself (the subclass may map it to the stored value); without a pick the value stays.
    /// </summary>
    public abstract class UIListEditor : UITypeEditor
    {
        protected abstract ICollection GetListValues(ITypeDescriptorContext context, IServiceProvider provider, object value);

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = provider == null ? null
                : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (editorService == null)
                return value;
            ICollection values = GetListValues(context, provider, value);
            if (values == null)
                return value;

            ListBox list = new ListBox();
            list.BorderStyle = BorderStyle.None;
            foreach (object item in values)
            {
                int index = list.Items.Add(item);
                if (value != null && item != null && item.ToString() == value.ToString())
                    list.SelectedIndex = index;
            }
            bool picked = false;
            list.Click += delegate { picked = list.SelectedItem != null; editorService.CloseDropDown(); };
            list.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Return) { picked = list.SelectedItem != null; editorService.CloseDropDown(); }
                else if (e.KeyCode == Keys.Escape) editorService.CloseDropDown();
            };
            editorService.DropDownControl(list);
            return picked ? list.SelectedItem : value;
        }
    }
}
