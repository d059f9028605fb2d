/*
 * Declares the settings of a POS action that prints shift results for a single shift, named by
 * ShiftNumber. It carries the same error transitions and register fields as the shift-range report
 * action. All members are string fields behind plain properties with empty defaults, and nothing
 * is checked or computed here. Having no access modifier, the class is internal to its assembly.
 */
using System;
using System.Resources;
using Alnotor.Warehouse.Design;
using System.ComponentModel;
using System.Drawing.Design;
using Alnotor.CompactForms;
using MultiLang;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	/// <summary>Action печати кассового отчета по смене</summary>

    [ComVisible(false)]
    [ml_DisplayTypeName("BMG41w-846", "POS printing: shift results")]
    [ml_DisplayGroup("BMG4ow-839", "POS")]
    class CRPrintShiftTotal : Alnotor.Warehouse.Action
    {
        /// <summary>
        /// An error transition is chosen with the action-reference editor and kept as a string, and
        /// an empty value leaves it unset.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorDirection
        {
            get { return errorDirection; }
            set { errorDirection = value; }
        }
        string errorDirection = "";

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRNotSelected
        {
            get { return errorCRNotSelected; }
            set { errorCRNotSelected = value; }
        }
        string errorCRNotSelected = "";

        [Editor("Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        [TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
        public string ErrorCRSettingsNotSelected
        {
            get { return errorCRSettingsNotSelected; }
            set { errorCRSettingsNotSelected = value; }
        }
        string errorCRSettingsNotSelected = "";

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string Register
        {
            get { return register; }
            set { register = value; }
        }
        string register = "";

        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string RegisterSettings
        {
            get { return registerSettings; }
            set { registerSettings = value; }
        }
        string registerSettings = "";

        /// <summary>
        /// ShiftNumber is kept as text rather than a number, and no parsing happens in this class.
        /// It starts as an empty string, not null.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ShiftNumber
        {
            get { return shiftNumber; }
            set { shiftNumber = value; }
        }
        string shiftNumber = "";


	}
}
