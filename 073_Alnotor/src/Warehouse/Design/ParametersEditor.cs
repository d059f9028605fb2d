/*
 * Opens a modal form for editing an InvokeParameterCollection and writes the result back into that
 * same collection. EditValue gets the document type and host through EditorBase.GetDocTypeAndHost
 * and fills a ParametersEditorForm from the list. On OK it replaces the list contents and tells
 * the editor host that the owning Action changed.
 */
using System;

using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.Drawing.Design;
using System.ComponentModel;


namespace Alnotor.Warehouse.Design
{
   

    internal class ParametersEditor : UITypeEditor
    {

        public ParametersEditor()
            : base()
        {
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Null or any other type is passed back untouched, and no dialog is shown.
            if (value == null || !(value is InvokeParameterCollection))
                return value;

            IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            EditorPropertiesWrapper wrapper = context.Instance as EditorPropertiesWrapper;
            Action activity = null;
            if (wrapper != null)
            {
                activity = wrapper.Component as Action;
            } 
            if (svc != null)
            {
                IActivity docType;
                EnvironmentHost host;
                EditorBase.GetDocTypeAndHost(svc, context, out docType, out host);
                InvokeParameterCollection list = value as InvokeParameterCollection;
                ParametersEditorForm form = new ParametersEditorForm(docType, host);
                form.SetParameters(list);

                if (svc.ShowDialog(form) == DialogResult.OK)
                {
                    var newList = form.Parameters;
                    // The collection is refilled in place rather than replaced, so anything
                    // holding a reference to it sees the new items.
                    list.Clear();
                    foreach (InvokeParameter p in newList)
                        list.Add(p);
                      
                    if (wrapper != null)
                        wrapper.EditorHost.NotifyChanged(activity);
                }
            }

            // Returns the incoming value whether or not the dialog was accepted, because the edit
            // happened inside the collection.
            return base.EditValue(context, provider, value);
        }

      
    }

 

}
