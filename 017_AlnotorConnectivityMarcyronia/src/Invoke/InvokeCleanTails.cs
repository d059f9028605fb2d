/*
 * Clears the stored tail of every code in the List argument, one row at a time, and reports the
 * total in Cleaned. A failure on one code is logged and skipped, so the remaining codes are still
 * processed.
 */
using Alnotor.Collections;
using Alnotor.Warehouse;
using System;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "УдалитьКриптохвост")]
    class InvokeCleanTails : InvokeCommon
    {
        [InvokeProperty(Name = "Cleaned", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Количество марок у который очищен криптохвост")]
        public int Cleaned { get; set; }

        private const string List = "List";
        private const string CIS = "CIS";

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            if (!args.Contains(List))
            {
                throw new ArgumentNullException($"Отсутстсует параметр: {List}");
            }
            var list = args.GetArg(List) as RowCollection;
            if (list == null)
            {
                throw new ArgumentException($"Параметр {List} не является типом RowCollection");
            }
            var cleaned = 0;
            for (var i = 0; i < list.Count; i++)
            {
                // This read is outside the try block, so a row whose CIS field is null throws here
                // and aborts the whole call instead of being skipped.
                var cis = list[i].GetField(CIS).ToString();
                try
                {
                    // The return values are summed; e.g. three rows where the second throws and
                    // the others return 1 give Cleaned = 2.
                    cleaned += MarcyroniaConnector.Storage.TruncateTail(cis);
                }
                catch (Exception ex)
                {
                    Log.Write($"Криптохвост не удален {cis}");
                    Log.Write(ex);
                }
            }
            Cleaned = cleaned;
        }
    }
}
