/*
 * Holds the data an Action subclass carries for printing an X report: three error message texts,
 * the Register and RegisterSettings strings, a NeedPrint flag and the ReportData string. Each one
 * is a plain read-write property over a private field, with no validation and no logic between
 * them.
 */
namespace Alnotor.Warehouse
{
    using Alnotor.Common;
    using System.Runtime.InteropServices;
    /// <summary>
    /// Marking the class ComVisible(false) keeps it hidden from COM clients, even where the
    /// assembly itself is exposed to COM.
    /// </summary>
    [ComVisibleAttribute(false)]
    class CRPrintXReport : Action
    {
        #region properties
        #region enteredState
        string errorDirection = "";
        public string ErrorDirection
        {
            get { return errorDirection; }
            set { errorDirection = value; }
        }

        string errorCRNotSelected = "";
        public string ErrorCRNotSelected
        {
            get { return errorCRNotSelected; }
            set { errorCRNotSelected = value; }
        }

        string errorCRSettingsNotSelected = "";
        public string ErrorCRSettingsNotSelected
        {
            get { return errorCRSettingsNotSelected; }
            set { errorCRSettingsNotSelected = value; }
        }

        string register = "";
        public string Register
        {
            get { return register; }
            set { register = value; }
        }

        string registerSettings = "";
        public string RegisterSettings
        {
            get { return registerSettings; }
            set { registerSettings = value; }
        }

        /// <summary>
        /// NeedPrint is the only field that does not start as an empty string; it starts as true.
        /// </summary>
        bool needPrint = true;
        public bool NeedPrint
        {
            get { return needPrint; }
            set { needPrint = value; }
        }

        string reportData = "";
        public string ReportData
        {
            get { return reportData; }
            set { reportData = value; }
        }
        #endregion
        #endregion
    }
}
