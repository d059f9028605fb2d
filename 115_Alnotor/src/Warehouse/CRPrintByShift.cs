/*
 * Declares the configuration of a POS action that prints a shift report for a range of shifts.
 * Every member is a field exposed through a plain get/set property, with no validation or
 * behaviour of its own. Editors and converters are named by assembly-qualified strings, so the
 * design assembly is resolved by name at design time instead of being referenced here. The class
 * has no access modifier, so it is internal to its assembly.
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
    [ml_DisplayTypeName("BMG4xA-844", "POS printing: shift report")]
    [ml_DisplayGroup("BMG4ow-839", "POS")]
    class CRPrintByShift : Alnotor.Warehouse.Action
    {
        /// <summary>
        /// Both flags start false, so FullReport and BySectionOrShift read false until the designer
        /// sets them.
        /// </summary>
        private bool fullReport = false;
        private bool bySectionOrShift = false;

        /// <summary>
        /// The error transitions are stored as plain strings, and the empty default leaves each one
        /// unset. All three error properties share the same action-reference editor and converter
        /// pair.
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

        /// <summary>
        /// Register and RegisterSettings are free text edited with the string editor, and they
        /// start empty rather than null.
        /// </summary>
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


        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool FullReport
        {
            get { return fullReport; }
            set { fullReport = value; }
        }

        [TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
        public bool BySectionOrShift
        {
            get { return bySectionOrShift; }
            set { bySectionOrShift = value; }
        }


        /// <summary>
        /// Unlike the other strings in this class, shiftFrom and shiftTo have no initializer.
        /// ShiftFrom and ShiftTo therefore return null until assigned, so code reading them must
        /// handle null as well as empty. Nothing here parses or orders the two bounds.
        /// </summary>
        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ShiftFrom
        {
            get { return shiftFrom; }
            set { shiftFrom = value; }
        }			
		string shiftFrom;


        [Editor("Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(UITypeEditor))]
        public string ShiftTo
        {
            get { return shiftTo; }
            set { shiftTo = value; }
        }
        string shiftTo;

	}
}
