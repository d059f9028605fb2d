/*
 * Looks up product information by GTIN through the connector service and returns the converted
 * result as the ProductsInfo output. If the arguments contain "GTINs", the whole list goes to the
 * service in one call and comes back as a converted collection. Otherwise a single GTIN is read
 * and one converted product is returned.
 */
using System.Collections.Generic;

using Alnotor.Marcyronia.ISMP.ISMPModel;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПолучитьИнформациюТовар")]
    class InvokeGetProductInfo : InvokeCommon
    {
        [InvokeProperty(Name = "ProductsInfo", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Информация о продукте")]
        public object Data { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            // Only the presence of the "GTINs" key is checked here, so a call that carries both
            // keys always takes the list path.
            if (args.Contains("GTINs"))
            {
                var GTINs = MarcyroniaConnector.DocumentConverter.GetGTINs(args);
                List<ProductInfo> products = MarcyroniaConnector.Service.GetProductInfo(GTINs);
                Data = Convertor.Instance.ConvertCollection(products);
            }
            else
            {
                var GTIN = MarcyroniaConnector.DocumentConverter.GetGTIN(args);
                ProductInfo product = MarcyroniaConnector.Service.GetProductInfo(GTIN);
                Data = Convertor.Instance.Convert(product);
            }
        }
    }
}
