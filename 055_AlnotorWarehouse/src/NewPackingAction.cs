/*
 * Holds the settings of a visual action about a new packing: the scan prompt, the not-found
 * message, a default packing name and quantity, the session variable for the product, and a
 * selection list format. It holds only properties and no behaviour. The prompt and error texts
 * have Russian defaults, and the selection format defaults to an empty string.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Execution;
using Alnotor.Warehouse.Managers;

namespace Alnotor.Warehouse
{
    [Guid("b5857bd0-f1d3-4d24-9768-36451f62c4b3")]
    [ProgId("Alnotor.Warehouse.NewPackingAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NewPackingAction : VisualAction
    {
        private string welcomeText = "Отсканируйте базовый штрихкод товара:";
        private string notFoundErrorText = "товар не найден";
        /// <summary>
        /// These two defaults are public fields as well as properties, so code can set them either
        /// way; both paths share the same storage.
        /// </summary>
        public string defaultPackingName = "шт";
        public double defaultQuantity = 1;
        private string productSessionVariable;
        /// <summary>
        /// Starts false; UseDefaultParams is its only accessor here.
        /// </summary>
        private bool useDefaultParams = false;
        private string selectionListFormat = "";

        public NewPackingAction() : base()
        {
        }

        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        public string NotFoundErrorText
        {
            get { return notFoundErrorText; }
            set { notFoundErrorText = value; }
        }

        public string DefaultPackingName
        {
            get { return defaultPackingName; }
            set { defaultPackingName = value; }
        }

        public double DefaultQuantity
        {
            get { return defaultQuantity; }
            set { defaultQuantity = value; }
        }

        public bool UseDefaultParams
        {
            get { return useDefaultParams; }
            set { useDefaultParams = value; }
        }

        public string ProductSessionVariable
        {
            get { return productSessionVariable; }
            set { productSessionVariable = value; }
        }

        public string SelectionListFormat
        {
            get { return selectionListFormat; }
            set { selectionListFormat = value; }
        }


    }
}
