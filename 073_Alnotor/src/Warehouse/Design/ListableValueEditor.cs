/*
 * Lets a property-grid editor pick a value from a list. Editing and the edit style are handed to a
 * DropDownListEditorHelper. The helper is built in the constructor with this editor passed in as
 * its IDropDownListEditorBehaivor, so it can call back into GetListValues and GetValueDisplayName.
 * Subclasses override those two protected methods to supply the values and their text.
 * SetEditingObject and OriginalValue only store state for subclasses to read.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;


namespace Alnotor.Warehouse.Design
{

    public class ListableValueEditor : UITypeEditor, IDropDownListEditorBehaivor
    {
        private DropDownListEditorHelper _dropDownEditorHelper;

        private object editingObject = null;
        protected object EditingObject
        {
            get { return editingObject;  }
        }

        /// <summary>
        /// A given creator replaces the default helper. It receives this instance, so the helper it
        /// builds is bound to the same callbacks.
        /// </summary>
        public ListableValueEditor(Func<IDropDownListEditorBehaivor, DropDownListEditorHelper> creator = null)
        {
            _dropDownEditorHelper = creator != null ? creator(this) : new DropDownListEditorHelper(this);
        }

        /// <summary>
        /// Returns null unless a subclass overrides it to supply the items.
        /// </summary>
        protected virtual object[] GetListValues(string filter = null)
        {
            return null;
        }

        object[] IDropDownListEditorBehaivor.GetListValues(string filter)
        {
            return GetListValues(filter);
        }

        protected virtual string GetValueDisplayName(object value)
        {
            return Special.CommonClasses.ObjectOperations.ToString(value);
        }

        string IDropDownListEditorBehaivor.GetValueDisplayName(object value)
        {
            return GetValueDisplayName(value);
        }


        public void SetEditingObject(object editingObject)
        {
            this.editingObject = editingObject;
        }


        protected object originalValue;
        public object OriginalValue
        {
            get
            {
                return originalValue;
            }
            set
            {
                originalValue = value;
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return _dropDownEditorHelper.EditValue(context, provider, value);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            UITypeEditorEditStyle editStyle = UITypeEditorEditStyle.None;
            // The helper's return value tells whether it chose a style. If it did not, the base
            // UITypeEditor result is used instead.
            if (_dropDownEditorHelper.GetEditStyle(context, ref editStyle))
                return editStyle;
            else
                return base.GetEditStyle(context);
        }

    }

}
