/*
 * Builds a disaggregation document from the call arguments with the connector's DocumentConverter
 * and sends it through the connector's Service. The identifier that SendDocument returns is
 * exposed as DocID.
 */
using Alnotor.Warehouse;
using Alnotor.Marcyronia.General.GeneralModel.Documents;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Вызывается для отправки документа разагрегации
    /// </summary>
    [InvokeMethod(Name = "Разагрегировать")]
    internal class InvokeDisaggregation : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = true, PropertyType = InvokePropertyType.Result, Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        protected override void InvokeInternal(InvokeArgs invokeArgs)
        {
            DocumentDisaggregation document = this.MarcyroniaConnector.DocumentConverter.CreateDisaggregation(invokeArgs);

            DocumentId = this.MarcyroniaConnector.Service.SendDocument(document);
        }
    }
}
