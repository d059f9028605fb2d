/*
 * Menu action tied to a MainForm through Init. It stays hidden until Init has supplied a form, and
 * when chosen it calls that form's ChangeFonts.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class ChangeFontsAction : IMainFormAction {
        private MainForm _form;

        public string ActionName { get; set; }
        public string IconColor { get; set; }
        public string Icon { get; set; }

        public bool DoAction() { _form.ChangeFonts(); return true; }
        public void Init(MainForm form) { _form = form; }
        public bool NeedShow() { return _form != null; }
    }
}
