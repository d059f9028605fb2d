/*
 * Builds a remarking document from the call arguments and sends it to the service, optionally
 * checking each code first and optionally waiting for the processing outcome. With
 * AutoCheckProducts, the codes in the document are looked up through Service.GetCisInfo, matched
 * with the Products rows and sorted by status into the result collections. In that case nothing is
 * sent if the document ends up with no products. With AutoCheckDocument, the method blocks and
 * polls GetDocument until the document reaches a final status, filling Status and ErrorMessage.
 */
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.General.GeneralModel.Documents;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.ISMP.ISMPModel.Documents;
using Alnotor.Warehouse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    /// <summary>
    /// Документ "Перемаркировка"
    /// </summary>
    [InvokeMethod(Name = "Перемаркировка")]
    class InvokeRemarking : InvokeCommon
    {
        /// <summary>
        /// Идентификатор документа
        /// </summary>
        [InvokeProperty(Name = "DocID", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Статус документа
        /// </summary>
        [InvokeProperty(Name = "Status", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Статус документа")]
        public string Status { get; set; }

        /// <summary>
        /// Ошибка
        /// </summary>
        [InvokeProperty(Name = "ErrorMessage", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Сообщение об ошибке")]
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Коллекция не найденных марок
        /// </summary>
        [InvokeProperty(Name = "ErrorCollection", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция не найденных марок")]
        public Warehouse.RowCollection ErrorCollection { get; set; }

        /// <summary>
        /// Коллекция эмитированных марок
        /// </summary>
        [InvokeProperty(Name = "EmittedCollection", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция эмитированных марок")]
        public Warehouse.RowCollection EmittedCollection { get; set; }

        /// <summary>
        /// Коллекция марок введенных в оборот
        /// </summary>
        [InvokeProperty(Name = "DocumentCollection", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция введенных в оборот марок")]
        public Warehouse.RowCollection DocumentCollection { get; set; }

        /// <summary>
        /// Коллекция марок уже введенных в оборот
        /// </summary>
        [InvokeProperty(Name = "IntroducedCollection", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция уже введенных в оборот марок")]
        public Warehouse.RowCollection IntroducedCollection { get; set; }

        /// <summary>
        /// Коллекция марок списанных
        /// </summary>
        [InvokeProperty(Name = "WrittenOffCollection", Required = false, PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция списанных марок")]
        public Warehouse.RowCollection WrittenOffCollection { get; set; }

        /// <summary>
        /// Runs on the calling thread, so with AutoCheckDocument it blocks for at least 15 seconds:
        /// 10 seconds before the polling loop plus 5 before each poll.
        /// </summary>
        protected override void InvokeInternal(InvokeArgs args)
        {
            LogHelper.WriteInformation("Обработка документ 'Перемаркировка'");

            bool checkCis = args.GetBool("AutoCheckProducts");
            bool checkDocument = args.GetBool("AutoCheckDocument");

            RemarkingSend document = MarcyroniaConnector.DocumentConverter.CreateRemarkDocument(args);

            if (checkCis)
            {
                // products is null if the Products argument is not a RowCollection. Here it is
                // used only to match rows to the code statuses.
                RowCollection products = args["Products"] as RowCollection;

                List<string> cisCollection = MarcyroniaConnector.DocumentConverter.GetCISList(document);

                CISInfoCollection checkedProducts = CISInfoCollection.Create(MarcyroniaConnector.Service.GetCisInfo(cisCollection), products);

                // Each status bucket is taken separately. DocumentCollection gets rows in
                // PRODUCTION status and IntroducedCollection gets those IN_CIRCULATION, whatever
                // their descriptions say. A bucket may come back null, which the following lines
                // guard against.
                ErrorCollection = checkedProducts.FindByStatusRows(CISStatus.INVALID);
                EmittedCollection = checkedProducts.FindByStatusRows(CISStatus.EMITTED);
                DocumentCollection = checkedProducts.FindByStatusRows(CISStatus.PRODUCTION);
                IntroducedCollection = checkedProducts.FindByStatusRows(CISStatus.IN_CIRCULATION);

                RowCollection retiredInGIS = checkedProducts.FindByStatusRows(CISStatus.RETIRED); // Списан
                RowCollection decommissioned = checkedProducts.FindByStatusRows(CISStatus.DECOMMISSIONED); // Выведен из оборота
                RowCollection utilized = checkedProducts.FindByStatusRows(CISStatus.UTILIZED); // Нанесен
                // Three statuses are merged into one written-off list, so this list is never null
                // while the other buckets may be. For example, 2 RETIRED, 1 DECOMMISSIONED and 0
                // UTILIZED rows give a count of 3.
                WrittenOffCollection = new RowCollection();

                if (retiredInGIS != null)
                    WrittenOffCollection.AddRange(retiredInGIS);

                if (decommissioned != null)
                    WrittenOffCollection.AddRange(decommissioned);

                if (utilized != null)
                    WrittenOffCollection.AddRange(utilized);

                // A collection that FindByStatusRows returned as null is counted as zero in this
                // log line.
                LogHelper.WriteInformation($"Документ 'Перемаркировка'. " +
                                           $"Эмитировано: {EmittedCollection?.Count ?? 0}. " +
                                           $"Нанесено: {DocumentCollection?.Count ?? 0}. " +
                                           $"В обороте: {IntroducedCollection?.Count ?? 0}. " +
                                           $"Списано: {WrittenOffCollection.Count}. " +
                                           $"Не идентифицировано: {ErrorCollection?.Count ?? 0}. " +
                                           $"Всего: {cisCollection.Count}.");

                // The document is handed over together with the PRODUCTION and INVALID rows. The
                // count test after it decides whether anything is still left to send.
                checkedProducts.Check(document, DocumentCollection, ErrorCollection);

                // An empty product list ends the call with only an error log and no exception, so
                // DocID, Status and ErrorMessage are not set.
                if (document.Products.Count() <= 0)
                {
                    LogHelper.WriteError("Нет марок для 'Перемаркировки'. Идентификатор: " + DocumentId);
                    return;
                }
            }

            LogHelper.WriteInformation("Отправка документа 'Перемаркировка'");

            // The identifier returned here is also the one the polling loop below queries.
            DocumentId = MarcyroniaConnector.Service.SendDocument(document);

            LogHelper.WriteInformation("Отправлен документ 'Перемаркировка'. Идентификатор: " + DocumentId);

            if (checkDocument)
            {
                Thread.Sleep(10000);
                int requestCounter = 1;
                // The loop has two exits: a break after the switch, or a rethrown exception.
                // Statuses still in processing keep it polling every 5 seconds for as long as they
                // last.
                while (true)
                {
                    Thread.Sleep(5000);

                    LogHelper.WriteInformation("Проверка статуса документа 'Перемаркировка'. Идентификатор: " + DocumentId);

                    try
                    {
                        DocumentBase documentInfo = MarcyroniaConnector.Service.GetDocument(DocumentId);

                        LogHelper.WriteInformation($"Проверка статуса документа 'Перемаркировка'. Статус: {documentInfo.DocumentStatus} Идентификатор: {DocumentId}");

                        // A status not named in any case falls through the switch to the break
                        // after the try block, which ends the loop with Status left unset.
                        switch (documentInfo.DocumentStatus)
                        {
                            case DocumentStatus.NEW:
                            case DocumentStatus.IN_PROGRESS:
                            case DocumentStatus.PARTIALLY_PROCESSED:
                                // Inside the switch, continue starts the next poll of the while
                                // loop rather than just leaving the switch.
                                continue;

                            // ACCEPTED_WITH_ERROR records the status and the service's error text.
                            // Its break leaves only the switch, and the break after the try block
                            // then ends polling.
                            case DocumentStatus.ACCEPTED_WITH_ERROR:
                                {
                                    Status = documentInfo.DocumentStatus.ToString();
                                    ErrorMessage = documentInfo.Errors;

                                    break;
                                }

                            case DocumentStatus.COMPLETED:
                                {
                                    Status = documentInfo.DocumentStatus.ToString();
                                    break;
                                }
                        }
                    }
                    catch (MarcyroniaException marcyroniaException)
                    {
                        // Only a "Документ не найден" message is retried, and only while
                        // requestCounter is at most 5. Counts 1 to 5 each allow one more poll, so
                        // the sixth such reply is rethrown. Every other exception is rethrown at
                        // once.
                        if (marcyroniaException != null && marcyroniaException.Message.Contains("Документ не найден") && requestCounter <= 5)
                        {
                            LogHelper.WriteInformation($"Документ не найден в ГИС МТ. Идентификатор: {DocumentId}. Попытки запроса статуса документа: {requestCounter}");
                            requestCounter++;
                            continue;
                        }

                        throw;
                    }

                    break;
                }
            }
        }
    }
}
