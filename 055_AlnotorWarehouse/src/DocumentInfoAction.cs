using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// This class describes appearance of 'Document info' screen.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("B5857BD0-F1D3-4d24-9768-36451F62C4A3"),
    ProgId("Alnotor.Warehouse.DocumentInfoAction")]
    public class DocumentInfoAction: VisualAction
    {
        /// <summary>
        /// The default comes from the localization resources, so the initial text follows the
        /// resource lookup rather than a literal in this file.
        /// </summary>
        private string exitButtonText = LocalizationResources.GetString("ZalvaVik\\Actions\\DocumentInfoAction.cs:24");
        /// <summary>
        /// Every filter flag starts false, so a freshly constructed screen applies no storage or
        /// pending-item filtering until a setter turns it on.
        /// </summary>
        private bool filterByFirstStorage = false;
        private bool filterBySecondStorage = false;
        private bool showCurrent = false;
        private bool openContent = false;
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public DocumentInfoAction()
            : base()
        {
        }

        /// <summary>
        /// Text for 'Exit' button.
        /// </summary>
        private string ExitButtonText
        {
            // This property is private, so COM and script callers reach the exit text only through
            // the field default; nothing outside this class can change it.
            get
            {
                return exitButtonText;
            }
            set
            {
                exitButtonText = value;
            }
        }

        /// <summary>
        /// Filtering of operations by first storage.
        /// </summary>
        public bool FilterByFirstStorage
        {
            get
            {
                return filterByFirstStorage;
            }
            // The two storage filters are independent flags; both may be true at once, and the
            // setter keeps no rule between them.
            set
            {
                filterByFirstStorage = value;
            }
        }

        /// <summary>
        /// Filtering of operations by second storage.
        /// </summary>
        public bool FilterBySecondStorage
        {
            get
            {
                return filterBySecondStorage;
            }
            set
            {
                filterBySecondStorage = value;
            }
        }

        /// <summary>
        /// Filtering of operations where not all operations had been performed.
        /// </summary>
        public bool ShowCurrentItems
        {
            get
            {
                return showCurrent;
            }
            // The public name ShowCurrentItems is backed by the field showCurrent; a rename must
            // keep the public name for COM clients.
            set
            {
                showCurrent = value;
            }
        }

        /// <summary>
        /// Open porduct structure if a product has only one code.
        /// </summary>
        public bool OpenContent
        {
            get
            {
                return openContent;
            }
            set
            {
                openContent = value;
            }
        }
    }
}
