/*
 * Builds a withdrawal-from-circulation document from the arguments, sends it through the connector
 * service and returns the created document's id as DocID.
 */
using Alnotor.Marcyronia.TrueApiService;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ВыводИзОборота")]
    public class InvokeReceipt : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = true,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs invokeArgs)
        {
            // The converter turns the arguments into the document that is sent below.
            var document = MarcyroniaConnector.DocumentConverter.CreateReceipt(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(document);
        }
    }
}
