/*
 * Manages the extensions folder node, whose children wrap connectors held by Host.ServerEvents.
 * New connectors come from NewConnectorForm and pasted ones through PasteItem; both get an Id
 * unique among the folder's child nodes and, for Excel/CSV connectors, a handler for the
 * ExchangeDataFinished server event keyed by that Id, before a ConnectorManager node is added.
 * Saving writes the host's server events and reports the folder as saved only when that succeeds.
 */
#region

using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using MultiLang;

#endregion

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// Менеджер каталога расширений
    /// </summary>
    class PluginsManager : ExternalModulesManagerBase
    {
        #region Constructors

        /// <summary>
        /// Менеджер каталога расширений
        /// </summary>
        public PluginsManager(EnvironmentHost host)
            : base(new Object(), host)
        {
        }

        #endregion

        public override ServerEvents Connectors
        {
            get { return Host.ServerEvents; }
        }

        #region Implementation Overrides

        protected override string GetAddText()
        {
            return TR.Translate("BLJdvg-2340", "expansion...");
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // Add and SaveItem are offered only for this folder itself, not when a child item is
            // the context; SaveItem also needs a server connection.
            if (contextItem == this)
            {
                commands.Add(Commands.Add);
                if (Host.ConnectedToServer)
                {
                    commands.Add(Commands.SaveItem);
                }
            }
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            if (command == Commands.Add)
            {
                AddPlugin();
                return true;
            }

            return base.ExecuteCommand(command, contextItem);
        }

        private void AddPlugin()
        {
            Alnotor.Connectivity.IConnectivityBase newPlugin = NewConnectorForm.AddPlugin(this);
            // A null result means the dialog produced no connector, and nothing changes.
            if (newPlugin == null)
                return;

            // The Id is assigned before the Excel/CSV handler is registered, so the handler is
            // keyed by the final Id.
            SetNewId(newPlugin);

            ConnectorManager plugin = new ConnectorManager(newPlugin, Host, false);
            // Only newly added connectors are marked new; PasteConnector does not call SetIsNew.
            plugin.SetIsNew();

            if (newPlugin is Alnotor.Connectivity.ExcelCsv.ExcelCsvConnector)
            {
                var connector = newPlugin as Alnotor.Connectivity.ExcelCsv.ExcelCsvConnector;
                Host.ServerEvents.UpdateCommonServerEventHandler(Alnotor.Connectivity.EventType.ExchangeDataFinished, connector.Id, connector.DocumentFinishedHandler);
            }

            TreeListNode node = Host.AddNode(plugin, ObjectNode);           
            // Recorded as a paste step for undo, then selected.
            Host.TreeList.undoRedo.AddPaste(Host, node);
            Host.SelectNewNode(node);
        }

        /// <summary>
        /// Sets Id by reflection on the runtime type and returns false when it has no writable Id
        /// property or anything throws, leaving the Id unchanged. The new name is derived from the
        /// type name and checked against the folder's child nodes.
        /// </summary>
        private bool SetNewId(Alnotor.Connectivity.IConnectivityBase cnctr)
        {
            try
            {
                System.Reflection.PropertyInfo prop = cnctr.GetType().GetProperty("Id");
                if (prop != null)
                {
                    if (prop.CanWrite)
                    {
                        string newId = Host.FindNewName(cnctr.GetType().Name, "Id", ObjectNode.Nodes);
                        prop.SetValue(cnctr, newId, null);
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        private TreeListNode PasteConnector(Alnotor.Connectivity.IConnectivityBase connector)
        {
            // A pasted connector keeps its Id when no sibling node uses it; a second copy of an
            // existing connector gets a new one.
            if (!Host.IsUniqueName(connector, connector.Id, "Id", ObjectNode.Nodes))
                SetNewId(connector);

            ConnectorManager plugin = new ConnectorManager(connector, Host, false);

            if (connector is Alnotor.Connectivity.ExcelCsv.ExcelCsvConnector)
            {
                var excelConnector = connector as Alnotor.Connectivity.ExcelCsv.ExcelCsvConnector;
                Host.ServerEvents.UpdateCommonServerEventHandler(Alnotor.Connectivity.EventType.ExchangeDataFinished, excelConnector.Id, excelConnector.DocumentFinishedHandler);
            }

            TreeListNode node = Host.AddNode(plugin, ObjectNode);
            return node;
        }

        public override TreeListNode PasteItem(object obj)
        {
            var connector = obj as Alnotor.Connectivity.IConnectivityBase;
            // Objects that are not connectors go to the base paste handling.
            if (connector != null)
                return PasteConnector(connector);
            else
                return base.PasteItem(obj);

        }

        private void RemoveConnector(ConnectorManager om)
        {
            Host.RemoveNode(om);
        }

        #endregion

        protected override string GetSaveItemText()
        {
            return TR.Translate("BLJduw-2339", "Extensions");
        }
        #region IObjectManager Members

        public override string GetDisplayText()
        {
            return TR.Translate("BLJduw-2339", "Extensions");
        }

        public override string GetIconName()
        {
            return "plugin-folder";
        }

        #endregion

        #region Public Members

        public override bool Save(bool upload)
        {
            // OnItemSaved is raised only when the save succeeded; the result is returned either
            // way.
            bool res = Host.SaveServerEvents(upload);
            if (res)
                Host.OnItemSaved(Object);
            return res;
        }

        #endregion
    }
}
