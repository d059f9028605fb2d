/*
 * Three invoke commands that work through DataSpoolStorage and DocumentStorage. The first raises
 * the printed-label counter for an SGTIN. The second saves an order document again as unfinished
 * when the caller asks for a redirect. The third moves a code to a new status and returns the
 * changed record. Each reads its inputs from the InvokeArgs bag and throws a plain Exception when
 * a required key is missing. Results go out through properties marked InvokePropertyType.Result.
 */
using System;
using System.Net.Http;
using Alnotor.Log;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Objects;
using Alnotor.Connectivity.Marcyronia.Da.Model;
using Alnotor.Connectivity.Marcyronia.Dmc.Model;
using Alnotor.Connectivity.Marcyronia.Managers;
using Alnotor.Connectivity.Marcyronia.Http.Model;
using System.Net.Http.Json;
using System.Collections.Generic;

using Alnotor.Connectivity.Marcyronia.Storages;
using Microsoft.Extensions.DependencyInjection;
using Alnotor.Marcyronia.CDN;


namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для увеличения счётчика напечатанных этикеток марки
    /// </summary>
    [InvokeMethod(Name = "ИнкрементКолваЭтикеток", IsRederection = true)]
    internal class InvokeDataSpoolStorageIncrementPrint : InvokeCommon
    {
        protected override void InvokeInternal(InvokeArgs args)
        {
            // SGTIN is the only input, and without it the call fails before storage is touched.
            if (!args.Contains("SGTIN"))
            {
                throw new Exception("Отсутствует параметр SGTIN");
            }

            DataSpoolStorage.IncrementPrintDmcNumber(args.GetString("SGTIN"));
        }
    }

    /// <summary>
    /// Вызывается для перенаправления документа заказа
    /// </summary>
    [InvokeMethod(Name = "ПеренаправитьЗаказ", IsRederection = true, Timeout = 300000)]
    internal class InvokeDataSpoolStorageRederectOrder : InvokeCommon
    {
        [InvokeProperty(Name = "IsRederected", Required = true, PropertyType = InvokePropertyType.Result, Discription = "Информация о перенаправлении документа заказа")]
        public bool IsRederected { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            // The redirect flag is optional and defaults to false. In that case the document is
            // still validated, but nothing is saved and IsRederected stays false.
            bool isRederection = false;

            if (args.Contains("IsRederected"))
            {
                isRederection = args.GetBool("IsRederected");
            }

            if (!args.Contains("Document"))
            {
                throw new Exception("Отсутствует параметр: Document");
            }

            // The pattern match fails both when the value is null and when it has another type, so
            // a present but wrong-typed Document gets its own error message.
            if (args.GetArg("Document") is not Document document)
            {
                throw new Exception("Не получен параметр: Document");
            }
            
            if (isRederection)
            {
                // Clearing Finished before saving makes the stored copy count as unfinished again.
                document.Finished = false;

                DocumentStorage documentStorage = this.MarcyroniaConnector.ServiceProvider.GetRequiredService<DocumentStorage>();

                if (documentStorage is null)
                {
                    throw new Exception("Не получен параметр: documentStorage");
                }

                var documents = new List<Document>
                {
                    document
                };

                // AddOrUpdateDocument takes a list, so the single document is wrapped in one.
                documentStorage.AddOrUpdateDocument(documents, false, null);

                IsRederected = true;
            }
        }
    }

    /// <summary>
    /// Вызывается для смены статуса марки
    /// </summary>
    [InvokeMethod(Name = "ОбщаяСменаСтатусов", IsRederection = true)]
    public class InvokeDataSpoolStorageSetStatus : InvokeCommon
    {
        [InvokeProperty(Name = "КМ", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Измененная марка")]
        public object Data { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            if (!args.Contains("SGTIN"))
            {
                throw new Exception("Отсутствует параметр SGTIN");
            }

            string sgtin = args.GetString("SGTIN");

            if (!args.Contains("NextStatus"))
            {
                throw new Exception("Отсутствует параметр NextStatus");
            }

            // NextStatus goes to storage as a raw integer. Cleared and ByCompliance below are
            // optional and default to false.
            int nextStatus = args.GetInt("NextStatus");

            bool cleared = false;

            if (args.Contains("Cleared"))
            {
                cleared = args.GetBool("Cleared");
            }

            bool byCompliance = false;

            if (args.Contains("ByCompliance"))
            {
                byCompliance = args.GetBool("ByCompliance");
            }

            // Whatever UpdateDmcStatus returns becomes the КМ result.
            Data = DataSpoolStorage.UpdateDmcStatus(sgtin, nextStatus, cleared, byCompliance);
        }
    }
}
