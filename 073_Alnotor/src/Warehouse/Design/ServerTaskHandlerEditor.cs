using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Editor of the handlers used by a server task
    /// </summary>
    internal class ServerTaskHandlerEditor : UITypeEditor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServerTaskHandlerEditor() { }

        /// <summary>
        /// The editor opens a modal dialog instead of a drop-down.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Преобразовать строку из списка KeyValuePair в строку 
        /// </summary>
        /// <param name="list">Список KeyValuePair</param>
        /// <returns></returns>
        private string GetStrFromList(List<KeyValuePair<string, string>> list)
        {
            // An empty or missing list yields an empty string, so the trailing-separator trim
            // below never runs on an empty builder.
            if (list == null || list.Count == 0)
                return "";
            var result = new StringBuilder();
            foreach (var item in list)
            {
                result.Append(item.Key + ":" + item.Value + ";");
            }
            // Drops the final ';', so pairs A:x and B:y become "A:x;B:y".
            return result.ToString(0, result.Length - 1);
        }

        // This method is called by the PropertyGrid control when
        // this editor is activated.  Its job is to take the value associated
        // with the property to be edited and display the dialog box for editing.
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null value is treated as an empty handler list so the dialog can still open.
            if (value == null)
                value = "";
            if (value as string == null)
                return value;
            var valueText = value as string;
            var prop = context.Instance as EnvPropertiesWrapper;
            // The editor applies only to ServerTask components; otherwise the value is returned
            // unchanged.
            var commHandler = (prop.Component as ServerTask);
            if (commHandler == null)
                return value;
            IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service != null)
            {
                IActivity document;
                EnvironmentHost host;
                EditorBase.GetDocTypeAndHost(service, context, out document, out host);
                var form = new ButtonActionsEditorForm(document, host, false, false, false, true);

                // Tasks keep no parser of their own, so the handler text is parsed and connectors
                // listed through the host's server events.
                var selectedConnectorAction = prop.EnvHost.ServerEvents.GetDictionaryFromHandlerStr(valueText);
                // Tasks offer only connectors, not events processors.
                var connectors = prop.EnvHost.ServerEvents.ConnectivityManager.Connectors.Where(p => p is Connectivity.IConnector).Select(i => i.Id).ToArray();
                
                form.InitConnectorHandler(selectedConnectorAction,connectors);

                if (service.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
                {
                    var listKeyValue = form.GetListKeyValuePair();
                    var str = GetStrFromList(listKeyValue);
                    value = str;
                    // Written through the descriptor as well as returned so the task updates at
                    // once.
                    context.PropertyDescriptor.SetValue(context.Instance, str);
                }
            }
            return base.EditValue(context, provider, value);
        }

    }
}
