/*
 * Builds the cancellation of a withdrawal-from-circulation document from the arguments, sends it
 * through the connector service and returns the created document's id as DocID.
 */
using Alnotor.Marcyronia.TrueApiService;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ОтменаВыводаИзОборота")]
    public class InvokeReceiptCancel : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = true,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs invokeArgs)
        {
            // The converter turns the arguments into the document, and its sent id becomes the
            // result.
            var document = MarcyroniaConnector.DocumentConverter.CreateReceiptCancel(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(document);
        }
    }
}
