using Alnotor.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Text.RegularExpressions;

using Alnotor.Warehouse;
using System.Collections;

using MultiLang;

#if PocketPC
using Alnotor.Warehouse.Config;
#endif

namespace Alnotor.Connectivity
{
    public class ServerEventsStrategyBase : IServerEventsStrategy
    {
        private List<OrderedConnector> orderedConnectorsList = new List<OrderedConnector>();

        private Dictionary<EventType, Dictionary<string, MethodInfo>> generalEventsProcessors = new Dictionary<EventType, Dictionary<string, MethodInfo>>();

        private Dictionary<EventType, Dictionary<string, Dictionary<string, MethodInfo>>> documentEventsProcessors =
            new Dictionary<EventType, Dictionary<string, Dictionary<string, MethodInfo>>>();

        private Dictionary<string, IConnectivityBase> generalConnectorsList = new Dictionary<string, IConnectivityBase>();

        private Dictionary<EventType, List<ServerEventInvokeInfo>> eventTypeToInvokeInfo = new Dictionary<EventType, List<ServerEventInvokeInfo>>();

        private ThreadSafeCollection<Thread> threads = new ThreadSafeCollection<Thread>();

        #region IServerEventsStrategy Members

        public ServerEventsStrategyBase()
        {
        }

        /// <summary>
        /// Добавление коннектора сервера, отвечающего на события
        /// </summary>
        /// <param name="connector">Коннектор</param>
        public void AddConnector(IConnectivityBase connector)
        {
            if (connector == null)
                throw new ArgumentNullException("connector");

            if (connector is OrderedConnector)
            {                
                this.AddOrReplaceItemInList<OrderedConnector>(connector as OrderedConnector, orderedConnectorsList,
                    (item, newItem) =>
                    {
                        return item.Id == newItem.Id;
                    });
                orderedConnectorsList = orderedConnectorsList.OrderBy(item => getItemOrderCode(item)).ToList();
            }
            else
            {
                this.generalConnectorsList[connector.Id] = connector;
            }

            //регдим события коннектора
            if (connector is OrderedConnector)
            {
                CollectEventProcessors(connector, EventType.AllEvents);
            }
        }


        public void ClearConnections()
        {
            //очищаем обработчики событий
            this.ClearHandlers();

            //clear normal connectors
            generalConnectorsList.Clear();
            generalConnectorsList = new Dictionary<string, IConnectivityBase>();

            //clear ordered connectors
            orderedConnectorsList.Clear();
            orderedConnectorsList = new List<OrderedConnector>();


            generalEventsProcessors.Clear();
            generalEventsProcessors = new Dictionary<EventType, Dictionary<string, MethodInfo>>();

            documentEventsProcessors.Clear();
            documentEventsProcessors = new Dictionary<EventType, Dictionary<string, Dictionary<string, MethodInfo>>>();
        }

        /// <summary>
        /// Добавление обработчика
        /// </summary>
        /// <param name="invokeInfo">Описание обработчика (метод, тип события)</param>
        public void AddHandler(ServerEventInvokeInfo invokeInfo)
        {
            if (invokeInfo == null)
                throw new ArgumentNullException("invokeInfo");

            List<ServerEventInvokeInfo> invokeInfoList;
            if (!this.eventTypeToInvokeInfo.ContainsKey(invokeInfo.EventType))
            {
                invokeInfoList = new List<ServerEventInvokeInfo>();
                this.eventTypeToInvokeInfo[invokeInfo.EventType] = invokeInfoList;
            }
            else
                invokeInfoList = this.eventTypeToInvokeInfo[invokeInfo.EventType];

            this.AddOrReplaceItemInList<ServerEventInvokeInfo>(invokeInfo, invokeInfoList, (item, newItem) =>
            {
                return item.ConnectorId == newItem.ConnectorId;
            });

            if (this.generalConnectorsList.ContainsKey(invokeInfo.ConnectorId))
            {
                var obj = this.generalConnectorsList[invokeInfo.ConnectorId];
                if (obj is IEventsProcessor)
                {
                    CollectEventProcessors(obj, invokeInfo.EventType);
                }
            }
        }

