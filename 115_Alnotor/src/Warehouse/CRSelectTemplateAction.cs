/*
 * Declares a public visual POS action that stores a welcome text, a register name, the selected
 * cash register and a transition for when no register is selected. It has no behaviour beyond
 * holding these values.
 */
using MultiLang;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [ml_DisplayTypeName("BMG44Q-849", "POS: settings")]
    [ml_DisplayGroup("BMG4ow-839", "POS")]
    public class CRSelectTemplateAction : VisualAction
    {
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }
        /// <summary>
        /// The default prompt comes from TR.Translate, called with a key and English text. It runs
        /// each time an instance is constructed, because it is an instance field initializer.
        /// </summary>
        string welcomeText = TR.Translate("AZA2mQ-28", "Customization:");


        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string Register
        {
            get { return register; }
            set { register = value; }
        }
        string register = "";

        [Editor("Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string SelectedCashRegister
        {
            get { return selectedCashRegister; }
            set { selectedCashRegister = value; }
        }
        /// <summary>
        /// The default is the literal text {SelectedCashRegister} in braces, edited with the
        /// non-editable text editor. Nothing in this class replaces the braces with a value.
        /// </summary>
        string selectedCashRegister = "{SelectedCashRegister}";

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRNotSelected
        {
            get { return errorCRNotSelected; }
            set { errorCRNotSelected = value; }
        }
        string errorCRNotSelected = "";
    }
}
