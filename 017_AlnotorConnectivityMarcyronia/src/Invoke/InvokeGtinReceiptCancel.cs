/*
 * Builds the cancellation of a GTIN-level withdrawal-from-circulation document from the arguments,
 * sends it through the connector service and returns the created document's id as DocID.
 */
namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ОтменаВыводаИзОборотаОСУ")]
    public class InvokeGtinReceiptCancel : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = true,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs invokeArgs)
        {
            // The converter builds the document, and sending it produces the id that is stored as
            // the result.
            var document = MarcyroniaConnector.DocumentConverter.CreateGtinReceiptCancel(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(document);
        }
    }
}
