using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// COM clients create this class through the fixed Guid and ProgId, so changing either breaks
    /// existing registrations and callers.
    /// </summary>
    [Guid("9FBCFDB2-C5C6-4905-A23A-27428CD80914"), ProgId("Alnotor.Warehouse.AdministratorSettings")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AdministratorSettings
    {

        /// <summary>
        /// Every flag starts true, so a new instance shows all sections until a client turns some
        /// off.
        /// </summary>
        private bool showEnvrSettings = true;
        /// <summary>
        /// Показывает только настройки энвара. Если False, то все остальные настройки в Administator должны быть True.
        /// </summary>
        public bool ShowEnvrSettings
        {
            get { return showEnvrSettings; }
            set { showEnvrSettings = value; }
        }

        private bool showDocuments = true;
        /// <summary>
        /// Display of the documents node, set the same way as the other section flags.
        /// </summary>
        public bool ShowDocuments
        {
            get { return showDocuments; }
            set { showDocuments = value; }
        }

        private bool showWarehouses = true;
        /// <summary>
        /// Отображение узла "Склады и расположения".
        /// </summary>
        public bool ShowWarehouses
        {
            get { return showWarehouses; }
            set { showWarehouses = value; }
        }

        private bool showUsers = true;
        /// <summary>
        /// Отображение узла "Пользователи".
        /// </summary>
        public bool ShowUsers
        {
            get { return showUsers; }
            set { showUsers = value; }
        }

        private bool showClassifiers = true;
        /// <summary>
        /// Отображение узла "Классификаторы".
        /// </summary>
        public bool ShowClassifiers
        {
            get { return showClassifiers; }
            set { showClassifiers = value; }
        }

        private bool showPallets = true;
        /// <summary>
        /// Отображение узла "Палеты".
        /// </summary>
        public bool ShowPallets
        {
            get { return showPallets; }
            set { showPallets = value; }
        }

        private bool showPrinters = true;
        /// <summary>
        /// Отображение узла "Принтеры".
        /// </summary>
        public bool ShowPrinters
        {
            get { return showPrinters; }
            set { showPrinters = value; }
        }

        private bool showLabels = true;
        /// <summary>
        /// Отображение узла "Этикетки".
        /// </summary>
        public bool ShowLabels
        {
            get { return showLabels; }
            set { showLabels = value; }
        }

        private bool showConnectors = true;
        /// <summary>
        /// Отображение узла "Коннекторы".
        /// </summary>
        public bool ShowConnectors
        {
            get { return showConnectors; }
            set { showConnectors = value; }
        }
    }
}
