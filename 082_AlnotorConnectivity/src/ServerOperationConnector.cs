/*
 * Runs server-hosted configuration operations as handlers for document events, document-list and
 * single-document requests, product and table upload events, and direct invoke-method calls.
 * SubscribeEvent stores a handler's operation name per event type. Each processor finds the
 * operation by that name in Environment.Instance.Operations and requires it to be server-hosted.
 * It then fills an ActionSession with named variables, runs OperationAction.Execute and reads
 * named variables back. Document events go through ProcessDocumentEvent, RunDocumentEventOperation
 * and ProcessOperation, which throws ServerEventOperationException when a handler fails. Upload
 * processors and InvokeMethod instead log failures and return null, the unchanged row, or nothing.
 */
using System;
using Alnotor.Collections;
using System.Linq;
using Alnotor.Warehouse;
using System.Text;
using Alnotor.DataCollection;
using Alnotor.Execution;
using Environment = Alnotor.Warehouse.Environment;

namespace Alnotor.Connectivity
{
    #region Exceptions

    /// <summary>
    /// Исключение, связанное с ошибкой при выполнении серверной операции конфигурации
    /// </summary>
    public class ServerEventOperationException : ServerEventException
    {
        /// <inheritdoc />
        public ServerEventOperationException(string error, string opName) : base(error, opName)
        { }

        /// <summary>
        /// Создание исключения без указания имени операции
        /// </summary>
        /// <param name="error">Текст ошибки</param>
        public ServerEventOperationException(string error) : this(error, "") { }

    }

    #endregion

    /// <summary>
    /// Постоянное подключение к серверной системе, используемое для выполнения серверных обработчиков событий конфигурации.
    /// </summary>
    public class ServerOperationConnector : ConnectorTypical
    {
        /// <summary>
        /// Value that Id always returns. The Id setter discards assignments, so every instance
        /// reports this same identifier.
        /// </summary>
        public static readonly string ServerOperationConnectorId = "ServerOperationConnector";

        #region Constructor

        public ServerOperationConnector()
        {
            Enabled = true;    // Коннектор включен по умолчанию
        }
        #endregion
        #region Properties Id, ExternalId, Enabled

        /// <summary>
        /// Идентификатор коннектора. В случае TypeConnector - это Guid. В случае TypeConector.External не задано
        /// </summary>
        public override string Id
        {
            get { return ServerOperationConnectorId; }
            // Assignments are ignored, so Id always equals ServerOperationConnectorId.
            set { }
        }
        #endregion

        #region EventAttribute over properties
     
        /// <summary>
        /// Имя метода серверной операции, подписанного на обработку события 'Перед началом выгрузки товара'
        /// </summary>
        [EventHandlerProperty(EventType.ProductUploading, false)]
        public string ProductUploadingHandler { get; set; }
        /// <summary>
        /// Имя метода серверной операции, подписанного на обработку события 'Перед началом выгрузки товаров'
        /// </summary>
        [EventHandlerProperty(EventType.BeginProductsUploading, false)]
        public string BeginProductsUploadingHandler { get; set; }
        /// <summary>
        /// Имя метода серверной операции, подписанного на обработку события 'После завершения выгрузки товаров'
        /// </summary>
        [EventHandlerProperty(EventType.ProductsUploaded, false)]
        public string ProductsUploadedHandler { get; set; }
        /// <summary>
        /// Имя метода серверной операции, подписанного на обработку события 'Перед началом выгрузки одной таблицы'
        /// </summary>
        [EventHandlerProperty(EventType.BeginTableUploading, false)]
        public string BeginTableUploadingHandler { get; set; }
        /// <summary>
        /// Имя метода серверной операции, подписанного на обработку события 'Перед началом выгрузки строки таблицы'
        /// </summary>
        [EventHandlerProperty(EventType.RowUploading, false)]
        public string RowUploadingHandler { get; set; }
        /// <summary>
        /// Имя метода серверной операции, подписанного на обработку события 'После окончания выгрузки одной таблицы'
        /// </summary>
        [EventHandlerProperty(EventType.TableUploaded, false)]
        public string TableUploadedHandler { get; set; }
      
