/*
 * Base for invoke methods that send a document built by a subclass and report the outcome through
 * result properties. If AutoCheckProducts is set, it first takes the document's mark codes, asks
 * the service for their status and sorts them by status. It then matches them against the
 * "Products" argument and lets the status check update the document. If no products remain,
 * nothing is sent. Otherwise the document is sent, and if AutoCheckDocument is set, the service is
 * polled until the document leaves its pending states.
 */
#nullable enable

using Alnotor.Connectivity.General;
using Alnotor.Connectivity.Invoke;
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia.Strategies
{
    public abstract class InvokeCommissioningStrategy : Invoke.InvokeCommon
    {
        /// <summary>
        /// Used only to label log messages.
        /// </summary>
        public abstract string MethodFullName { get; }

        /// <summary>
        /// Set by InvokeInternal after a successful send. The "DocID" result stays unset when the
        /// method returns early.
        /// </summary>
        [InvokeProperty(Name = "DocID", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Идентификатор созданного заказа")]
        public string DocumentId { get; set; }

        [InvokeProperty(Name = "Status", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Статус документа")]
        public string Status { get; set; }

        [InvokeProperty(Name = "ErrorMessage", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Сообщение об ошибке")]
        public string ErrorMessage { get; set; }

        [InvokeProperty(Name = "ErrorCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция не найденных марок")]
        public RowCollection ErrorCollection { get; set; }

        [InvokeProperty(Name = "EmittedCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция эмитированных марок")]
        public RowCollection EmittedCollection { get; set; }

        [InvokeProperty(Name = "DocumentCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция введенных в оборот марок")]
        public RowCollection DocumentCollection { get; set; }

        [InvokeProperty(Name = "IntroducedCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция уже введенных в оборот марок")]
        public RowCollection IntroducedCollection { get; set; }

        [InvokeProperty(Name = "WrittenOffCollection", Required = false, PropertyType = InvokePropertyType.Result, Discription = "Коллекция списанных марок")]
        public RowCollection WrittenOffCollection { get; set; }

        protected override void InvokeInternal(InvokeArgs args)
        {
            LogHelper.WriteInformation($"Обработка документа '{MethodFullName}'");

            var autoCheckProducts = args.GetBool("AutoCheckProducts");
            var checkDocument = args.GetBool("AutoCheckDocument");

            // Declared dynamic so that GetCISList, Check and the Products property are resolved at
            // runtime against whatever type CreateDocument returns.
            dynamic document = CreateDocument(args);

            if (autoCheckProducts)
            {
                // Null if the argument is missing or is not a RowCollection, because of the as
                // cast.
                var documentProducts = args["Products"] as RowCollection; // требование

                List<string> productsToFind = MarcyroniaConnector.DocumentConverter.GetCISList(document); // из заказа

                // Pairs the service's status answers for the document's mark codes with the
                // requested product rows.
                var cisInfoCollection = CISInfoCollection.Create(MarcyroniaConnector.Service.GetCisInfo(productsToFind), documentProducts);

                // DocumentCollection gets the Introduced status and IntroducedCollection gets
                // OnAccounting. Any of these may be null when no row has that status.
                ErrorCollection = cisInfoCollection.FindByStatusRows(CISStatus.Error);
                EmittedCollection = cisInfoCollection.FindByStatusRows(CISStatus.Emitted);
                DocumentCollection = cisInfoCollection.FindByStatusRows(CISStatus.Introduced);
                IntroducedCollection = cisInfoCollection.FindByStatusRows(CISStatus.OnAccounting);

                // The Retired, Appliedkeeping and Utilised rows are merged into
                // WrittenOffCollection. Null results are skipped, so WrittenOffCollection is never
                // null after this block.
                RowCollection? WriteOffCollectionTemp = cisInfoCollection.FindByStatusRows(CISStatus.Retired);
                RowCollection? WithdrawnCollectionTemp = cisInfoCollection.FindByStatusRows(CISStatus.Appliedkeeping);
                RowCollection? WithdrawnCollectionTemp2 = cisInfoCollection.FindByStatusRows(CISStatus.Utilised);

                WrittenOffCollection = new RowCollection();

                if (WriteOffCollectionTemp != null)
                    WrittenOffCollection.AddRange(WriteOffCollectionTemp);

                if (WithdrawnCollectionTemp != null)
                    WrittenOffCollection.AddRange(WithdrawnCollectionTemp);

                if (WithdrawnCollectionTemp2 != null)
                    WrittenOffCollection.AddRange(WithdrawnCollectionTemp2);

                // Null collections are counted as 0. The total is the number of mark codes taken
                // from the document, not the number of rows returned.
                LogHelper.WriteInformation($"Документ '{MethodFullName}'. " +
                    $"Эмитировано: {EmittedCollection?.Count ?? 0}. " +
                    $"Нанесено: {DocumentCollection?.Count ?? 0}. " +
                    $"В обороте: {IntroducedCollection?.Count ?? 0}. " +
                    $"Списано: {WrittenOffCollection.Count}. " +
                    $"Не идентифицировано: {ErrorCollection?.Count ?? 0}. " +
                    $"Всего: {productsToFind.Count}.");

                // update status
                cisInfoCollection.Check(document, DocumentCollection, ErrorCollection);

                // After Check, a document with no products left is not sent. DocumentId has not
                // been assigned by this call at this point.
                if (document.Products.Count <= 0)
                {
                    LogHelper.WriteError($"Нет марок для '{MethodFullName}'. Идентификатор: {DocumentId}");
                    return;
                }
            }

            LogHelper.WriteInformation($"Отправка документа '{MethodFullName}'");

            DocumentId = MarcyroniaConnector.Service.SendDocument(document);
            
            LogHelper.WriteInformation($"Отправлен документ '{MethodFullName}'. Идентификатор: {DocumentId}");

            if (checkDocument)
            {
                DocumentBase result;
                // The first status request happens about 15 seconds after sending, and later ones
                // every 5 seconds. The loop ends only when a non-null document reports a status
                // other than Created, AcceptedProcessing or InProgress.
                Thread.Sleep(10000);
                while (true)
                {
                    Thread.Sleep(5000);

                    LogHelper.WriteInformation($"Проверка статуса документа '{MethodFullName}'. Идентификатор: {DocumentId}");

                    result = MarcyroniaConnector.Service.GetDocument(DocumentId);

                    if (result == null)
                        continue;

                    LogHelper.WriteInformation($"Проверка статуса документа '{MethodFullName}'. Статус: {result.DocumentStatus} Идентификатор: {DocumentId}");

                    switch (result.DocumentStatus)
                    {
                        case DocumentStatus.Created:
                        case DocumentStatus.AcceptedProcessing:
                        case DocumentStatus.InProgress:
                            continue;

                        // Only Completed and ValidationError set Status. ValidationError also
                        // copies the service's error text into ErrorMessage.
                        case DocumentStatus.Completed:
                            Status = result.DocumentStatus.ToString();
                            return;

                        case DocumentStatus.ValidationError:
                            Status = result.DocumentStatus.ToString();
                            ErrorMessage = result.Errors;
                            return;

                        // Any other status ends the call with Status and ErrorMessage left as they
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
