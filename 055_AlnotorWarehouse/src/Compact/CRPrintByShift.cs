/*
 * Holds settings for a shift-based print action and exposes them to COM clients through plain
 * get/set properties with no checks or side effects. The first group holds the texts of three
 * error messages and two register values. The second group holds two report flags and a shift
 * range.
 */
using System;
using System.Windows.Forms;




namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// AutoDual generates a class interface whose layout follows member order, so reordering or
    /// inserting public members changes what early-bound COM clients see.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.Guid("A955EDB7-7067-4649-8872-DACAF1122523")]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.CRPrintByShift")]
    class CRPrintByShift : Action
    {
        /// <summary>
        /// These five strings start as empty strings rather than null, so callers reading them
        /// before any set get "".
        /// </summary>
        string errorDirection = "";
        string errorCRNotSelected = "";
        string errorCRSettingsNotSelected = "";
        string register = "";
        string registerSettings = "";

        public string ErrorDirection
        {
            get { return errorDirection; }
            set { errorDirection = value; }
        }

        public string ErrorCRNotSelected
        {
            get { return errorCRNotSelected; }
            set { errorCRNotSelected = value; }
        }

        public string ErrorCRSettingsNotSelected
        {
            get { return errorCRSettingsNotSelected; }
            set { errorCRSettingsNotSelected = value; }
        }

        public string Register
        {
            get { return register; }
            set { register = value; }
        }

        public string RegisterSettings
        {
            get { return registerSettings; }
            set { registerSettings = value; }
        }


        /// <summary>
        /// These fields have no initializers, so the flags start false and ShiftFrom and ShiftTo
        /// start null.
        /// </summary>
        bool fullReport;
        bool bySectionOrShift;
        /// <summary>
        /// The shift bounds are kept as raw strings; nothing here parses them or checks that
        /// ShiftFrom comes before ShiftTo.
        /// </summary>
        string shiftFrom;
        string shiftTo;

        public bool FullReport
        {
            get { return fullReport; }
            set { fullReport = value; }
        }

        public bool BySectionOrShift
        {
            get { return bySectionOrShift; }
            set { bySectionOrShift = value; }
        }

        public string ShiftFrom
        {
            get { return shiftFrom; }
            set { shiftFrom = value; }
        }

        public string ShiftTo
        {
            get { return shiftTo; }
            set { shiftTo = value; }
        }
    }
}