        /// <summary>
        /// Найти у объекта обрабочики событий и добавить их.
        /// Хендлерами могут быть свойства объекта
        /// </summary>
        /// <param name="connector"></param>
        public void CollectEventHandlers(IEventsProcessor connector)
        {
            var props = connector.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo prop in props)
            {
                object[] attribs = prop.GetCustomAttributes(typeof(EventHandlerPropertyAttribute), true);
                if (attribs.Length > 0)
                {
                    EventHandlerPropertyAttribute attrib = (EventHandlerPropertyAttribute)attribs[0];
                    string value = prop.GetValue(connector, null) as string;
                    if (!String.IsNullOrEmpty(value))
                    {
                        ServerEventInvokeInfo inv = new ServerEventInvokeInfo(attrib.EventType, connector.Id, value);
                        this.AddHandler(inv);
                    }
                }
            }
        }

        /// <summary>
        /// Очистка списка обработчиков
        /// </summary>
        public void ClearHandlers()
        {
            this.eventTypeToInvokeInfo.Clear();
            this.eventTypeToInvokeInfo = new Dictionary<EventType, List<ServerEventInvokeInfo>>();
        }

        /// <summary>
        /// Корневой метод для вызова обработчиков событий.
        /// </summary>
        /// <param name="eventType">Тип вызванного события</param>
        /// <param name="prms">Параметры вызываемой операции</param>
        /// <returns>Результат</returns>
        public virtual object RunEvent(EventType eventType, ServerEventParams prms)
        {            
            return this.RunEventInternal(eventType, prms);
        }


        public bool EventExists(EventType eventType)
        {            
            if (this.eventTypeToInvokeInfo.ContainsKey(eventType))
            {
                var invokeInfoList = this.eventTypeToInvokeInfo[eventType];
                if (invokeInfoList != null && invokeInfoList.Count > 0)
                    return true;
            }
            if (this.documentEventsProcessors.ContainsKey(eventType) && this.documentEventsProcessors[eventType].Count > 0)
                return true;
            else if (this.generalEventsProcessors.ContainsKey(eventType) && this.generalEventsProcessors[eventType].Count > 0)
                return true;

            return false;
        }

        #endregion

        /// <summary>
        /// find methods in connector with EventProcessorAtribute and register it
        /// </summary>
        /// <param name="connector">REFERENCE!!! mustbe</param>
        private void CollectEventProcessors(IConnectivityBase connector, EventType eventType = EventType.AllEvents)
        {            
            Type soType = connector.GetType();
            MethodInfo[] methods = soType.GetMethods();
         
            //проходим по методам в поисках обработчиков
            foreach (var method in methods)
            {
                object[] attributes = method.GetCustomAttributes(false);
                foreach (object attrib in attributes)
                {
                    if (attrib is DocumentEventProcessorAttribute)
                    {
                        DocumentEventProcessorAttribute evproc = attrib as DocumentEventProcessorAttribute;
                        if (!IsApplicationValid(evproc))
                        {
                            continue;
                        }

                        if (eventType != EventType.AllEvents && evproc.EventType != eventType)
                        {
                            continue;
                        }

                        //храним по типам событий. пространство имен без имени сборки
                        if (!this.documentEventsProcessors.ContainsKey(evproc.EventType))                        
                            this.documentEventsProcessors[evproc.EventType] = new Dictionary<string, Dictionary<string, MethodInfo>>();

                        //тип документа события
                        string docTypeFullName = evproc.DocumentType == null ? "*" : evproc.DocumentType;
                        if (!this.documentEventsProcessors[evproc.EventType].ContainsKey(docTypeFullName))
                            this.documentEventsProcessors[evproc.EventType][docTypeFullName] = new Dictionary<string, MethodInfo>();

                        this.documentEventsProcessors[evproc.EventType][docTypeFullName][connector.Id] = method;
                    }
                    else if (attrib is EventProcessorAttribute)
                    {
                        EventProcessorAttribute evproc = attrib as EventProcessorAttribute;
                        if (!IsApplicationValid(evproc))
                        {
                            continue;
                        }

                        if (eventType != EventType.AllEvents && evproc.EventType != eventType)
                        {
                            continue;
                        }

                        if (!this.generalEventsProcessors.ContainsKey(evproc.EventType))
                            this.generalEventsProcessors[evproc.EventType] = new Dictionary<string, MethodInfo>();

                        this.generalEventsProcessors[evproc.EventType][connector.Id] = method;
                    }
                }
            }
        }     

