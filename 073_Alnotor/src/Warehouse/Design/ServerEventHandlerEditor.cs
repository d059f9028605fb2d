/*
 * Modal property-grid editor for a server event's handler string, a semicolon-separated list of
 * connector and action pairs such as "A:x;B:y". It parses the current string through the server
 * events object, lets the user pick pairs in the button actions form from connectors filtered by
 * the event type on the property's attribute, and writes the rebuilt string back through the
 * property descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Text;
using System.Windows.Forms.Design;
using Alnotor.Connectivity;
using Alnotor.Connectivity.ExcelCsv;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Редактор используемых обработчиков серверных событий
    /// </summary>
    internal class ServerEventHandlerEditor : UITypeEditor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ServerEventHandlerEditor() { }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// когда редактор пошел прям из свойства и он должен отобразить окно со списком 'ConnectorId:ActionName;' - false.
        /// Редактор открылся из таска и может отображать список тасков - true
        /// </summary>
        protected virtual bool AllowTextEdit { get { return false; } }

        /// <summary>
        /// Преобразовать строку из списка KeyValuePair в строку 
        /// </summary>
        /// <param name="list">Список KeyValuePair</param>
        /// <returns></returns>
        private string GetStrFromList(List<KeyValuePair<string, string>> list)
        {
            // A null or empty list yields an empty string rather than a lone separator.
            if (list == null || list.Count == 0)
                return "";
            var result = new StringBuilder();
            foreach (var item in list)
            {
                result.Append(item.Key + ":" + item.Value + ";");
            }
            // The last character is the trailing semicolon, so it is cut: pairs (A, x) and (B, y)
            // become "A:x;B:y".
            return result.ToString(0, result.Length - 1);
        }

        #region UITypeEditor Members
        private Func<IConnectivityBase, bool> GetFilter(PropertyDescriptor prop)
        {
            // The event type is read from the EventHandlerPropertyAttribute on the edited
            // property.
            var attr = (EventHandlerPropertyAttribute)prop.Attributes[typeof(EventHandlerPropertyAttribute)];
            switch (attr.EventType)
            {
                case EventType.MessageViaText:
                    // Text-message events accept any connector or events processor, ExcelCsv
                    // connectors included.
                    return p => (p is IConnector || p is IEventsProcessor);
                case EventType.C1:
                case EventType.C1Exchange:
                case EventType.BlindRead:
                case EventType.BlindWrite:
                case EventType.BlindReadWrite:
                    // These exchange and blind read/write types accept every connectivity item
                    // except server-operation and ExcelCsv connectors, not just connectors or
                    // events processors.
                    return p => !(p is ServerOperationConnector || p is ExcelCsvConnector);
                default:
                    // All other types take connectors and events processors, minus ExcelCsv
                    // connectors.
                    return p => (p is IConnector || p is IEventsProcessor) && !(p is ExcelCsvConnector);
            }
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Null is treated as an empty handler string; any other non-string value is returned
            // untouched.
            if (value == null)
                value = "";
            if (value as string == null)
                return value;
            var valueText = value as string;
            var prop = context.Instance as EnvPropertiesWrapper;
            IActivity doc = null;
            if (prop != null)
                doc = prop.Component as Action;
            var commHandler = (prop.Component as ServerEvents);
            // Only a ServerEvents component is edited; otherwise the value comes back unchanged.
            if (commHandler == null)
                return value;
            IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (service != null)
            {
                IActivity document;
                EnvironmentHost host;
                EditorBase.GetDocTypeAndHost(service, context, out document, out host);
                
                var form = new ButtonActionsEditorForm(document, host, false, false, false, false);

                var filter = GetFilter(context.PropertyDescriptor);
                var connectors = commHandler.ConnectivityManager.Connectors.Where(filter).Select(i=>i.Id).ToArray();


                var selectedConnectorAction = commHandler.GetDictionaryFromHandlerStr(valueText);

                form.InitConnectorHandler(selectedConnectorAction, connectors);

                if (service.ShowDialog(form) == System.Windows.Forms.DialogResult.OK)
                {

                    var listKeyValue = form.GetListKeyValuePair();
                    var str = GetStrFromList(listKeyValue);
                    value = str;
                    // The string is written through the property descriptor as well as returned,
                    // since the base call below just hands the value back; on cancel the old
                    // string is returned.
                    context.PropertyDescriptor.SetValue(context.Instance, str);
                }

            }
            return base.EditValue(context, provider, value);
        }
        #endregion
    }
}
