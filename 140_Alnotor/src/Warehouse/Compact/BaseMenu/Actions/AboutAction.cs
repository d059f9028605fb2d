/*
 * Menu action that always stays visible and, when chosen, shows AboutForm through
 * CompactForms.FormStack and reports success.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class AboutAction : IAction {

        public string ActionName { get; set; }
        public string Icon { get; set; }
        public string IconColor { get; set; }

        public bool DoAction() {
            CompactForms.FormStack.Show(typeof(AboutForm));
            return true;
        }

        public bool NeedShow() { return true; }
    }
}