        /// <summary>
        /// Корневой метод вызова события с последующим вызовом упорядоченных коннекторов и проверкой того, что текущий обработчик включен (enabled)
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        protected virtual object RunEventInternal(EventType eventType, ServerEventParams prms)
        {
            List<ServerEventInvokeInfo> invokeInfoList = null;
            if (this.eventTypeToInvokeInfo.ContainsKey(eventType))            
                invokeInfoList = eventTypeToInvokeInfo[eventType];
           
            //Получаем результат работы обработчика события
            object previousResult = null;
            object customObject = null;
            ServerEventResult result = new ServerEventResult();
            if (invokeInfoList != null)
            {
                foreach (var invokeInfo in invokeInfoList)
                {
                    if (invokeInfo.IsZalvaVikOperation)
                    {
                        previousResult = RunOperationEvent(invokeInfo.MethodName, eventType, prms, ref result, ref customObject);
                    }
                    else if (this.generalConnectorsList.ContainsKey(invokeInfo.ConnectorId))
                    {
                        IConnectivityBase connector = this.generalConnectorsList[invokeInfo.ConnectorId];
                        previousResult = RunConnectorEvent(connector, invokeInfo.MethodName, eventType, prms, ref result, ref customObject);
                    }
                }
            }

            previousResult = ProcessOrderedConectors(GetFlowDirection(eventType), eventType, prms, ref result, ref customObject);

            prms.IsDemo = result.IsDemo;
            
                       
            return previousResult;
            
        }

        /// <summary>
        /// Вызов обработчика событий коннектора
        /// </summary>
        /// <param name="connector"></param>
        /// <param name="methodName"></param>
        /// <param name="eventType"></param>
        /// <param name="prms"></param>
        /// <returns></returns>
        protected virtual object RunConnectorEvent(IConnectivityBase connector, string methodName, EventType eventType, ServerEventParams prms,
            ref ServerEventResult ret, ref object customObj)
        {
            if (!connector.Enabled)
                return ret.PreviousResult;

            ret.ConnectorId = connector.Id;

            object result = ProcessConnectorEvent(connector, methodName, eventType, ret, prms);
            ret.Result = result;

            result = PostProcessEventResult(eventType, prms, ref ret, ref customObj);
            return result;
        }

        protected object RunOperationEvent(string operationName, EventType eventType, ServerEventParams prms,
            ref ServerEventResult ret, ref object customObj)
        {
            return ret.PreviousResult;
        }

        /// <summary>
        /// Виртуальный метод внутренней обработки до вызова события
        /// </summary>
        protected virtual bool BeforeCallEventHandler(IConnectivityBase connector, string methodName, EventType eventType, ServerEventResult prevRet, ServerEventParams prms)
        {
            return true;
        }

        protected virtual object PostProcessEventResult(EventType eventType, ServerEventParams prms, ref ServerEventResult res, ref object customObj)
        {
            if (res.Result != null)
            {
                if (res.Result is IList)
                {
                    if (res.PreviousResult == null)
                        res.PreviousResult = res.Result;
                    else
                    {
                        foreach (var item in (IList)res.Result)
                            (res.PreviousResult as IList).Add(item);
                    }
                }
                else
                    res.PreviousResult = res.Result;
            }

            return res.PreviousResult;
        }

        private void Manager_DeinitializingAll(object sender, EventArgs e)
        {
            this.StopThreads();
        }

