/*
 * Builds a reaggregation document from the arguments, sends it through the connector service and
 * returns the created document's id as DocID.
 */
using Alnotor.Marcyronia.General.GeneralModel.Documents;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "Переагрегировать")]
    class InvokeReaggregation : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = true,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs invokeArgs)
        {
            // The converter builds the document from the arguments, and SendDocument returns the
            // id stored below.
            var document = MarcyroniaConnector.DocumentConverter.CreateReaggregationDocument(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(document);
        }
    }
}
