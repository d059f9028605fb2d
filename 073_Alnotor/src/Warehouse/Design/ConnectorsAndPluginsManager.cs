/*
 * Represents the server events and extensions node in the environment tree, backed by a fresh
 * placeholder object instead of a domain item. It saves by asking the host to store its server
 * events.
 */
using Alnotor;

namespace Alnotor.Warehouse.Design
{
    using MultiLang;
    internal class ConnectorsAndPluginsManager : EnvObjectManager
    {
        public ConnectorsAndPluginsManager(EnvironmentHost host) : base(new object(), host) { }

        protected override string GetSaveItemText()
        {
            return TR.Translate("BLI6Fw-2054","Server events and Extensions");
        }

        public override string GetDisplayText()
        {
            return TR.Translate("BLI6Fw-2054", "Server events and Extensions");
        }

        public override string GetIconName()
        {
            return "ServerContext";
        }

        public override void CollectCommands(CommandCollection commands, IObjectManager contextItem)
        {
            // The save command is added only for this node itself and only while connected; other
            // context items get just the base commands.
            if (contextItem == this && Host.ConnectedToServer)
            {
                commands.Add(Commands.SaveItem);
            }
            base.CollectCommands(commands, contextItem);
        }

        public override bool ExecuteCommand(Command command, IObjectManager contextItem)
        {
            return base.ExecuteCommand(command, contextItem);
        }

        public override bool Save(bool upload)
        {
            var result = Host.SaveServerEvents(upload);
            if (result)
            {
                // The saved notification is raised only on success and carries the placeholder
                // object.
                Host.OnItemSaved(Object);
            }
            return result;
        }
    }
}
