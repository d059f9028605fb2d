#pragma warning disable 618
using System;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Action that shows some text in popup window for some seconds and goes to NextDirection
    /// </summary>

    [System.Runtime.InteropServices.GuidAttribute("b5857bd0-f1d3-4d24-9768-36451f62c4b6")]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.BaloonAction")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class BaloonAction : Action
    {
        #region Private fields
        private bool isError;
        private string text = "";
        /// <summary>
        /// Display time in seconds; defaults to 3.
        /// </summary>
        private int seconds = 3;
        #endregion //--Private fields

        #region Ctors

        public BaloonAction() { }

        #endregion //--Ctors

        #region Public properties

        /// <summary>
        /// Text of message
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Seconds to show message
        /// </summary>
        public int Seconds
        {
            get { return seconds; }
            set { seconds = value; }
        }

        /// <summary>
        /// Сообщение об ошибке
        /// </summary>
        public bool IsError
        {
            get
            {
                return isError;
            }
            set
            {
                isError = value;
            }
        }

        #endregion //--Public properties
    }
}
