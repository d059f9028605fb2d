/*
 * Clears stored tails for a single Date argument with one storage call and reports the count that
 * call returns as Cleaned.
 */
using System;
using System.Linq;
using Alnotor.Collections;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "УдалитьКриптохвостыПоДате")]
    class InvokeCleanTailsByDate : InvokeCommon
    {
        [InvokeProperty(Name = "Cleaned", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Количество марок у который очищен криптохвост")]
        public int Cleaned { get; set; }

        private const string Date = "Date";

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            if (!args.Contains(Date))
            {
                throw new ArgumentNullException($"Отсутстсует параметр: {Date}");
            }
            // The unboxing cast throws if the argument is null or not a DateTime; that exception
            // reaches InvokeCommon.Invoke and is reported as an error.
            DateTime? date = (DateTime)args.GetArg(Date);
            // DateTime.MinValue is rejected, so a default date never reaches storage.
            if (date == null || date == DateTime.MinValue)
            {
                throw new ArgumentException($"Параметр {Date} не является типом RowCollection");
            }
            var cleaned = 0;
            
            try
            {
                cleaned += MarcyroniaConnector.Storage.TruncateTail(date.Value);
            }
            catch (Exception ex)
            {
                // A storage failure is only logged: Cleaned stays 0 and the call is still reported
                // as successful.
                Log.Write($"Криптохвосты не удалены по дате: {date}");
                Log.Write(ex);
            }
            Cleaned = cleaned;
        }
    }
}
