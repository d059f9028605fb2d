/*
 * Base for invoke methods that send a document built by a subclass without checking its marks. The
 * flow is CreateDocument, then SendDocument, which stores the returned id. If AutoCheckDocument is
 * set, the document's status is then polled until it settles. Results are reported through the
 * DocID, Status and ErrorMessage properties.
 */
using Alnotor.Connectivity.General;
using Alnotor.Connectivity.Invoke;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Strategies
{
    public abstract class InvokeDocumentCheckStrategy : Invoke.InvokeCommon
    {
        public abstract string MethodFullName { get; }

        [InvokeProperty(Name = "DocID", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Идентификатор созданного заказа")]
        public string DocumentId { get; set; }

        [InvokeProperty(Name = "Status", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Статус документа")]
        public string Status { get; set; }

        [InvokeProperty(Name = "ErrorMessage", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Сообщение об ошибке")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The order is build, send, then optionally poll. DocumentId is assigned only after the
        /// send returns.
        /// </summary>
        protected override void InvokeInternal(InvokeArgs args)
        {
            LogHelper.WriteInformation($"Обработка документа '{MethodFullName}'");

            var checkDocument = args.GetBool("AutoCheckDocument");

            // Declared dynamic so that SendDocument is bound against the runtime type of the
            // document built by the subclass.
            dynamic document = CreateDocument(args);

            LogHelper.WriteInformation($"Отправка документа '{MethodFullName}'");

            DocumentId = MarcyroniaConnector.Service.SendDocument(document);

            LogHelper.WriteInformation($"Отправлен документ '{MethodFullName}'. Идентификатор: {DocumentId}");

            // Проверяем статус документа
            if (checkDocument)
            {
                Alnotor.Marcyronia.General.GeneralModel.Documents.DocumentBase result;
                // The wait is 10 seconds plus 5 seconds before the first request, then 5 seconds
                // between requests. A null reply just waits and asks again.
                Thread.Sleep(10000);
                while (true)
                {
                    Thread.Sleep(5000);

                    LogHelper.WriteInformation($"Проверка статуса документа '{MethodFullName}'. Идентификатор: {DocumentId}");

                    result = MarcyroniaConnector.Service.GetDocument(DocumentId);

                    if (result == null)
                        continue;

                    LogHelper.WriteInformation($"Проверка статуса документа '{MethodFullName}'. Статус: {result.DocumentStatus} Идентификатор: {DocumentId}");

                    // The three pending statuses keep polling. Completed sets Status.
                    // ValidationError sets Status and copies the service's error text into
                    // ErrorMessage.
                    switch (result.DocumentStatus)
                    {
                        case Alnotor.Marcyronia.General.GeneralModel.DocumentStatus.Created:
                        case Alnotor.Marcyronia.General.GeneralModel.DocumentStatus.AcceptedProcessing:
                        case Alnotor.Marcyronia.General.GeneralModel.DocumentStatus.InProgress:
                            continue;

                        case Alnotor.Marcyronia.General.GeneralModel.DocumentStatus.Completed:
                            Status = result.DocumentStatus.ToString();
                            return;

                        case Alnotor.Marcyronia.General.GeneralModel.DocumentStatus.ValidationError:
                            Status = result.DocumentStatus.ToString();
                            ErrorMessage = result.Errors;
                            return;

                        // Any other status ends the call, leaving Status and ErrorMessage as they
                        // were.
                        default:
                            return;
                    }
                }
            }
        }

        // Получение интересующего документа
        protected abstract object CreateDocument(InvokeArgs args);
    }
}
