using Alnotor.Marcyronia.TrueApiService;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// V9. АС ПУОТ. ИШ - Документ "Списание".
    /// Реализует функцию регистрации в системе «Маркировка» операции «Списание».
    /// </summary>
    [InvokeMethod(Name = "Списание")]
    public class InvokeWriteOff : InvokeCommon
    {
        /// <summary>
        /// Документ "Списание"
        /// </summary>
        [InvokeProperty(Name = "DocID", Required = true, PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного документа")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Converts the arguments into a write-off document, sends it, and keeps the identifier the
        /// registry returns.
        /// </summary>
        protected override void InvokeInternal(InvokeArgs invokeArgs)
        {
            WRITE_OFF writeOff = MarcyroniaConnector.DocumentConverter.CreateWriteOff(invokeArgs);
            DocumentId = MarcyroniaConnector.Service.SendDocument(writeOff);
        }
    }
}
