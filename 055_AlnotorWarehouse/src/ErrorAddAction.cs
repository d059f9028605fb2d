using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// This class describes a screen to input error quantities.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("B5857BD0-F1D3-4d24-9768-36451F62C4B1"),
    ProgId("Alnotor.Warehouse.ErrorAddAction")]
    public class ErrorAddAction : VisualAction
    {
        /// <summary>
        /// Both texts start from localization resources, keyed by this file's path, so their
        /// defaults change with the resource set.
        /// </summary>
        private string welcomeText = LocalizationResources.GetString("ZalvaVik\\Actions\\ErrorAddAction.cs:26");
        private string notFoundErrorText = LocalizationResources.GetString("ZalvaVik\\Actions\\ErrorAddAction.cs:40");
        private bool automatic = false;
        /// <summary>
        /// Starts as an empty string, not null, so a reader of the default can compare it without a
        /// null check.
        /// </summary>
        private string autoErrorId = "";

        /// <summary>
        /// The class uses AutoDual with a fixed Guid and ProgId, so the public member order and
        /// names form the COM interface; reordering or renaming members changes it.
        /// </summary>
        public ErrorAddAction()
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
            set
            {
                welcomeText = value;
            }
        }

        /// <summary>
        /// Error message text displayed when there is the barcode is not found in database.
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
        /// Description for automatic selection of error from errors list
        /// </summary>
        public bool Automatic
        {
            get
            {
                return automatic;
            }
            // Automatic and AutoErrorId are stored separately; setting one never changes the
            // other, and no check ties a non-empty id to Automatic being true.
            set
            {
                automatic = value;
            }
        }

        /// <summary>
        /// Description for automatic selection of error from errors list
        /// </summary>
        public string AutoErrorId
        {
            get
            {
                return autoErrorId;
            }
            set
            {
                autoErrorId = value;
            }
        }
    }
}
