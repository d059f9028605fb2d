using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection.Attributes;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// Provides the object of diferential update
    /// </summary>
    [Guid("44159788-bb00-422e-8777-aa0ec52c4495")]
    [ComVisible(true)]
    [ProgId("Alnotor.Warehouse.ProductsUpdate")]
    #pragma warning disable 612
    [ClassInterface(ClassInterfaceType.AutoDual)]
    #pragma warning restore 612
    public class ProductsUpdate : BusinessObject
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public ProductsUpdate()
            : base()
        {

        }


        /// <summary>
        /// The collections have getters only. Callers fill the existing instances.
        /// </summary>
        private ProductCollection modifiedProducts = new ProductCollection();
        /// <summary>
        /// Collection of the modified products
        /// </summary>
        [DefaultValue("code: new Alnotor.Warehouse.ProductCollection()")]
        public ProductCollection ModifiedProducts
        {
            get
            {
                return modifiedProducts;
            }
        }

        /// <summary>
        /// IDs listed here are products to remove. Changed products go in ModifiedProducts instead.
        /// </summary>
        private StringCollection removedProductIds = new StringCollection();
        /// <summary>
        /// Collection of the product IDs must be removed
        /// </summary>
        public StringCollection RemovedProductIds
        {
            get
            {
                return removedProductIds;
            }
        }

        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string version = "";
        /// <summary>
        /// Identifier of the update for changes checking
        /// </summary>
        public string Version
        {
            get { return version; }
            set { version = value; }
        }
    }
}