        #endregion

        #region Override void SubscribeEvent(EventType eventType, string eventMethod)

        /// <summary>
        /// The six upload event types are stored in this class's own handler-name properties, and
        /// every other event type is passed to the base implementation. A new upload event needs
        /// both a property and a case here, or its subscription lands in the base class instead.
        /// </summary>
        public override void SubscribeEvent(EventType eventType, string eventMethod)
        {
            switch (eventType)
            {
                case EventType.ProductUploading:
                    ProductUploadingHandler = eventMethod;
                    break;
                case EventType.BeginProductsUploading:
                    BeginProductsUploadingHandler = eventMethod;
                    break;
                case EventType.ProductsUploaded:
                    ProductsUploadedHandler = eventMethod;
                    break;
                case EventType.BeginTableUploading:
                    BeginTableUploadingHandler = eventMethod;
                    break;
                case EventType.TableUploaded:
                    TableUploadedHandler = eventMethod;
                    break;
                case EventType.RowUploading:
                    RowUploadingHandler = eventMethod;
                    break;
                default:
                    base.SubscribeEvent(eventType, eventMethod);
                    break;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// No state is set up or torn down, and Initialized is fixed at true, so the connector
        /// counts as ready as soon as it is constructed, whether or not Initialize is called.
        /// </summary>
        public override void Initialize()
        {
        }

        public override void Deinitialize()
        {
        }

        public override bool Initialized
        {
            get { return true; }
        }

        #endregion

        #region Event processors

        #region UI Events

        /// <summary>
        /// The document processors differ only in the handler name and the last argument. Adding,
        /// Added, Appointing, Changed and Finished pass true, so the handler's NeedSave and
        /// NeedRestore are applied to storage. Appointed, Released and Removed pass false, so their
        /// handlers cannot trigger a save or reload.
        /// </summary>
        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentAdding)]
        public override object DocumentAdding(DeviceInfo di, string documentTypeName, Document doc)
        {
            return ProcessDocumentEvent(doc, di, DocumentAddingHandler, true);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentAdded)]
        public override object DocumentAdded(DeviceInfo di, string documentTypeName, Document doc)
        {
            return ProcessDocumentEvent(doc, di, DocumentAddedHandler, true);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentAppointing)]
        public override object DocumentAppointing(DeviceInfo di, string documentTypeName, Document doc)
        {
            return ProcessDocumentEvent(doc, di, DocumentAppointingHandler, true);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentAppointed)]
        public override object DocumentAppointed(DeviceInfo di, string documentTypeName, Document doc)
        {
            // With false here, NeedSave and NeedRestore are ignored and the document is returned
            // exactly as passed whenever the handler succeeds or is absent.
            return ProcessDocumentEvent(doc, di, DocumentAppointedHandler, false);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentChanged)]
        public override object DocumentChanged(DeviceInfo di, string documentTypeName, Document doc)
        {
            return ProcessDocumentEvent(doc, di, DocumentChangedHandler, true);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentFinished)]
        public override object DocumentFinished(DeviceInfo di, string documentTypeName, Document doc)
        {
            return ProcessDocumentEvent(doc, di, DocumentFinishedHandler, true);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentReleased)]
        public override object DocumentReleased(DeviceInfo di, string documentTypeName, Document doc)
        {
            return ProcessDocumentEvent(doc, di, DocumentReleasedHandler, false);
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.DocumentRemoved)]
        public override object DocumentRemoved(DeviceInfo di, string documentTypeName, Document doc)
        {
            return ProcessDocumentEvent(doc, di, DocumentRemovedHandler, false);
        }
     
        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.ListDocuments)]
        public override object GetDocumentsList(DeviceInfo di, string documentTypeName)
        {
            // A list request has no real document, so an empty document carrying only the type
            // name gives the operation session its document context.
            Document virtDoc = new Document();
            virtDoc.DocumentTypeName = documentTypeName;

            var session = ServerSession.Get();
            // The session is created here rather than in ProcessOperation so the earlier list can
            // be put into it before the handler runs. ProcessOperation uses a non-null session as
            // given.
            var action = new ActionSession(virtDoc, virtDoc.DocumentType);

            // Получим ранее скопившийся уже набор документов
            DocumentDescriptionCollection lastDocList = null;
            // If an earlier handler in this server session produced a
            // DocumentDescriptionCollection, it is handed to this handler under the Result
            // variable, so the handler can extend or replace that list.
            if (session != null)
                lastDocList = session.PreviousEventCallResult as DocumentDescriptionCollection;
            if (lastDocList != null)
                action[resultOpParamName] = lastDocList;

            // Запускаем обработчик события обновить список документов
            bool result = ProcessOperation(virtDoc, di, GetDocumentsListHandler, ref action, true);

            // ReSharper disable once RedundantAssignment - Для понятности кода в ветке else
            object retDocList = lastDocList;
            // ProcessOperation is called with throwExcIfFailed true, so handler failures throw out
            // of this method. The result is false only when the operation exists but is not
            // server-hosted, and then the earlier list is returned. With no handler configured the
            // result is true, and the value read back is whatever was seeded above.
            if (result && action != null)
            {
                retDocList = action[resultOpParamName];
            }

            // The earlier list when the handler was not server-hosted, otherwise the handler's
            // Result variable.
            return retDocList;
        }

        [DocumentEventProcessor(DocumentType = "*", EventType = EventType.GetDocument)]
        public override object GetDocument(DeviceInfo di, string documentTypeName, string identity, GetDocumentMode mode)
        {
            // A Document left by the previous handler in this server session is reused both as the
            // session's document and as the fallback return value, so a chain of handlers can pass
            // one document along.
            var session = ServerSession.Get();
            
            Document virtDoc = null;

            object retDoc = null;

            // Получение документа из предыдущей операции
            if (session != null)
            {
                virtDoc = session.PreviousEventCallResult as Document;
                retDoc = virtDoc;
            }

            // Если в предыдущей операции документ не передавался
            if (virtDoc == null)
            {
               // With no earlier document, a new document that has only the type name is built for
               // the session. retDoc stays null, so a handler that is not server-hosted yields
               // null.
               virtDoc = new Document();
               virtDoc.DocumentTypeName = documentTypeName;
            }

            var action = new ActionSession(virtDoc, virtDoc.DocumentType); 


            // Добавим идентификатор который был задан .. а вдруг?
            action[docTypeOpParamName] = documentTypeName;
            // The request reaches the operation as the session variables DocumentTypeName,
            // DocumentId and GetDocumentMode, with the mode enum passed as its int value. For
            // example, mode 0 and identity "A1" arrive as 0 and "A1".
            action[docIdentityOpParamName] = identity;
            action[docRequestModeOpParamName] = (int)mode;

            // Запускаем обработчик события получения документа
            bool result = ProcessOperation(virtDoc, di, GetDocumentHandler, ref action, true);

            if (result && action != null)
            {
                // On success the handler's Result variable is returned in place of the earlier
                // document.
                retDoc = action[resultOpParamName];
            }

            return retDoc;
        }

        /// <summary>
        /// Выполнение обработчика события на документе
        /// </summary>
        protected bool RunDocumentEventOperation(Document doc, DeviceInfo di, string operationName,
            out bool needSave, out bool needRestore)
        {
            // Both flags start false and change only after a successful run. A missing handler
            // leaves the session null, so the answer is then no save and no reload.
            needSave = false;
            needRestore = false;

            // Passing null lets ProcessOperation build the session around the document. The
            // session stays null when no operation matches the name, and the check below relies on
            // that.
            ActionSession session = null;

            var result = ProcessOperation(doc, di, operationName, ref session, true);

            if (result && session != null)
            {
                // The handler asks for storage actions through the variables NeedSave and
                // NeedRestore, which are read as booleans with Convertion.ToBoolean.
                needSave = Convertion.ToBoolean(session.GetVariableValue(needSaveDocOpParamName));
                needRestore = Convertion.ToBoolean(session.GetVariableValue(needRestoreDocOpParamName));
            }
            return result;
        }

        /// <summary>
        /// Returns the document, possibly as returned by DocumentStorage.Update, when the handler
        /// succeeded or is absent. Returns null when the operation is not server-hosted. Handler
        /// errors are not caught here and propagate from ProcessOperation.
        /// </summary>
        protected object ProcessDocumentEvent(Document doc, DeviceInfo di, string operationName, bool useUpdateSave)
        {
            bool needSave, needRestore;
            var result = RunDocumentEventOperation(doc, di, operationName, out needSave, out needRestore);
            if (useUpdateSave)
            {
                // NeedRestore takes precedence. The document is replaced by
                // DocumentStorage.Update's return value and NeedSave is then ignored. Only without
                // NeedRestore does NeedSave persist the document as the handler left it.
                if (needRestore)
                {
                    doc = DocumentStorage.Update(doc);
                }
                else if (needSave)
                {
                    DocumentStorage.Persist(doc);
                }
            }

            // The storage step above runs even when result is false, but then null is returned
            // instead of the document.
            return result ? doc : null;
        }
        #endregion

        #region Synchronous invoke server methods

        /// <summary>
        /// Calls a server-hosted configuration operation by name for an invoke-method action.
        /// Unlike the event path, a missing operation, an operation that is not server-hosted and a
        /// failing run are logged and give null. The failing run throws only when the _DEBUG_
        /// argument is true.
        /// </summary>
        public override object InvokeMethod(string methodName, object[] args)
        {
            Operation operation = Environment.Instance.Operations.FindByName(methodName);

            if (operation == null)
            {
                Log.Write("Операция '" + methodName + "' не найдена в конфигурации.", Log.LogType.Error);
                return null;
            }

            if (!operation.ServerHosted)
            {
                Log.Write("Операция '" + methodName + "' вызывается при помощи действия Вызов внешней системы, но не отмечена как выполняемая на сервере.", Log.LogType.Error);
                return null;
            }

            // A fresh session with no document: only the mapped arguments become variables before
            // the run.
            var session = new ActionSession();

            // В случае вызова однопараметрической операции,
            // поместим переданные аргументы как значение переменной который является первым (ключевым) параметром операции
            if (args == null)
                args = new object[0];

            // Set only from the _DEBUG_ key of a single InvokeArgs argument. When true, a failing
            // run is logged and then rethrown as an exception.
            bool debug = false;

            // Поддержка передаваемых аргументов
            if (args.Length == 1 && args[0] is InvokeArgs)
            {
                // A single InvokeArgs argument carries named values. When it holds exactly the two
                // keys _DEBUG_ and DefaultParam, DefaultParam goes to the operation's first
                // parameter. Otherwise each parameter whose field name is present is copied, and
                // the rest stay unset. For example, keys {_DEBUG_, DefaultParam} with parameters
                // (Code, Qty) set only Code.
                var invokeArgs = args[0] as InvokeArgs;

                // Поддерживается два режима: по одному аргументу и по именам аргументым..
                if (invokeArgs.Count == 2 && invokeArgs.Contains(debugPrmName) && invokeArgs.Contains(defaultPrmName))
                {
                    // Один-Единственный Аргумент
                    if (operation.Parameters.Count > 0)
                        session[operation.Parameters[0].FieldName] = invokeArgs.GetArg(defaultPrmName);
                } 
                else
                {
                    foreach (var param in operation.Parameters)
                    {
                        if (invokeArgs.Contains(param.FieldName))
                        {
                            // ReSharper disable once PossibleNullReferenceException - См выше args есть всегда и всгела InvokeArgs
                            session[param.FieldName] = invokeArgs.GetArg(param.FieldName);
                        }
                    }
                }
                // Способ отладки ...
                if (invokeArgs.Contains(debugPrmName))
                    debug = invokeArgs.GetBool(debugPrmName);
            }
            else
            {
                // В случае позиционного вызова
                for (int i = 0; i < Math.Min(operation.Parameters.Count, args.Length); i++)
                {
                    // Positional arguments fill parameters in declared order, and surplus on
                    // either side is dropped. Three arguments for two parameters set only the
                    // first two, and one argument for two parameters leaves the second unset.
                    session[operation.Parameters[i].FieldName] = args[i];
                }
            }

            try
            {
                var result = OperationAction.Execute(operation, session, null);
                if (!result.IsSuccess)
                {
                    // A failure is logged only when it carries error text, and only then can debug
                    // mode throw. A failure without text returns null with nothing logged.
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        Log.Write("Операция '" + methodName + "' вернула ошибку: " + result.Error + ".", Log.LogType.Warning);
                        if (debug)
                            throw new Exception("Операция '" + methodName + "' вернула ошибку: " + result.Error + ".");
                    }
                    return null;
                }
            }
            catch (Exception e)
            {
                Log.Write("Не удалось выполнить операцию '" + methodName + "'.", e);
                // In debug mode the caught exception becomes the inner exception of the new one,
                // so the original stack is kept.
                if (debug)
                    throw new Exception("Не удалось выполнить операцию '" + methodName + "'.", e);
                return null;
            }
        
            // Если задан параметр возврата..
            if (operation.Returns.Count == 0)
                return null;
            
            // Each declared return field is copied from the session when its value is non-null, or
            // when a ReturnFieldInfo has ReturnNull set. A field absent from the session reads as
            // null. When FieldNativeType is set, the value is converted to that type first.
            var ret = new InvokeResult();
            foreach (var retParam in operation.Returns)
            {
                
                // Если поле не возвращается из операции, а наследуется ..
                // "Умные" операции могут сами запомнить у себя
                // нативный формат поля.
                // По умолчанию - без типизации - всё возвращаемое -- scalar
                bool returnInputParamNull = false;
                if (retParam is ReturnFieldInfo)
                    returnInputParamNull = (retParam as ReturnFieldInfo).ReturnNull;
                
                object retVal = session.Contains(retParam.FieldName) ? session.GetVariableValue(retParam.FieldName) : null;

                if (retVal != null || returnInputParamNull)
                {
                    Type pType = retParam.FieldNativeType;
                    if (pType != null)
                        retVal = Convertion.Convert(retVal, pType);
                    ret[retParam.FieldName] = retVal;
                }
            }

            // A return field named Result is also exposed as ret.Result, unless ret.Result was
            // already set.
            if (ret[resultOpParamName] != null && ret.Result == null)
            {
                ret.Result = ret[resultOpParamName];
            }
            
            return ret;
        }
        #endregion
        #region Primary services

        /// <summary>
        /// Применение обработчика события конфигурации. 
        /// </summary>
        /// <param name="doc">Документ</param>
        /// <param name="di">Информатор устройства</param>
        /// <param name="operationName"></param>
        /// <param name="session"></param>
        /// <param name="throwExcIfFailed">Задание: выдать ли исключение если вычисление завершилось неудачей</param>
        /// <returns>true если и только если обработчик не определен или отработан успешно</returns>
        protected bool ProcessOperation(Document doc, DeviceInfo di, 
            string operationName, ref ActionSession session, bool throwExcIfFailed = false)
        {
            // Поиск обработчика по имени среди хранимых процедур 
            Operation operation = Environment.Instance.Operations.FindByName(operationName);

            // Обработчик не задан
            if (operation == null)
                return true;

            // This check sits outside the try, so an operation that is not server-hosted returns
            // false without throwing, even when throwExcIfFailed is true.
            if (!operation.ServerHosted)
            {
                Log.Write("Операция '" + operationName + "' задана как обработчик для события документа, но не отмечена как выполняемая на сервере.", Log.LogType.Error);
                return false;
            }
            
            try
            {
                // A session supplied by the caller keeps its variables; otherwise one is built on
                // the document. In both cases the device info is added under DeviceInfo before the
                // run.
                if (session == null) 
                    session = new ActionSession(doc, doc.DocumentType);

                session[deviceInfoOpParamName] = di;

                var result = OperationAction.Execute(operation, session);
                if (!result.IsSuccess)
                {

                    // The failure message comes from the session's Error variable when set,
                    // otherwise from the result's error. With neither, the exception says only
                    // that the operation was interrupted.
                    var errorDoc = session.GetVariableValue(errorDocOpParamName) as string;
                    if (string.IsNullOrEmpty(errorDoc))
                        errorDoc = result.Error;
                    if (!string.IsNullOrEmpty(errorDoc))
                    {
                        throw new ServerEventOperationException(
                            "Операция '" + operationName + "' была прервана с ошибкой: " + errorDoc, 
                            operationName);
                    }
                    throw new ServerEventOperationException("Операция '" + operationName + "' была прервана.", operationName);
                }

                // A run that reports success still counts as failed when the handler set a
                // non-empty Error, so handlers can reject an event by setting that variable.
                var errorDocOp = session.GetVariableValue(errorDocOpParamName) as string;
                if (!string.IsNullOrEmpty(errorDocOp))
                {
                    throw new ServerEventOperationException(
                        "Операция '" + operationName + "' была завершена с ошибкой: " + errorDocOp, operationName);
                }

                return result.IsSuccess;

            }
            catch (Exception e)
            {
                // The exceptions thrown above are caught here too. They are logged, then either
                // rethrown with throw; so the original stack is kept, or turned into false.
                Log.Write("Ошибка при выполнении серверной операции '" + operationName + "'.", e);
                if (throwExcIfFailed)
                {
                    throw;
                }
                return false;
            }
        }

        #endregion

        #region Upload processor methods

        /// <summary>
        /// Reads the handler name stored by SubscribeEvent. Any failure, including a name that
        /// matches no operation, returns null so the product is dropped. Otherwise it returns what
        /// the handler left in AddingProduct, which may be a replaced product, or null if it is not
        /// a Product.
        /// </summary>
        [EventProcessor(EventType = EventType.ProductUploading)]
        public Product ProductUploading(DeviceInfo di, Product product, bool overwrite, bool generateFullTextSearch)
        {
            Operation operation = 
                Environment.Instance.Operations.FindByName(ProductUploadingHandler);
            if (operation == null)
            {
                Log.Write("Операция '" + ProductUploadingHandler + "' не найдена в конфигурации.", Log.LogType.Error);
                return null;
            }
            if (!operation.ServerHosted)
            {
                Log.Write("Операция '" + ProductUploadingHandler + "' вызывается при помощи действия Вызов внешней системы, но не отмечена как выполняемая на сервере.", Log.LogType.Error);
                return null;
            }
            var session = new ActionSession();
            // These three variables are all the handler sees: AddingProduct, Overwrite and
            // FullTextSearch. di is not passed on.
            session["AddingProduct"] = product;
            session["Overwrite"] = overwrite;
            session["FullTextSearch"] = generateFullTextSearch;
            try
            {
                var result = OperationAction.Execute(operation, session, null);
                if (!result.IsSuccess)
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        Log.Write("Операция '" + ProductUploadingHandler + "' вернула ошибку: " + result.Error +
                                  ". Товар удален из выгрузки.", Log.LogType.Warning);
                    }
                    return null;
                }
            }
            catch (Exception e)
            {
                Log.Write("Не удалось выполнить операцию '" + ProductUploadingHandler + "'.", e);
                return null;
            }
            return session["AddingProduct"] as Product;
        }

        
      
        /// <summary>
        /// Begin and end notifications return nothing. Every failure, including a missing
        /// operation, is only logged and never reaches the caller.
        /// </summary>
        [EventProcessor(EventType = EventType.BeginProductsUploading)]
        public void BeginProductsUploading(DeviceInfo di, bool success, bool overwrite, bool generateFullTextSearch)
        {

            Operation operation = Environment.Instance.Operations.FindByName(BeginProductsUploadingHandler);
            if (operation == null)
            {
                Log.Write("Операция '" + BeginProductsUploadingHandler + "' не найдена в конфигурации.", Log.LogType.Error);
                return;
            }
            if (!operation.ServerHosted)
            {
                Log.Write("Операция '" + BeginProductsUploadingHandler + "' вызывается при помощи действия Вызов внешней системы, но не отмечена как выполняемая на сервере.", Log.LogType.Error);
                return;
            }
            var session = new ActionSession();
            session["Success"] = success;
            session["Overwrite"] = overwrite;
            session["FullTextSearch"] = generateFullTextSearch;
            try
            {
                var result = OperationAction.Execute(operation, session);
                if (!result.IsSuccess)
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        Log.Write("Операция '" + BeginProductsUploadingHandler + "' вернула ошибку: " + result.Error +
                                  ". Товар удален из выгрузки.", Log.LogType.Warning);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("Не удалось выполнить операцию '" + BeginProductsUploadingHandler + "'.", e);
            }
        }

        [EventProcessor(EventType = EventType.ProductsUploaded)]
        public void ProductsUploaded(DeviceInfo di, bool success, bool overwrite, bool generateFullTextSearch)
        {
            // Same pattern as BeginProductsUploading, with the same Success, Overwrite and
            // FullTextSearch variables, run for the end of the product upload.
            Operation operation = Environment.Instance.Operations.FindByName(ProductsUploadedHandler);
            if (operation == null)
            {
                Log.Write("Операция '" + ProductsUploadedHandler + "' не найдена в конфигурации.", Log.LogType.Error);
                return;
            }
            if (!operation.ServerHosted)
            {
                Log.Write("Операция '" + ProductsUploadedHandler + "' вызывается при помощи действия Вызов внешней системы, но не отмечена как выполняемая на сервере.", Log.LogType.Error);
                return;
            }

            var session = new ActionSession();
            session["Success"] = success;
            session["Overwrite"] = overwrite;
            session["FullTextSearch"] = generateFullTextSearch;
            try
            {
                var result = OperationAction.Execute(operation, session);
                if (!result.IsSuccess)
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        Log.Write("Операция '" + ProductsUploadedHandler + "' вернула ошибку: " + result.Error +
                                  ". Товар удален из выгрузки.", Log.LogType.Warning);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("Не удалось выполнить операцию '" + ProductsUploadedHandler + "'.", e);
            }
        }

        /// <summary>
        /// Unlike ProductUploading, a name that matches no operation or an operation that is not
        /// server-hosted returns the row unchanged. Only a failed run or an exception drops the row
        /// by returning null.
        /// </summary>
        [EventProcessor(EventType = EventType.RowUploading)]
        public Row RowUploading(DeviceInfo di, string tableName, Row row, bool overwrite)
        {
            Operation operation =
                Environment.Instance.Operations.FindByName(RowUploadingHandler);
            if (operation == null)
            {
                Log.Write("Операция '" + RowUploadingHandler + "' не найдена в конфигурации.", Log.LogType.Error);
                return row;
            }
            if (!operation.ServerHosted)
            {
                Log.Write("Операция '" + RowUploadingHandler + "' вызывается при помощи действия Вызов внешней системы, но не отмечена как выполняемая на сервере.", Log.LogType.Error);
                return row;
            }
            var session = new ActionSession();
            // The handler sees AddingRow, Overwrite and TableName and may replace AddingRow. A
            // non-Row value left there makes the result null.
            session["AddingRow"] = row;
            session["Overwrite"] = overwrite;
            session["TableName"] = tableName;
            try
            {
                var result = OperationAction.Execute(operation, session, null);
                if (!result.IsSuccess)
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        Log.Write("Операция '" + RowUploadingHandler + "' вернула ошибку: " + result.Error +
                                  ". Товар удален из выгрузки.", Log.LogType.Warning);
                    }
                    return null;
                }
            }
            catch (Exception e)
            {
                Log.Write("Не удалось выполнить операцию '" + RowUploadingHandler + "'.", e);
                return null;
            }
            return session["AddingRow"] as Row;
        }

        /// <summary>
        /// Table begin and end notifications pass TableName, Success and Overwrite, and like the
        /// product notifications they only log failures.
        /// </summary>
        [EventProcessor(EventType = EventType.BeginTableUploading)]
        public void BeginTableUploading(DeviceInfo di, string tableName, bool success, bool overwrite)
        {
            Operation operation = Environment.Instance.Operations.FindByName(BeginTableUploadingHandler);
            if (operation == null)
            {
                Log.Write("Операция '" + BeginTableUploadingHandler + "' не найдена в конфигурации.", Log.LogType.Error);
                return;
            }
            if (!operation.ServerHosted)
            {
                Log.Write("Операция '" + BeginTableUploadingHandler + "' вызывается при помощи действия Вызов внешней системы, но не отмечена как выполняемая на сервере.", Log.LogType.Error);
                return;
            }
            var session = new ActionSession();
            session["TableName"] = tableName;
            session["Success"] = success;
            session["Overwrite"] = overwrite;
            try
            {
                var result = OperationAction.Execute(operation, session, null);
                if (!result.IsSuccess)
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        Log.Write("Операция '" + BeginTableUploadingHandler + "' вернула ошибку: " + result.Error +
                                  ". Товар удален из выгрузки.", Log.LogType.Warning);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("Не удалось выполнить операцию '" + BeginTableUploadingHandler + "'.", e);
            }
        }

        [EventProcessor(EventType = EventType.TableUploaded)]
        public void TableUploaded(DeviceInfo di, string tableName, bool success, bool overwrite)
        {
            // Mirrors BeginTableUploading for the end of one table's upload, using the handler
            // name stored for TableUploaded.
            Operation operation = Environment.Instance.Operations.FindByName(TableUploadedHandler);
            if (operation == null)
            {
                Log.Write("Операция '" + TableUploadedHandler + "' не найдена в конфигурации.", Log.LogType.Error);
                return;
            }
            if (!operation.ServerHosted)
            {
                Log.Write("Операция '" + TableUploadedHandler + "' вызывается при помощи действия Вызов внешней системы, но не отмечена как выполняемая на сервере.", Log.LogType.Error);
                return;
            }

            var session = new ActionSession();
            session["TableName"] = tableName;
            session["Success"] = success;
            session["Overwrite"] = overwrite;
            try
            {
                var result = OperationAction.Execute(operation, session);
                if (!result.IsSuccess)
                {
                    if (!string.IsNullOrEmpty(result.Error))
                    {
                        Log.Write("Операция '" + TableUploadedHandler + "' вернула ошибку: " + result.Error +
                                  ". Товар удален из выгрузки.", Log.LogType.Warning);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write("Не удалось выполнить операцию '" + TableUploadedHandler + "'.", e);
            }

        }

        #endregion

        #region Private const names

        /// <summary>
        /// Session variable names shared with the configuration operations. Handlers read and write
        /// variables by these exact strings, so changing one changes the contract with every
        /// handler.
        /// </summary>
        private static string deviceInfoOpParamName = "DeviceInfo";
        private static string resultOpParamName = "Result";
        private static string needSaveDocOpParamName = "NeedSave";
        private static string needRestoreDocOpParamName = "NeedRestore";
        private static string errorDocOpParamName = "Error";
        private static string docIdentityOpParamName = "DocumentId";
        private static string docTypeOpParamName = "DocumentTypeName";
        private static string docRequestModeOpParamName = "GetDocumentMode";

        /// <summary>
        /// Keys recognised in a single InvokeArgs argument to InvokeMethod: one switches debug mode
        /// on, the other carries the value for the operation's first parameter.
        /// </summary>
        private static string debugPrmName = "_DEBUG_";
        private static string defaultPrmName = "DefaultParam";
        #endregion

        #endregion
    }
}
