/*
 * Builds an expression string that tests whether the collection given by DocumentItems, after
 * RemoveBrackets from the base class, contains SelectedProduct.Product.
 */
using System;
using System.Runtime.InteropServices;
namespace Alnotor.Warehouse
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("75B59655-FFCF-4129-9DDB-111781B8303D")]
    [ProgId("Alnotor.Warehouse.NewProductCondition")]
    [Alnotor.Warehouse.Design.DisplayTypeName("Условие нового товара")]
    public class NewProductCondition : Condition
	{
        /// <summary>
        /// This default applies until the setter replaces it. An empty value still yields the
        /// .Contains call.
        /// </summary>
        private string documentItems = "{Document.DeclaredItems}";

        public NewProductCondition()
        {
        }

        public string DocumentItems
        {
            get
            {
                return documentItems;
            }
            set
            {
                documentItems = value;
            }
        }

        public override string ToString()
        {
            string str = RemoveBrackets(documentItems) + ".Contains(SelectedProduct.Product)";
            return str;
        }
    }
}