        private void StopThreads()
        {
            foreach (var th in this.threads)
            {
                if (th.IsAlive)
                {
                    try
                    {
                        Log.Write(string.Format(TR.Translate("BMG0XA-815", "Interrupting the {0}connector call flow "), th.Name), Log.LogType.Info);
                        th.Abort();
                    }
                    catch { }
                }
            }
            threads.Clear();
        }

        private object ProcessConnectorEvent(IConnectivityBase connector, string methodName, EventType eventType, ServerEventResult prevRet, ServerEventParams prms)
        {
            var connTimeout = -1;
            while (true)
            {
                Exception inThreadEx = null;
                object ret = null;

                if (!this.BeforeCallEventHandler(connector, methodName, eventType, prevRet, prms))
                    return ret;

                if (connector is IConnector)
                {
                    connTimeout = -1;
                }

                var finished = false;
                var mre = new ManualResetEvent(false);
                Thread connectorThread = null;
                var context = HttpContext.Current;
                ThreadPool.QueueUserWorkItem(s =>
                {
                    HttpContext.Current = context;

                    connectorThread = Thread.CurrentThread;
                    if (connectorThread.Name == null)
                        connectorThread.Name = string.Format("{0}.{1}", connector.Id, eventType);
                    this.threads.Add(connectorThread);

                    try
                    {
                        try
                        {
                            if (this.IsExistsDocumentEventHandler(connector.Id, eventType, prms.DocumentType))
                                ret = this.ProcessDocumentEvent(connector, eventType, prevRet, prms);
                            else if (this.IsExistsGeneralEventHandler(connector.Id, eventType))
                                ret = this.ProcessGeneralEvent(connector, eventType, prevRet, prms);
                        }
                        catch (ThreadAbortException)
                        {
                        }
                        catch (Exception ex)
                        {
                            inThreadEx = ex;
                        }
                    }
                    finally
                    {
                        finished = true;
                        mre.Set();
                    }
                });

                mre.WaitOne(connTimeout);

                this.threads.Remove(connectorThread);

                if (!finished)
                {
                    try
                    {
                        if (connectorThread != null)
                            connectorThread.Abort();
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex, Log.LogType.Info);
                    }
                }

                if (inThreadEx != null)
                    throw inThreadEx;

