/*
 * Holds the settings of a visual action about a new product: the scan prompt, the not-found
 * message, and default packing name, quantity and units. It also holds a flag for using those
 * defaults. It holds only properties and no behaviour. The text defaults are Russian strings, the
 * default quantity is 1, and the flag starts false.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Execution;
using Alnotor.Warehouse.Managers;

namespace Alnotor.Warehouse
{
    [Guid("C634844E-B59D-45a0-A4B3-F48C335B9A36")]
    [ProgId("Alnotor.Warehouse.NewProductAction")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NewProductAction : VisualAction
    {
        private string welcomeText = "Отсканируйте базовый штрихкод товара:";
        private string notFoundErrorText = "товар не найден";
        /// <summary>
        /// The three defaults are public fields as well as properties, so code can set them
        /// directly or through the property with the same effect.
        /// </summary>
        public string defaultPackingName = "шт";
        public double defaultQuantity = 1;
        public string defaultUnits = "шт";
        private bool useDefaultParams = false;


        public NewProductAction() : base()
        {
        }

        //Сообщение при приглашении сканирования
        public string WelcomeText
        {
            get { return welcomeText; }
            set { welcomeText = value; }
        }

        //Сообщение при не найденном товаре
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

        public string DefaultUnits
        {
            get { return defaultUnits; }
            set { defaultUnits = value; }
        }

        public bool UseDefaultParams
        {
            get { return useDefaultParams; }
            set { useDefaultParams = value; }
        }

        
    }
}
