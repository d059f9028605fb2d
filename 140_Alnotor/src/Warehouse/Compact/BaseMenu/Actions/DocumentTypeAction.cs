/*
 * Menu action that looks up a document type by DocumentTypeName and hands it to
 * MainForm.ProcessDocuments. It is shown only after Init and only when a name is set.
 */
namespace Alnotor.Warehouse.Compact.BaseMenu.Actions {
    public class DocumentTypeAction : IMainFormAction {
        private MainForm _form;

        public string ActionName { get; set; }
        public string IconColor { get; set; }
        public string Icon { get; set; }
        public string DocumentTypeName { get; set; }

        public bool DoAction() {
            // This returns false only here. An unknown type name still returns true and does
            // nothing.
            if (_form == null || string.IsNullOrEmpty(DocumentTypeName)) {
                return false;
            }
            var dt = Alnotor.Warehouse.Environment.DocumentTypes.FindByName(DocumentTypeName);
            if (dt != null) {
                // Names starting with "#clinternal", such as the default menu's
                // "#clinternal_AboutApp", clear Formatter.IsDemo before processing.
                if (dt.Name.StartsWith("#clinternal")) CompactForms.Formatter.IsDemo = false;
                _form.ProcessDocuments(dt);
            }
            return true;
        }

        public void Init(MainForm form) { _form = form; }

        public bool NeedShow() { return !string.IsNullOrEmpty(DocumentTypeName) && _form != null; }
    }
}
