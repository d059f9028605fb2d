/*
 * Modal viewer that shows a string property's text in a text viewer form; the value is passed back
 * unchanged whether or not the dialog is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
    internal class StringViewer : EditorBase
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return EditValueNonListable(context, provider, value);
        }

        private object EditValueNonListable(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Non-string values are returned as they are, while null goes on to the viewer.
            if (value != null && value as string == null)
                return value;
            IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            var stringValue = value as string;

            if (service != null)
            {
                IActivity document;
                EnvironmentHost host;
                GetDocTypeAndHost(service, context, out document, out host);

                var form = new TextViewerForm();
                form.SetText(stringValue);
                service.ShowDialog(form);

                // The dialog result is ignored and the original string returned, so nothing
                // changed in the form reaches the property.
                return stringValue;
            }
            return stringValue;
        }
    }
}
