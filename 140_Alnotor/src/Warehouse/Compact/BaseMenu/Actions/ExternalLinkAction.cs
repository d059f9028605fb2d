/*
 * Menu action that passes Url through LR.Get and hands the result to OpenUrl on GO.GetGO(). Its
 * Init ignores the form, and the item is always shown.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class ExternalLinkAction : IMainFormAction {

        public string ActionName { get; set; }
        public string IconColor { get; set; }
        public string Icon { get; set; }
        public string Url { get; set; }

        public bool DoAction() {
            GO.GetGO().OpenUrl(LR.Get(Url));
            return true;
        }

        public void Init(MainForm form) { }

        public bool NeedShow() { return true; }
    }
}
