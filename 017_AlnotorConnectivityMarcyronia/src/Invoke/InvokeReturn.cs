/*
 * Converts the call arguments into an LP_RETURN document with DocumentConverter.CreateReturn. It
 * sends the document through the same Service.SendDocument call the other document methods use and
 * stores the returned identifier as DocID.
 */
using Alnotor.Marcyronia.TrueApiService;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ВозвратОборот")]
    public class InvokeReturn : InvokeCommon
    {
        /// <summary>
        /// Документ "Возврат"
        /// </summary>
        [InvokeProperty(Name = "DocID", Required = true, PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        /// <summary>
        /// DocID is filled only after SendDocument returns, so a failure in either step leaves it
        /// unset.
        /// </summary>
        protected override void InvokeInternal(InvokeArgs invokeArgs)
        {
            LP_RETURN lpReturn = MarcyroniaConnector.DocumentConverter.CreateReturn(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(lpReturn);
        }
    }
}
