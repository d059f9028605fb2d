using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// One of compare types.
    /// </summary>
    public enum CompareType {Equals, NotEquals, More, MoreOrEquals, Less, LessOrEquals}
    
    /// <summary>
    /// This class describes a screen to select classifier value and take a reason.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("B5857BD0-F1D3-4d24-9768-36451F62C4B0"),
    ProgId("Alnotor.Warehouse.ClassificatorUsingAction")]
    public class ClassificatorUsingAction : VisualAction
    {
        /// <summary>
        /// Default texts come from localization resources keyed by this file's path, so they follow
        /// the resource set, not a literal here.
        /// </summary>
        private string welcomeText = LocalizationResources.GetString("ZalvaVik\\Actions\\ClassificatorUsingAction.cs:25");
        private string notFoundErrorText = LocalizationResources.GetString("ZalvaVik\\Actions\\ClassificatorUsingAction.cs:39");
        /// <summary>
        /// Starts as an empty string rather than null; the setter accepts any value, including
        /// null, without checking.
        /// </summary>
        private string typeId = "";
        /// <summary>
        /// All four targets start false, so by default the classifier is set for nothing until a
        /// flag is turned on.
        /// </summary>
        private bool setForProduct = false;
        private bool setForFirstStorage = false;
        private bool setForSecondStorage = false;
        private bool setForDocument = false;

        /// <summary>
        /// Deault constructor.
        /// </summary>
        public ClassificatorUsingAction()
            : base()
        {
        }

        /// <summary>
        /// Text that is displayed according the fill order.
        /// </summary>
        public string WelcomeText
        {
            get
            {
                return welcomeText;
            }
            // The setter stores the value unchecked, so null or empty text is kept as given.
            set
            {
                welcomeText = value;
            }
        }

        /// <summary>
        /// Error message text displayed when search is not found types in database.
        /// </summary>
        public string NotFoundErrorText
        {
            get
            {
                return notFoundErrorText;
            }
            set
            {
                notFoundErrorText = value;
            }
        }

        /// <summary>
        /// Classifier type ID.
        /// </summary>
        public string TypeId
        {
            get
            {
                return typeId;
            }
            set
            {
                typeId = value;
            }
        }

        /// <summary>
        /// if true classifier is set for product.
        /// </summary>
        public bool SetForProduct
        {
            get
            {
                return setForProduct;
            }
            // The four target flags are independent; any number of them may be true together, and
            // no setter clears the others.
            set
            {
                setForProduct = value;
            }
        }

        /// <summary>
        /// if true classifier is set for first storage.
        /// </summary>
        public bool SetForFirstStorage
        {
            get
            {
                return setForFirstStorage;
            }
            set
            {
                setForFirstStorage = value;
            }
        }

        /// <summary>
        /// if true classifier is set for second storage.
        /// </summary>
        public bool SetForSecondStorage
        {
            get
            {
                return setForSecondStorage;
            }
            set
            {
                setForSecondStorage = value;
            }
        }

        /// <summary>
        /// if true classifier is set for document.
        /// </summary>
        public bool SetForDocument
        {
            get
            {
                return setForDocument;
            }
            set
            {
                setForDocument = value;
            }
        }
    }
}
