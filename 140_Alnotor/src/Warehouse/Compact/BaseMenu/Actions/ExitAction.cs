/*
 * Menu action that builds a Back key-down event and passes it to MainForm.Form_KeyDown, so
 * choosing it follows the same path as pressing Back.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class ExitAction : IMainFormAction {
        private MainForm _main;

        public string ActionName { get; set; }
        public string IconColor { get; set; }
        public string Icon { get; set; }

        public bool DoAction() {
            var eventArgs = new global::Android.Views.View.KeyEventArgs(false, global::Android.Views.Keycode.Back, new global::Android.Views.KeyEvent(global::Android.Views.KeyEventActions.Down, global::Android.Views.Keycode.Back));
            _main.Form_KeyDown(eventArgs);
            return true;
        }

        /// <summary>
        /// Init must run before DoAction, because DoAction uses _main without a null check.
        /// </summary>
        public void Init(MainForm form) { _main = form; }

        public bool NeedShow() { return true; }
    }
}
