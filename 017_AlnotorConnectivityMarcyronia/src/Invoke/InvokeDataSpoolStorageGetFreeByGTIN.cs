/*
 * Counts the codes for a GTIN in the given CurrentStatus through DataSpoolStorage.GetFreeDmcByGTIN
 * and returns the number under the КМ result name. As a redirection-marked method, it may run on
 * the instance at ServerRederectUrl.
 */
using System;
using Alnotor.Connectivity.Marcyronia.Storages;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "КМпоGTIN", IsRederection = true)]
    class InvokeDataSpoolStorageGetFreeByGTIN : InvokeCommon
    {
        [InvokeProperty(Name = "КМ", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Количество свобоных марок для печати")]
        public int Data { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            // GTIN and CurrentStatus are both required, and a missing key throws before storage is
            // queried.
            if (!args.Contains("GTIN"))
            {
                throw new Exception("Отсутствует параметр GTIN");
            }
            var gtin = args.GetString("GTIN");
            if (!args.Contains("CurrentStatus"))
            {
                throw new Exception("Отсутствует параметр CurrentStatus");
            }
            var currentStatus = args.GetInt("CurrentStatus");
            Data = DataSpoolStorage.GetFreeDmcByGTIN(gtin, currentStatus);
        }
    }
}
