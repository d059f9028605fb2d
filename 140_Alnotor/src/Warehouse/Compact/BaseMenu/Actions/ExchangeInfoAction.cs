/*
 * Menu action that calls ProgressForm.ShowLast when chosen. It stays hidden while
 * MainApp.FolderBasedExchange is set.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class ExchangeInfoAction : IAction {

        public string ActionName { get; set; }
        public string IconColor { get; set; }
        public string Icon { get; set; }

        public bool DoAction() {
            ProgressForm.ShowLast();
            return true;
        }

        public bool NeedShow() { return !MainApp.FolderBasedExchange; }
    }
}
