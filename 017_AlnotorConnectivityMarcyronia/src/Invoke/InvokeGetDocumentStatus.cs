/*
 * Takes a document identifier from the call arguments through the DocumentConverter and fetches
 * that document from the connector's Service as a DocumentBase. The document is returned,
 * converted, under DocInfo.
 */
using System;
using Alnotor.Log;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Warehouse;
using Newtonsoft.Json;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для получения информации о конкретном документе оборота у честного знака
    /// </summary>
    [InvokeMethod(Name = "ПолучитьСтатусДокумента")]
    internal class InvokeGetDocumentStatus : InvokeCommon
    {
        [InvokeProperty(Name = "DocInfo", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Информация о продукте")]
        public object Data { get; set; }

        protected override void InvokeInternal(InvokeArgs invokeArgs)
        {
            string documentId = this.MarcyroniaConnector.DocumentConverter.GetDocumentId(invokeArgs);

            // A failure of the service call propagates, because this command does not catch it.
            DocumentBase resp = this.MarcyroniaConnector.Service.GetDocument(documentId);

            Data = Convertor.Instance.Convert(resp);

            return;

        }
    }
}
