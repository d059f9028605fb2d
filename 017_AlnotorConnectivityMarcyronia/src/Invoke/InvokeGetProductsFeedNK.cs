/*
 * Fetches product feed records for one or many GTINs from the connector service and returns them
 * as the converted ProductsInfo output. The SubAccount flag is passed along unchanged, and both
 * branches call the same list-based service method.
 */
using System.Collections.Generic;

using Alnotor.Connectivity.Marcyronia;
using Alnotor.Connectivity.Marcyronia.Invoke;
using Alnotor.Marcyronia.TrueApiService;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "Продукт")]
    public class InvokeGetProductsFeedNK : InvokeCommon
    {
        [InvokeProperty(Name = "ProductsInfo", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Информация о продукте")]
        public object Data { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            // This flag is read before the branch so that the list call and the single-GTIN call
            // both receive it.
            bool SubAccount = args.GetBool("SubAccount");
            if (args.Contains("GTINs"))
            {
                var GTINs = MarcyroniaConnector.DocumentConverter.GetGTINs(args);
                List<NK_FEED_PRODUCT> products = MarcyroniaConnector.Service.GetProductsFeedNK(GTINs, SubAccount);
                Data = Convertor.Instance.ConvertCollection(products);
            }
            else
            {
                var GTIN = MarcyroniaConnector.DocumentConverter.GetGTIN(args);
                // The single GTIN is wrapped in a one-element list to reuse the list service call,
                // so Data is a converted collection even when only one GTIN was asked for.
                List<string> gtinList = new List<string>();
                gtinList.Add(GTIN);
                List<NK_FEED_PRODUCT> products = MarcyroniaConnector.Service.GetProductsFeedNK(gtinList, SubAccount);
                Data = Convertor.Instance.ConvertCollection(products);
            }
        }
    }
}
