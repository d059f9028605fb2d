/*
 * Holds the designer settings of a cash register step: the operation type, a sum string, the
 * register and its settings, and three references to other actions named for error cases. The
 * class only stores these values; nothing in it reads or acts on them. Its attributes give it a
 * translated display name and place it in the POS group.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    [MultiLang.ml_DisplayTypeName("BMG4qg-840", "POS: cash register")]
    [MultiLang.ml_DisplayGroup("BMG4ow-839", "POS")]
    class CRCashboxAction : Action
    {
        /// <summary>
        /// No initializer, so a new action starts with the enum's zero value.
        /// </summary>
        private CBOperationType operationType;
        /// <summary>
        /// Every string field starts as an empty string rather than null, so the getters return ""
        /// until a value is set.
        /// </summary>
        private string operationSum = "";
        /// <summary>
        /// The three error fields use the action-reference editor and converter, so in the designer
        /// each holds a reference to another action picked there.
        /// </summary>
        private string errorDirection = "";
        private string errorCRNotSelected = "";
        private string errorCRSettingsNotSelected = "";
        private string register = "";
        private string registerSettings = "";

	    /// <summary>
	    /// All defaults come from the field initializers above; the constructor adds nothing.
	    /// </summary>
	    public CRCashboxAction()
        {

        }

        public CBOperationType OperationType { get { return operationType; } set { operationType = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string OperationSum { get { return operationSum; } set { operationSum = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection { get { return errorDirection; } set { errorDirection = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRNotSelected { get { return errorCRNotSelected; } set { errorCRNotSelected = value; } }

        [System.ComponentModel.Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor)),
        System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRSettingsNotSelected { get { return errorCRSettingsNotSelected; } set { errorCRSettingsNotSelected = value; } }

        public string Register { get { return register; } set { register = value; }}

        public string RegisterSettings { get { return registerSettings; } set { registerSettings = value; } }
    }
}
