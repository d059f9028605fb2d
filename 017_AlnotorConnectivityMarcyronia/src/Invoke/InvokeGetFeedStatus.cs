/*
 * Queries the status of one feed by its FeedId, with an optional SupplierKey, and returns the
 * converted status as FeedInfo. A missing FeedId or a null answer from the service ends the call
 * with ArgumentException.
 */
using System;
using System.Linq;
using Alnotor.Log;
using Alnotor.Warehouse;
using Alnotor.Marcyronia.SUZ.SUZV3;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для получения статуса фида
    /// </summary>
    [InvokeMethod(Name = "СтатусФида")]
    public class InvokeGetFeedStatus : InvokeCommon
    {
        [InvokeProperty(Name = "FeedInfo", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Информация о фидах")]
        public object Data { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            if (args.Contains("FeedId"))
            {
                int feedId = args.GetInt("FeedId");

                // Without SupplierKey, an empty key is passed to GetFeedStatus rather than null.
                string supplierKey = "";

                if (args.Contains("SupplierKey"))
                {
                    supplierKey = args.GetString("SupplierKey");
                }

                var res = this.MarcyroniaConnector.Service.GetFeedStatus(feedId, supplierKey);
                if (res is null)
                {
                    throw new ArgumentException("No feed status received from request to TrueAPI");
                }
                Data = Convertor.Instance.Convert(res);

            }
            else
            {
                throw new ArgumentException("Argument method member was not found. Name: FeedId");
            }
        }
    }
}
