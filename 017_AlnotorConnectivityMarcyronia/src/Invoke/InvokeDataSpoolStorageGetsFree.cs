/*
 * Returns free codes for several GTINs at once. The GTINs rows are summed into one count per GTIN
 * and passed with the current and next status to DataSpoolStorage.GetFreeDmc. As a
 * redirection-marked method, it may run on the instance at ServerRederectUrl.
 */
using System;
using Alnotor.Collections;
using Alnotor.Connectivity.Marcyronia.Storages;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ПолучитьСвободныеКМ", IsRederection = true)]
    class InvokeDataSpoolStorageGetsFree : InvokeCommon
    {
        [InvokeProperty(Name = "КМ", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Свободные марки для печати")]
        public Object Data { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            var gtins = new Dictionary();
            if (!args.Contains("GTINs"))
            {
                throw new Exception("Отсутствует параметр GTINs");
            }
            // The cast throws for a value that is not a RowCollection, and a null or empty
            // collection is rejected below.
            var gtinsParam = (RowCollection)args.GetArg("GTINs");
            if (gtinsParam == null || gtinsParam.Count <= 0)
            {
                throw new ArgumentNullException("Отсутствует параметр GTINs");
            }
            foreach (var row in gtinsParam)
            {
                var gtinKey = row.GetField("GTIN") as string;
                // Unboxing throws if Count is null or not a boxed int, which ends the call.
                var count = (int)row.GetField("Count");
                // Rows with an empty GTIN or a count of 0 or less are skipped, and repeated GTINs
                // add up; e.g. rows A:2, A:3 and B:0 give {A: 5}.
                if (!String.IsNullOrEmpty(gtinKey) && count > 0)
                {
                    if (!gtins.ContainsKey(gtinKey))
                    {
                        gtins.Add(gtinKey, count);
                    }
                    else
                    {
                        gtins[gtinKey] = (int)gtins[gtinKey] + count;
                    }
                }
            }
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
            Data = DataSpoolStorage.GetFreeDmc(gtins, currentStatus, nextStatus);
        }
    }
}
