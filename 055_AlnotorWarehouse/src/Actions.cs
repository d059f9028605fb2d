/*
 * Declares settings objects for three script actions: a Bluetooth device picker, a storage-cell
 * scan form and a session-clearing step. The first two only carry configurable texts and flags
 * with defaults. ClearSessionAction also runs synchronously: it clears the whole ActionSession or
 * removes the listed keys, then continues to NextDirection in the normal state.
 */
#pragma warning disable 618
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Alnotor.Warehouse
{
    public class BluetoothSelectAction : VisualAction
    {
        /// <summary>
        /// SelectedDeviceKey defaults to "{SelectedDevice}", which uses the same brace form that
        /// ActionSession strips from variable names. DevicePredicate starts empty and
        /// BindAfterSelected starts true.
        /// </summary>
        public BluetoothSelectAction()
        {
            this.SearchDevicesMessage = "...поиск устройств...";
            this.WelcomeText = "Выберите устройство:";
            this.ButtonText = "Обновить";
            this.SelectedDeviceKey = "{SelectedDevice}";
            this.DevicePredicate = "";
            this.BindAfterSelected = true;
        }

        public string SearchDevicesMessage { get; set; }
       
        public string WelcomeText { get; set; }
      
        //text of button to search bluetooth devices
        public string ButtonText { get; set; }

        public string SelectedDeviceKey { get; set; }

        //Expression to select only some devices that will be enumerated. 
        public string DevicePredicate { get; set; }

        public bool BindAfterSelected { get; set; }
    }



    /// <summary>
    /// Представляет форму выбора ячейки
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("b5857bd0-f1d3-4d24-9768-36451f62c4a0")]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.CellSelectAction")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class CellSelectAction : VisualAction
    {
        /// <summary>
        /// Конструктор действия для выбора ячеек. 
        /// </summary>
        public CellSelectAction() { }

        /// <summary>
        /// Both selection flags start true, while checkInDocument and setForBuffer start false. The
        /// direction strings start empty.
        /// </summary>
        private StorageType selectingStorage;
        private bool checkInDocument;
        private bool setForBuffer;
        private string welcomeText = "Отсканируйте штрихкод ячейки:";
        private string notExistedCellErrorText = "неверный код ячейки";
        private string notFoundInDocErrorText = "нет в задании";
        private string selectionText = "Выбрана ";
        private bool canSelectCell = true;
        private bool canSelectPallet = true;
        private string sucsessSelectCellDirection = "";
        private string notFoundInDocErrorDirection = "";

        /// <summary>
        /// Приветствественный текст
        /// </summary>
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        /// <summary>
        /// Текст в случае отсутствия ячейки
        /// </summary>
        public string NotExistedCellErrorText
        {
            get { return notExistedCellErrorText; }
            set { notExistedCellErrorText = value; }
        }

        /// <summary>
        /// Текст в случае отсутствия информации об этой ячейке в документе
        /// </summary>
        public string NotFoundInDocErrorText
        {
            get { return notFoundInDocErrorText; }
            set { notFoundInDocErrorText = value; }
        }

        public StorageType SelectingStorage
        {
            get { return selectingStorage; }
            set { selectingStorage = value; }
        }

        public string SelectionText
        {
            get { return selectionText; }
            set { selectionText = value; }
        }
        public bool CheckInDocument
        {
            get { return checkInDocument; }
            set { checkInDocument = value; }
        }

        public bool SetForBuffer
        {
            get { return setForBuffer; }
            set { setForBuffer = value; }
        }

        public bool CanSelectCell
        {
            get { return canSelectCell; }
            set { canSelectCell = value; }
        }

        public bool CanSelectPallet
        {
            get { return canSelectPallet; }
            set { canSelectPallet = value; }
        }

        public string SucsessSelectCellDirection
        {
            get { return sucsessSelectCellDirection; }
            set { sucsessSelectCellDirection = value; }
        }

        public string NotFoundInDocErrorDirection
        {
            get { return notFoundInDocErrorDirection; }
            set { notFoundInDocErrorDirection = value; }
        }

    }

    /// <summary>
    /// Representes action which clears Session
    /// </summary>

    [System.Runtime.InteropServices.GuidAttribute("b5857bd0-f1d3-4d24-9768-36451f62c4b4")]
    [System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.ClearSessionAction")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ClearSessionAction : Action, Alnotor.Execution.ISynchronousAction
    {
        #region Private fields
        /// <summary>
        /// With the defaults, All is false and the key list is empty, so Begin removes nothing.
        /// </summary>
        private bool all = false;
        private StringCollection keyNames = new StringCollection();
        #endregion //--Private fields

        #region Ctors

        public ClearSessionAction() { }

        #endregion //--Ctors

        #region Public properties

        public bool All
        {
            get { return all; }
            set { all = value; }
        }

        /// <summary>
        /// Read-only property: callers add names to the existing collection rather than replacing
        /// it.
        /// </summary>
        public StringCollection KeyNames
        {
            get { return keyNames; }
        }

        #endregion //--Public properties

        #region ISynchronousAction Members

        /// <summary>
        /// When All is set, every session value is wiped through ClearSession. Otherwise each
        /// listed name has its braces and surrounding blanks removed before removal, so " {Qty} "
        /// removes "Qty". Each removal raises the session's change notifications.
        /// </summary>
        public Alnotor.Execution.ActionResult Begin(ActionSession session, Alnotor.Execution.SimpleApplication parentApp)
        {
            if (all == true)
                session.ClearSession();
            else
            {
                foreach (string name in keyNames)
                {
                    string name1 = name.Replace("{", "");
                    name1 = name1.Replace("}", "");
                    name1 = name1.Trim();
                    // The guard compares the stripped name, so "{GlobalVars}" is kept; a different
                    // letter case is still removed.
                    if (name1 != "GlobalVars")
                        session.Remove(name1);
                }
            }

            // The result is the same whichever path ran: NextDirection with the normal state and
            // an empty message.
            return new Alnotor.Execution.ActionResult(NextDirection, Alnotor.Execution.ApplicationState.Normal, "");
        }

        #endregion //--ISynchronousAction Members
    }
}
