/*
 * A tree node labelled with the translated "Data" text that carries no model object and adds only
 * a display text and an icon key to the base behaviour.
 */
using DevExpress.XtraTreeList.Nodes;
using Alnotor.Warehouse;

using MultiLang;

namespace Alnotor.Warehouse.Design
{
    class ServerDataManager : EnvObjectManager
    {
        public ServerDataManager(EnvironmentHost host)
            : base(new object(), host)
        {

        }

        public override string GetDisplayText()
        {
            return TR.Translate("BLIKXw-140", "Data");
        }

        public override string GetIconName()
        {
            return "Вся среда";
        }

    }
}
