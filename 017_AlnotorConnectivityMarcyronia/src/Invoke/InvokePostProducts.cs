/*
 * Posts new products to the product feed through the connector service and returns the converted
 * feed records as FeedInfo. The product list comes from the arguments, and an optional SupplierKey
 * goes along with it. An empty request or an empty response raises an exception, and in that case
 * Data is not set.
 */
using System.Collections.Generic;

using Alnotor.Connectivity.Marcyronia;
using Alnotor.Connectivity.Marcyronia.Invoke;
using Alnotor.Marcyronia.TrueApiService;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ДобавитьТовар")]
    public class InvokePostProducts : InvokeCommon
    {
        [InvokeProperty(Name = "FeedInfo", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Информация о фидах")]
        public object Data { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            // An empty string is used when the SupplierKey argument is missing.
            string SupplierKey = "";
            if (args.Contains("SupplierKey"))
            {
                SupplierKey = args.GetString("SupplierKey");
            }
            var nkFeedProductPosts = MarcyroniaConnector.DocumentConverter.GetProductNK(args);
            // A null or empty product list throws here, before any service call is made.
            if (nkFeedProductPosts == null || nkFeedProductPosts.Count <= 0)
            {
                throw new System.ArgumentException("No goods received from request to TrueAPI");
            }
            List<NK_FEED> nK_FEEDs = MarcyroniaConnector.Service.PostProductsFeedNK(nkFeedProductPosts, SupplierKey);
            // A null or empty reply from the service throws, so Data stays unset on that path.
            if (nK_FEEDs == null || nK_FEEDs.Count <= 0)
            {
                throw new System.ArgumentException("No feeds received from request to TrueAPI");
            }
            Data = Convertor.Instance.ConvertCollection(nK_FEEDs);
        }
    }
}
