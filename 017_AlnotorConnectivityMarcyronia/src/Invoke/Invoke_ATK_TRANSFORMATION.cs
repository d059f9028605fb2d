/*
 * Builds an ATK_TRANSFORMATION document from the call arguments through
 * DocumentConverter.CreateAtkTRANSFORMATION. It sends the document with Service.SendDocument and
 * returns the resulting identifier as the DocID result.
 */
using Alnotor.Marcyronia.TrueApiService;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Трансформация АТК.
    /// </summary>
    [InvokeMethod(Name = "ТрансформацияАТК")]
    public class Invoke_ATK_TRANSFORMATION : InvokeCommon
    {
        /// <summary>
        /// Документ "Трансформация АТК"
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
            ATK_TRANSFORMATION atkTransformation = MarcyroniaConnector.DocumentConverter.CreateAtkTRANSFORMATION(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(atkTransformation);
        }
    }
}
