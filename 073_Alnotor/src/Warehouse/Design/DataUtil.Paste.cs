using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    /// DataUtil's paste into the tree, moved out of DataUtil.cs: it names the tree's object managers
    /// (EnvObjectManager, DcmtObjectManager), which build with the designer core, while the rest of DataUtil
    /// (serialization, files) builds without them.
    /// </summary>
    partial class DataUtil
    {
        public static TreeListNode PasteObject(IObjectManager manager, object copy)
        {
            if (manager is EnvObjectManager)
            {
                return (manager as EnvObjectManager).PasteItem(copy);
            }
            else if (manager is DcmtObjectManager)
            {
                DcmtObjectManager dcmtManager = manager as DcmtObjectManager;
                return dcmtManager.Paste(copy);
            }
            return null;
        }
    }
}
