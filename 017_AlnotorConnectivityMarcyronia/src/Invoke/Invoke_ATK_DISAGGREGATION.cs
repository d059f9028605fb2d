/*
 * Builds an ATK_DISAGGREGATION document from the call arguments through
 * DocumentConverter.CreateAtkDISAGGREGATION. It sends the document with Service.SendDocument and
 * returns the resulting identifier as the DocID result.
 */
using Alnotor.Marcyronia.TrueApiService;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Расформирование АТК.
    /// </summary>
    [InvokeMethod(Name = "РасформированиеАТК")]
    public class Invoke_ATK_DISAGGREGATION : InvokeCommon
    {
        /// <summary>
        /// Документ "Расформирование АТК"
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
            ATK_DISAGGREGATION atkDISaggregation = MarcyroniaConnector.DocumentConverter.CreateAtkDISAGGREGATION(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(atkDISaggregation);
        }
    }
}
