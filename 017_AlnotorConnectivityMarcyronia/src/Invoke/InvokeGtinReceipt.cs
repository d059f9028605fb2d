/*
 * Builds a GTIN-level withdrawal-from-circulation document from the arguments, sends it through
 * the connector service and returns the new document's id as DocID.
 */
namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ВыводИзОборотаОСУ")]
    public class InvokeGtinReceipt : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = true,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs invokeArgs)
        {
            // The document converter builds the document from the raw arguments; this method does
            // not validate them itself.
            var document = MarcyroniaConnector.DocumentConverter.CreateGtinReceipt(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(document);
        }
    }
}