                return ret;
            }
        }

        protected bool IsExistsDocumentEventHandler(string connectorId, EventType eventType, string documentTypeName)
        {
            Dictionary<string, MethodInfo> docTypeToMethod = null;
            docTypeToMethod = this.getProcessorsForEventType(eventType, documentTypeName);

            // попытка для Before/After/Error - если указан обработчик головного события, то он и вызывается
            if (docTypeToMethod == null && eventType.ErrorFlagSet())
                docTypeToMethod = this.getProcessorsForEventType(EventType.ErrorProcessor, documentTypeName);


            if (docTypeToMethod != null && docTypeToMethod.ContainsKey(connectorId))
                return true;
            else
                return false;
        }

        private object ProcessDocumentEvent(IConnectivityBase connector, EventType eventType, ServerEventResult prevRet, ServerEventParams prms)
        {
            Dictionary<string, MethodInfo> docTypeToMethod = null;
            docTypeToMethod = this.getProcessorsForEventType(eventType, prms.DocumentType);

            // попытка для Before/After/Error - если указан обработчик головного события, то он и вызывается
            if (docTypeToMethod == null && eventType.ErrorFlagSet())
                docTypeToMethod = this.getProcessorsForEventType(EventType.ErrorProcessor, prms.DocumentType);


            if (docTypeToMethod != null && docTypeToMethod.ContainsKey(connector.Id))
            {
                object[] parameters = null;
                if (connector is OrderedConnector)                                    
                    parameters = prms.GetOrderedConnectorParameters(eventType, prevRet);                
                else
                    parameters = prms.GetDocumentEventParameters();

                try
                {
                    return docTypeToMethod[connector.Id].Invoke(connector, parameters);
                }
                catch (Exception ex)
                {
                    Exception newEx = new Exception(string.Format(TR.Translate("BMHV9w-868", "Ошибка исполнения коннектора {0} для документа типа {1}, событие {2}"), connector.Id, prms.DocumentType, eventType), ex);
                    Log.Write(newEx);
                    throw ex;
                }
            }

            return null;
        }

        protected bool IsExistsGeneralEventHandler(string connectorId, EventType eventType)
        {
            return this.generalEventsProcessors.ContainsKey(eventType)
                && this.generalEventsProcessors[eventType].ContainsKey(connectorId);
        }

        private object ProcessGeneralEvent(IConnectivityBase connector, EventType eventType, ServerEventResult prevRet, ServerEventParams prms)
        {
            if (this.generalEventsProcessors.ContainsKey(eventType) && this.generalEventsProcessors[eventType].ContainsKey(connector.Id))
            {
                object[] parameters = null;
                if (connector is OrderedConnector)                    
                    parameters = prms.GetOrderedConnectorParameters(eventType, prevRet);
                else
                    parameters = prms.GetGeneralEventParameters();

                try
                {
                    return this.generalEventsProcessors[eventType][connector.Id].Invoke(connector, parameters);
                }
                catch (Exception ex)
                {
                    Exception newEx = new Exception(string.Format(TR.Translate("BMHV9w-869", " {0} connector execution error for {1}event "), connector.Id, eventType), ex);
                    Log.Write(newEx);
                    throw ex;
                }
            }
            else
                return null;
        }

        private Dictionary<string, MethodInfo> getProcessorsForEventType(EventType eventType, string documentType)
        {
            Dictionary<string, MethodInfo> docTypeToMethod = null;
            if (this.documentEventsProcessors.ContainsKey(eventType))
            {
                if (this.documentEventsProcessors[eventType] != null)
                    if (this.documentEventsProcessors[eventType].ContainsKey(documentType))
                    {
                        docTypeToMethod = this.documentEventsProcessors[eventType][documentType];
                    }
                    else if (this.documentEventsProcessors[eventType].ContainsKey("*"))
                    {
                        docTypeToMethod = this.documentEventsProcessors[eventType]["*"];
                    }
            }

            return docTypeToMethod;
        }

        #region OrderedConnectors

        private delegate bool Copmare<T1, T2>(T1 obj1, T2 obj2);

        private static int getItemOrderCode(OrderedConnector item)
        {            
            if (item.ConfiguredOrder >= 0)
                return item.ConfiguredOrder;

            Type type = item.GetType();
            object[] attrs = type.GetCustomAttributes(typeof(ConnectionExecutionOrderAttribute), false);
            if (attrs.Length == 1)
                return (attrs[0] as ConnectionExecutionOrderAttribute).ExecutionOrder;

            return 0;
        }

        protected FlowDirection GetFlowDirection(EventType eventType)
        {
            var direction = FlowDirection.ToSmarts;

            switch (eventType)
            {
                case EventType.DocumentAdded:
                case EventType.DocumentAdding:
                case EventType.DocumentRemoved:
                case EventType.BeginProductsUploading:
                case EventType.ProductUploading:
                case EventType.ProductsUploaded:
                case EventType.BeginTableUploading:
                case EventType.RowUploading:
                case EventType.TableUploaded:
                    direction = FlowDirection.ToSmarts;
                    break;

                case EventType.GetDocument:
                case EventType.DocumentFinished:
                case EventType.DocumentAppointed:
                case EventType.ListDocuments:
                case EventType.TableRequest:
                case EventType.ProductNotFound:
                case EventType.ProductsNotFound:
                case EventType.DocumentAppointing:
                case EventType.DocumentChanged:
                case EventType.DocumentReleased:
                case EventType.ListProducts:
                case EventType.GetProductByPartOfName:
                    direction = FlowDirection.FromSmarts;
                    break;
            }

            return direction;
        }

        protected object ProcessOrderedConectors(FlowDirection direction, EventType eventType, ServerEventParams prms, ref ServerEventResult ret, ref object customObj)
        {
            if (direction == FlowDirection.FromSmarts)            
                return this.ProcessOrderedConnectorsStrait(eventType, prms, ref ret, ref customObj);            
            else            
                return this.ProcessOrderedConnectorsReverce(eventType, prms, ref ret, ref customObj);            
        }

        protected object ProcessOrderedConnectorsStrait(EventType eventType, ServerEventParams prms, ref ServerEventResult ret, ref object customObj)
        {
            if (orderedConnectorsList.Count == 0)
                return ret.PreviousResult;

            int i = 0;
            while (i < orderedConnectorsList.Count)
            {
                try
                {
                    ret.Result = RunConnectorEvent(orderedConnectorsList[i], null, eventType, prms, ref ret, ref customObj);
                }
                catch (Exception ex)
                {
                    i--;                    
                    while (i >= 0)
                    {                        
                        RunConnectorEvent(orderedConnectorsList[i], null, eventType | EventType.ErrorProcessor, prms, ref ret, ref customObj);
                        i--;
                    }
                    throw ex;
                }

                i++;
            }

            return ret.Result;
        }

        protected object ProcessOrderedConnectorsReverce(EventType eventType, ServerEventParams prms, ref ServerEventResult ret, ref object customObj)
        {
            int i = orderedConnectorsList.Count - 1;
            while (i >= 0)
            {
                try
                {
                    ret.Result = RunConnectorEvent(orderedConnectorsList[i], null, eventType, prms, ref ret, ref customObj);
                }
                catch (Exception ex)
                {
                    i++;                    
                    while (i < orderedConnectorsList.Count)
                    {                        
                        RunConnectorEvent(orderedConnectorsList[i], null, eventType | EventType.ErrorProcessor, prms, ref ret, ref customObj);
                        i++;
                    }
                    throw ex;
                }
                i--;
            }

            return ret.Result;
        }




        private static string userIdOpParamName = "userId";
        private static string documentTypeNameOpParamName = "documentTypeName";
        private static string deviceInfoOpParamName = "deviceInfo";
        private static string resultOpParamName = "Result";
        private static string needSaveDocOpParamName = "NeedSave";
        private static string needRestoreDocOpParamName = "NeedRestore";
        private static string stopOpParamName = "Stop";



        #endregion

        /// <summary>
        /// Добавляет или заменяет элемент в переданном списке (список передается как ссылка!)
        /// </summary>
        /// <typeparam name="T">Тип элемента списка</typeparam>
        /// <param name="newItem">Новый элемент списка</param>
        /// <param name="innerList">Список, в котором добавить или заменить элемент</param>
        /// <param name="func">Передает два объекта, возвращает равны ли они</param>
        private void AddOrReplaceItemInList<T>(T newItem, IList<T> innerList, Copmare<T, T> func)
        {
            bool isFound = false;
            for (int i = 0; i < innerList.Count; i++)
            {
                if (func(innerList[i], newItem))
                {
                    innerList[i] = newItem;
                    isFound = true;
                    break;
                }
            }
            if (!isFound)
                innerList.Add(newItem);

        }


        private static bool IsApplicationValid(EventProcessorAttribute evproc)
        {
            if (string.IsNullOrEmpty(evproc.Application) || evproc.Application == "*")
                return true;

            var sessionsDataManager = StorageConnector.Instance;
            var app = sessionsDataManager.GetCurrentApp().AppName.Trim();
            if (evproc.NameMatching == AppNameMatchingType.Exact)
                return evproc.Application.Trim() == app;
            else if (evproc.NameMatching == AppNameMatchingType.WildCard)
                return compareWithWildcards(app, evproc.Application);
            else if (evproc.NameMatching == AppNameMatchingType.RegEx)
            {
                var r = new Regex(evproc.Application);
                return r.IsMatch(app);
            }
            return false;
        }

        private static bool compareWithWildcards(string str, string pattern)
        {
            var tempPattern = pattern.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
            var starts = !pattern.StartsWith("*");
            foreach (var tp in tempPattern)
            {
                var contans = starts ? str.StartsWith(tp) : str.IndexOf(tp) >= 0;
                if (!contans)
                    return false;

                starts = false;
                str = str.Substring(str.IndexOf(tp) + tp.Length);
            }
            return true;
        }
    }
}
