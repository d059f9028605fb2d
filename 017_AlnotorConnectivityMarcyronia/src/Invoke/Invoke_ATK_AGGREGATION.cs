/*
 * Builds an ATK_AGGREGATION document from the call arguments through
 * DocumentConverter.CreateAtkAggregation. It sends the document with Service.SendDocument and
 * returns the resulting identifier as the DocID result.
 */
using Alnotor.Marcyronia.TrueApiService;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Формирование АТК.
    /// </summary>
    [InvokeMethod(Name = "ФормированиеАТК")]
    public class Invoke_ATK_AGGREGATION : InvokeCommon
    {
        /// <summary>
        /// Документ "Формирование АТК"
        /// </summary>
        [InvokeProperty(Name = "DocID", Required = true, PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Conversion and sending run in sequence with no handling, so any exception propagates and
        /// leaves DocumentId unset.
        /// </summary>
        protected override void InvokeInternal(InvokeArgs invokeArgs)
        {
            ATK_AGGREGATION atkAggregation = MarcyroniaConnector.DocumentConverter.CreateAtkAggregation(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(atkAggregation);
        }
    }
}
