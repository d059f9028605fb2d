/*
 * Stores the settings of a shift-closing step for a cash register: whether to close the shift
 * automatically, the register and its settings, a Z report string, and three references to other
 * actions named for error cases. Like the cash register action, it is a plain set of properties
 * with designer attributes and no behaviour of its own.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [MultiLang.ml_DisplayTypeName("BMG4sA-841", "POS: shift closing")]
    [MultiLang.ml_DisplayGroup("BMG4ow-839", "POS")]
    class CRCloseShiftAction : Action
    {
        /// <summary>
        /// Defaults to false and is shown through the Boolean converter in the designer.
        /// </summary>
        private bool autoCloseShift;
        /// <summary>
        /// This is the only string field without an initializer, so DataZReport returns null until
        /// set. The other strings here start as "".
        /// </summary>
        private string dataZReport;
        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";
        /// <summary>
        /// All defaults come from the field initializers; the constructor adds nothing.
        /// </summary>
        public CRCloseShiftAction()
        {

        }

        [System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool AutoCloseShift { get { return autoCloseShift; } set { autoCloseShift = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection { get { return errorDirection; } set { errorDirection = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRNotSelected { get { return errorCRNotSelected; } set { errorCRNotSelected = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRSettingsNotSelected { get { return errorCRSettingsNotSelected; } set { errorCRSettingsNotSelected = value; } }

        /// <summary>
        /// Unlike in the cash register action, Register and RegisterSettings here are edited with
        /// the string editor.
        /// </summary>
        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Register { get { return register; } set { register = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string RegisterSettings { get { return registerSettings; } set { registerSettings = value; } }

        /// <summary>
        /// Carries no editor or converter attribute, so the designer edits it as a plain string.
        /// </summary>
        public string DataZReport { get { return dataZReport; } set { dataZReport = value; } }

    }
}
