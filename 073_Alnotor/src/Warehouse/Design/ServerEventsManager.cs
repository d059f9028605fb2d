/*
 * Wraps the server events object as a tree node with its own text and icon key. Saving is
 * delegated wholly to the host, and the upload flag is passed through unchanged.
 */
using System;

using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;

using MultiLang;

namespace Alnotor.Warehouse.Design
{
    class ServerEventsManager : EnvObjectManager
    {
        public ServerEventsManager(ServerEvents serverEvnts, EnvironmentHost host): base(serverEvnts, host)
        {
        }
        public ServerEvents Connectors { get { return this.Object as ServerEvents; } }

        public override string GetDisplayText()
        {
            return TR.Translate("BLJVxg-2200", "Server Events");
        }

        public override string GetIconName()
        {
            return "Events";
        }

        public override bool Save(bool upload)
        {
            return Host.SaveServerEvents(upload);
        }

    }
}
