/*
 * Lists the components of set products as rows with Parent, GTIN and Quantity fields. The product
 * info comes from the connector service for one or many GTINs, and only products flagged as sets
 * add rows.
 */
using System.Collections.Generic;

using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПолучитьСоставНабора")]
    class InvokeGetSetComposition : InvokeCommon
    {
        [InvokeProperty(Name = "Data", Required = true,
         PropertyType = InvokePropertyType.Result,
         Discription = "Пул марок")]
        public RowCollection Data { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            // Data is reset on every call, so it is empty rather than null when none of the
            // products is a set.
            Data = new();
            List<ProductInfo> products = new List<ProductInfo>();
            if (args.Contains("GTINs"))
            {
                var GTINs = MarcyroniaConnector.DocumentConverter.GetGTINs(args);
                products = MarcyroniaConnector.Service.GetProductInfo(GTINs);
            }
            else
            {
                var GTIN = MarcyroniaConnector.DocumentConverter.GetGTIN(args);
                // The single product is added to the same list so that the loop below handles both
                // branches.
                products.Add(MarcyroniaConnector.Service.GetProductInfo(GTIN));
            }

            foreach (var product in products)
            {
                // Products that are not sets are skipped, and so are sets whose component list is
                // null or empty.
                if(product.IsSet && product.SetGtin != null && product.SetGtin.Count > 0)
                {
                    foreach(var setGtin in product.SetGtin)
                    {
                        // Each component becomes one row; for example, a set with two components
                        // yields two rows that both have the set's GTIN as Parent.
                        Row row = new Row();
                        row.SetField("Parent", product.GTIN);
                        row.SetField("GTIN", setGtin.GTIN); 
                        row.SetField("Quantity", setGtin.Quantity);
                        Data.Add(row);
                    }
                }
            }
        }
    }
}
