/*
 * Menu action shown only when CheckUpdate.CustomUpdatePathValue is set. When chosen, it runs
 * CheckUpdate.CheckUpdateAndroidClient if the device reports an active network, and otherwise
 * shows a message box.
 */
using Alnotor.Infrastructure;

namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class UpdateAction : IAction {

        public string ActionName { get; set; }
        public string IconColor { get; set; }
        public string Icon { get; set; }

        public bool DoAction() {
            var network = CommonDevice.Current?.NetworkInfo;
            // A missing CommonDevice.Current or NetworkInfo is treated the same as having no
            // network.
            if (network != null && network.Active) {
                CheckUpdate.CheckUpdateAndroidClient(true, true, false);
            } else {
                CompactForms.MessageBox.Show(LR.Get("Network connection unavailable. Checking for updates impossible."));
            }
            return true;
        }

        public bool NeedShow() { return !string.IsNullOrEmpty(CheckUpdate.CustomUpdatePathValue); }
    }
}
