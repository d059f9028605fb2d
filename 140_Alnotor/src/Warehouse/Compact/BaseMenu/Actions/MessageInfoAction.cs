/*
 * Menu action that calls MessageCenter.ShowMessagesWindow when chosen. It stays hidden while
 * MainApp.FolderBasedExchange is set.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class MessageInfoAction : IAction {

        public string ActionName { get; set; }
        public string IconColor { get; set; }
        public string Icon { get; set; }

        public bool DoAction() {
            MessageCenter.ShowMessagesWindow();
            return true;
        }

        public bool NeedShow() { return !MainApp.FolderBasedExchange; }
    }
}
