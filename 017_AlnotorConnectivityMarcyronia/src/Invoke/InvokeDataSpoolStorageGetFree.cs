/*
 * Returns one free code for a GTIN from DataSpoolStorage, passing the CurrentStatus and NextStatus
 * arguments along. The method is marked for redirection, so InvokeCommon may run it on the
 * instance at ServerRederectUrl instead.
 */
using System;
using Alnotor.Connectivity.Marcyronia.Storages;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПолучитьСвободнуюКМ", IsRederection = true)]
    class InvokeDataSpoolStorageGetFree : InvokeCommon
    {
        [InvokeProperty(Name = "КМ", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Свободная марка для печати")]
        public Object Data { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            // Each argument is checked with Contains before it is read, so a missing key fails
            // with its own message.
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
            if (!args.Contains("NextStatus"))
            {
                throw new Exception("Отсутствует параметр NextStatus");
            }
            var nextStatus = args.GetInt("NextStatus");
            Data = DataSpoolStorage.GetFreeDmc(gtin, currentStatus, nextStatus);
        }
    }
}
