/*
 * Sends a document that introduces leftover stock into circulation, with two optional stages.
 * Before sending, it can check each code's status with the service, sort the codes into result
 * collections by status, and skip sending if the check finds nothing to introduce. After sending,
 * it can poll the document's status until it succeeds or fails. The document is built once from
 * the arguments and is used by the check, the send and the polling.
 */
using Alnotor.Connectivity.Marcyronia.Model;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.General.GeneralModel;

namespace Alnotor.Connectivity.Marcyronia.Invoke
{
    [InvokeMethod(Name = "ВвестиВОборотОстатки")]
    class InvokeRemainsIntroduced : InvokeCommon
    {
        [InvokeProperty(Name = "DocID", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Идентификатор созданного заказа")]
        public string DocumentId { get; set; }

        [InvokeProperty(Name = "Status", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Статус документа")]
        public string Status { get; set; }

        [InvokeProperty(Name = "ErrorMessage", Required = false,
           PropertyType = InvokePropertyType.Result,
           Discription = "Сообщение об ошибке")]
        public string ErrorMessage { get; set; }

        [InvokeProperty(Name= "ErrorCollection", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция не найденных марок")]
        public Warehouse.RowCollection ErrorCollection { get; set; }

        [InvokeProperty(Name = "EmittedCollection", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция эмитированных марок")]
        public Warehouse.RowCollection EmittedCollection { get; set; }

        [InvokeProperty(Name = "DocumentCollection", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция введенных в оборот марок")]
        public Warehouse.RowCollection DocumentCollection { get; set; }

        [InvokeProperty(Name = "IntroducedCollection", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция уже введенных в оборот марок")]
        public Warehouse.RowCollection IntroducedCollection { get; set; }

        [InvokeProperty(Name = "WrittenOffCollection", Required = false,
            PropertyType = InvokePropertyType.Result,
            Discription = "Коллекция списанных марок")]
        public Warehouse.RowCollection WrittenOffCollection { get; set; }

        protected override void InvokeInternal(Warehouse.InvokeArgs args)
        {
            LogHelper.WriteInformation("Обработка документ 'Ввод в оборот. Остатки'");
            // Both flags are read at the start. AutoCheckProducts turns on the pre-send status
            // check, and AutoCheckDocument turns on the post-send polling.
            var autoCheckProducts = args.GetBool("AutoCheckProducts");
            var autoCheckDocument = args.GetBool("AutoCheckDocument");

            // The document is built before the check so that the codes can be taken from it and
            // the same object can be sent later.
            var document = MarcyroniaConnector.DocumentConverter.RemainsIntroduced(args);

            if (autoCheckProducts)
            {
                // The Products rows are combined with the service's status info for the document's
                // codes to form one collection that can be searched by status.
                var products = args["Products"] as Warehouse.RowCollection;
                var cisList = MarcyroniaConnector.DocumentConverter.GetCISList(document);
                var collection = CISInfoCollection.Create(MarcyroniaConnector.Service.GetCisInfo(cisList), products);
                // Codes that the service still reports as Created go into ErrorCollection, the set
                // of codes not identified.
                ErrorCollection = collection.FindByStatusRows(ISMP.ISMPModel.CISStatus.Created);
                EmittedCollection = collection.FindByStatusRows(ISMP.ISMPModel.CISStatus.Emitted);
                DocumentCollection = collection.FindByStatusRows(ISMP.ISMPModel.CISStatus.Applied);
                IntroducedCollection = collection.FindByStatusRows(ISMP.ISMPModel.CISStatus.Introduced);
                var writtenOff = collection.FindByStatusRows(ISMP.ISMPModel.CISStatus.WrittenOff);
                var writtenOff2 = collection.FindByStatusRows(ISMP.ISMPModel.CISStatus.WrittenOff2);
                var sold = collection.FindByStatusRows(ISMP.ISMPModel.CISStatus.Sold);
                // WrittenOffCollection merges the three status groups and skips any that are null,
                // so it is never null. That is why its Count is read without "?." in the log
                // below.
                WrittenOffCollection = new(); 
                if(writtenOff != null)
                    WrittenOffCollection.AddRange(writtenOff);
                if(writtenOff2 != null)
                    WrittenOffCollection.AddRange(writtenOff2);
                if(sold != null)
                    WrittenOffCollection.AddRange(sold); 
                
                LogHelper.WriteInformation($"Документ 'Ввод в оборот. Остатки'. " +
                                           $"Эмитировано: {EmittedCollection?.Count ?? 0}. " +
                                           $"Нанесено: {DocumentCollection?.Count ?? 0}. " +
                                           $"В обороте: {IntroducedCollection?.Count ?? 0}. " +
                                           $"Списано: {WrittenOffCollection.Count}. " +
                                           $"Не идентифицировано: {ErrorCollection?.Count ?? 0}. " +
                                           $"Всего: {cisList.Count}.");

                // If the check fails, the method returns without sending, so DocumentId and Status
                // stay unset.
                if (!collection.Check(document))
                {
                    LogHelper.WriteError("Нет марок для 'Ввода в оборот. Остатки'.");
                    return;
                }
            }
            
            LogHelper.WriteInformation("Отправка документа 'Ввод в оборот. Остатки'");
            DocumentId = MarcyroniaConnector.Service.SendDocument(document);
            LogHelper.WriteInformation("Отправлен документ 'Ввод в оборот. Остатки'. Идентификатор: " + DocumentId);

            if (autoCheckDocument)
            {
                // Polling starts 10 seconds after the send, and each loop pass waits another 5
                // seconds, so the first status request comes about 15 seconds after sending.
                System.Threading.Thread.Sleep(10000);

                var counter = 1;
                while (true)
                {
                    System.Threading.Thread.Sleep(5000);
                    LogHelper.WriteInformation("Проверка статуса документа 'Ввод в оборот. Остатки'. Идентификатор: " +
                                               DocumentId);
                    try
                    {
                        var doc = MarcyroniaConnector.Service.GetDocument(DocumentId);
                        LogHelper.WriteInformation(
                            $"Проверка статуса документа 'Ввод в оборот. Остатки'. Статус: {doc.DocumentStatus} Идентификатор: {DocumentId}");

                        // Unknown, Created and InProgress restart the loop with no limit on the
                        // number of passes.
                        switch (doc.DocumentStatus)
                        {
                            case DocumentStatus.Unknown:
                            case DocumentStatus.Created:
                            case DocumentStatus.InProgress:
                                continue;
                            // "break" here leaves only the switch, and the loop itself is left by
                            // the break at the end.
                            case DocumentStatus.Success:
                                Status = doc.DocumentStatus.ToString();
                                break;
                            case DocumentStatus.Error:
                                Status = doc.DocumentStatus.ToString();
                                ErrorMessage = doc.Errors;
                                break;
                        }
                    }
                    catch (MarcyroniaException marcyroniaException)
                    {
                        // "Документ не найден" is retried at most five times, with counter going
                        // from 1 to 5. The sixth occurrence, and any other MarcyroniaException, is
                        // rethrown.
                        if (marcyroniaException != null && marcyroniaException.Message.Contains("Документ не найден") && counter <= 5)
                        {
                            // In this case the counter rises after each logged attempt, and the
                            // loop waits and asks again.
                            LogHelper.WriteInformation($"Документ не найден в ГИС МТ. Идентификатор: {DocumentId}. Попытки запроса статуса документа: {counter}");
                            counter++;
                            continue;
                        }
                        else
                            throw;
                    }
                    // This is reached after Success or Error, or after a status with no case,
                    // which exits without setting Status.
                    break;
                }
            }
        }
    }
}
