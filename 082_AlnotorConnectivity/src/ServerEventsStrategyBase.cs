using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Linq;
using System.Reflection;
using Alnotor;
using Alnotor.Common;
using Alnotor.Warehouse;
using static Alnotor.Warehouse.Main;
using Alnotor.DataCollection;
using Alnotor.Collections;
using System.Text.RegularExpressions;
using System.Threading;
using Alnotor.Execution;

namespace Alnotor.Connectivity
{
	/// <summary>
	/// Реализует абстрактную стратегию обработки событий с коннекторами.
	/// <para>Данный класс ориентируется на версию событий коннекторов 2.0, но также поддерживает 1.0</para>
	/// </summary>
	public class ServerEventsStrategyBase : IServerEventsStrategy
	{
		public const string KEY_CONN_TYPE = "CONNECTOR_TYPE";
		public const string KEY_CONN_ID = "CONNECTOR_ID";
		public const string KEY_INITIALIZED = "INITIALIZED";
		public const string KEY_DETAILS = "DETAILS";
		public const string DELIM_circumflexus = "^"; //	Разделитель для констант
		public const string DELIM_tilde = "~"; //	Разделитель для констант (контроль пар константа-значение)

		protected ConnectivityManager manager = new ConnectivityManager();
		private List<OrderedConnector> orderedConnectorsList = new List<OrderedConnector>();
		private Dictionary<EventType, Dictionary<string, MethodInfo>> generalEventsProcessors = new Dictionary<EventType, Dictionary<string, MethodInfo>>();
		private Dictionary<EventType, Dictionary<string, Dictionary<string, MethodInfo>>> documentEventsProcessors = new Dictionary<EventType, Dictionary<string, Dictionary<string, MethodInfo>>>();
		private Dictionary<string, IConnectivityBase> generalConnectorsList = new Dictionary<string, IConnectivityBase>();
		private Dictionary<EventType, List<ServerEventInvokeInfo>> eventTypeToInvokeInfo = new Dictionary<EventType, List<ServerEventInvokeInfo>>();
		private ThreadSafeCollection<Thread> threads = new ThreadSafeCollection<Thread>();

		public ServerEventsStrategyBase()
		{
			manager.DeinitializingAll += new EventHandler(Manager_DeinitializingAll);
		}

		/// <summary>
		/// Добавляет коннектор в управляемую стратегией коллекцию
		/// </summary>
		/// <param name="connector">Добавляемый объект коннектора</param>
		public void AddConnector(IConnectivityBase connector)
		{
			if (connector == null)
			{
				throw new ArgumentNullException("connector");
			}

			if (connector is OrderedConnector)
			{
				// A connector with an Id already in the list replaces that entry instead of being
				// added twice.
				AddOrReplaceItemInList((OrderedConnector)connector, orderedConnectorsList, delegate (OrderedConnector item, OrderedConnector newItem) { return item.Id == newItem.Id; } );
				// The list is sorted again after every add, so the position of a replaced
				// connector can change.
				orderedConnectorsList = orderedConnectorsList.OrderBy(item => getItemOrderCode(item)).ToList();
			}
			else
			{
				// The Id is the key, so adding again with the same Id overwrites the earlier
				// connector.
				generalConnectorsList[connector.Id] = connector;
			}

			if (connector is OrderedConnector)
			{
				CollectEventProcessors(connector);
			}
		}

		/// <summary>
		/// Удаляет все ранее добавленные коннекторы из управляемой стратегией коллекции
		/// </summary>
		public void ClearConnections()
		{
			ClearHandlers();
			generalConnectorsList.Clear();
			generalConnectorsList = new Dictionary<string, IConnectivityBase>();
			orderedConnectorsList.Clear();
			orderedConnectorsList = new List<OrderedConnector>();

			generalEventsProcessors.Clear();
			generalEventsProcessors = new Dictionary<EventType, Dictionary<string, MethodInfo>>();
			documentEventsProcessors.Clear();
			documentEventsProcessors = new Dictionary<EventType, Dictionary<string, Dictionary<string, MethodInfo>>>();
		}
		
		/// <summary>
		/// Добавляет обработчик, не связанный с обработчиками, привязанными к коннекторам и предустановленными атрибутами
		/// </summary>
		/// <param name="invokeInfo">Параметры вызова коннектора</param>
		public void AddHandler(ServerEventInvokeInfo invokeInfo)
		{
			if (invokeInfo == null)
			{
				throw new ArgumentNullException("invokeInfo");
			}

			List<ServerEventInvokeInfo> invokesInfo;
			if (!eventTypeToInvokeInfo.ContainsKey(invokeInfo.EventType))
			{
				invokesInfo = new List<ServerEventInvokeInfo>();
				eventTypeToInvokeInfo[invokeInfo.EventType] = invokesInfo;
			}
			else
			{
				invokesInfo = eventTypeToInvokeInfo[invokeInfo.EventType];
			}

			AddOrReplaceItemInList(invokeInfo, invokesInfo, delegate (ServerEventInvokeInfo item, ServerEventInvokeInfo newItem) { return item.ConnectorId == newItem.ConnectorId; } );

			// Attribute handlers are only collected if the connector was added through
			// AddConnector before this call.
			if (generalConnectorsList.ContainsKey(invokeInfo.ConnectorId))
			{
				IConnectivityBase connector = generalConnectorsList[invokeInfo.ConnectorId];
				if (connector is IEventsProcessor)
				{
					CollectEventProcessors(connector, invokeInfo.EventType);
				}
			}
		}

		/// <summary>
		/// Собирает и добавляет обработчики указанного коннектора на основе его свойств
		/// </summary>
		/// <param name="connector">Коннектор</param>
		public void CollectEventHandlers(IEventsProcessor connector)
		{
			PropertyInfo[] properties = connector.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach (PropertyInfo property in properties)
			{
				var attributes = property.GetCustomAttributes(typeof(EventHandlerPropertyAttribute), true);
				if (attributes.Length > 0)
				{
					EventHandlerPropertyAttribute attribute = attributes[0] as EventHandlerPropertyAttribute;
					string methodName = property.GetValue(connector, null) as string;
					if (!string.IsNullOrEmpty(methodName))
					{
						ServerEventInvokeInfo invokeInfo = new ServerEventInvokeInfo(attribute.EventType, connector.Id, methodName);

						AddHandler(invokeInfo);
					}
				}
			}
		}

		/// <summary>
		/// Удаляет все ранее добавленные обработчики и заменяет коллекцию их хранения на новую
		/// </summary>
		public void ClearHandlers()
		{
			eventTypeToInvokeInfo.Clear();
			eventTypeToInvokeInfo = new Dictionary<EventType, List<ServerEventInvokeInfo>>();
		}

		/// <summary>
		/// Запускает обработку события с указанными параметрами
		/// </summary>
		/// <param name="eventType">Тип события</param>
		/// <param name="prms">Параметры для вызова обработчиков события</param>
		/// <returns>Результат обработки события (не ноль, если это событие предполагает получение данных)</returns>
		public virtual object RunEvent(EventType eventType, ServerEventParams prms)
		{
			return RunEventInternal(eventType, prms);
		}

		/// <summary>
		/// Проверяет, добавлены ли обработчики для указанного события
		/// </summary>
		/// <param name="eventType">Тип события</param>
		/// <returns>True, если события существуют, в противном случае - false</returns>
		public bool EventExists(EventType eventType)
		{
			//	Вначале смотрим, зпарегистрирован ли для заданного события хоть один обработчик
			if (eventTypeToInvokeInfo.ContainsKey(eventType))
			{
				List<ServerEventInvokeInfo> invokesInfo = eventTypeToInvokeInfo[eventType];
				if (invokesInfo != null && invokesInfo.Count > 0)
				{
					return true;
				}
			}

			//	Затем - обработчики по типу документа
			if (documentEventsProcessors.ContainsKey(eventType) && documentEventsProcessors[eventType].Count > 0)
			{
				return true;
			}

			//	Затем - любые обработчики
			if (generalEventsProcessors.ContainsKey(eventType) && generalEventsProcessors[eventType].Count > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Собирает и добавляет все обработчики указанных событий указанного коннектора на основе его атрибутов
		/// </summary>
		/// <param name="connector">Коннектор</param>
		private void CollectEventProcessors(IConnectivityBase connector, EventType eventType = EventType.AllEvents)
		{
			Type connectorType = connector.GetType();
			MethodInfo[] methods = connectorType.GetMethods();
			foreach (var method in methods)
			{
				Object[] attrs = method.GetCustomAttributes(false);
				foreach (Attribute attr in attrs)
				{
					if (attr is DocumentEventProcessorAttribute)
					{
						DocumentEventProcessorAttribute docEvProc = attr as DocumentEventProcessorAttribute;
						// With AllEvents every attributed method is collected. Otherwise only
						// methods for the given event type are. A document type of null is stored
						// under the "*" key.
						if (IsApplicationValid(docEvProc) && (eventType == EventType.AllEvents || docEvProc.EventType == eventType))
						{
							if (!documentEventsProcessors.ContainsKey(docEvProc.EventType))
							{
								documentEventsProcessors[docEvProc.EventType] = new Dictionary<string, Dictionary<string, MethodInfo>>();
							}
							string docType = docEvProc.DocumentType == null ? "*" : docEvProc.DocumentType;
							if (!documentEventsProcessors[docEvProc.EventType].ContainsKey(docType))
							{
								documentEventsProcessors[docEvProc.EventType][docType] = new Dictionary<string, MethodInfo>();
							}

							// Each connector has at most one method per event and document type. A
							// later method with the same key overwrites the earlier one.
							documentEventsProcessors[docEvProc.EventType][docType][connector.Id] = method;
						}
					}
					else if (attr is EventProcessorAttribute)
					{
						EventProcessorAttribute evproc = attr as EventProcessorAttribute;
						if (IsApplicationValid(evproc))
						{
							if (eventType == EventType.AllEvents || evproc.EventType == eventType)
							{
								if (!generalEventsProcessors.ContainsKey(evproc.EventType))
								{
									generalEventsProcessors[evproc.EventType] = new Dictionary<string, MethodInfo>();
								}

								generalEventsProcessors[evproc.EventType][connector.Id] = method;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Обработка элемента данных полученных данных
		/// </summary>
		/// <param name="eventType">Тип события</param>
		/// <param name="prms">Параметры события</param>
		/// <returns></returns>
		protected virtual object RunEventInternal(EventType eventType, ServerEventParams prms)
		{
			List<ServerEventInvokeInfo> invokeInfo = null;

			// Есть ли коннекторы, полностью привязанные к полученному событию
			if (eventTypeToInvokeInfo.ContainsKey(eventType))
			{
				//	И если да, то беремназания коннекторов формата 1.0 и вызываем их в первую очередь.
				//	В принции, OrderedConnector существует даже в формате 1.0, так что его можно обрабатывать вместе с упорядоченными
				invokeInfo = eventTypeToInvokeInfo[eventType];
			}
			object res = null;
			object customObj = null;
			ServerEventResult ret = new ServerEventResult();
			if (invokeInfo != null)
			{
				//	Пробежались по всем коннекторам, зарегистрированным для обработки этого события
				foreach (var info in invokeInfo)
				{
					if (info.IsZalvaVikOperation)
					{
						res = RunOperationEvent(info.MethodName, eventType, prms, ref ret, ref customObj);
					}
					else if (generalConnectorsList.ContainsKey(info.ConnectorId))
					{
						IConnectivityBase connector = generalConnectorsList[info.ConnectorId];	//	Ищем коннектор по ИД
						res = RunConnectorEvent(connector, info.MethodName, eventType, prms, ref ret, ref customObj);	//	И вызываем его обработчик события
					}
				}
			}

			//	Затем беремназания коннекторов формата 2.0 (когда подписка не прямая, а через атрибуты)
			res = ProcessOrderedConectors(GetFlowDirection(eventType), eventType, prms, ref ret, ref customObj);
			prms.IsDemo = ret.IsDemo;

			// Only the value from the ordered pass is returned, because res is overwritten after
			// the direct handlers. The direct handlers still shape that value through the shared
			// ret, whose PreviousResult carries the combined result across both passes.
			return res;	//	И возвращаем результат последнего обработчика, надеясь, что он вернул нужное, 
						//	т.к. невозможно опредить, кто из обработчиков выполнялся последним и вернул нужные данные
		}

		/// <summary>
		/// Обрабатывает основное событие коннектора
		/// </summary>
		/// <param name="connector">Коннектор, обрабатывающий событие</param>
		/// <param name="methodName">Имя метода коннектора, предоставляющего обработку события</param>
		/// <param name="eventType">Тип обрабатываемого события</param>
		/// <param name="prms">Параметры события</param>
		/// <param name="ret">Ссылка на результат вызова предыдущего коннектора в упорядоченном вызове</param>
		/// <returns>Результат обработки события. Возвращает результат обработки события от данно коннектора. Если коннектор не обрабатывает событие, то возвращает результат обработки события, полученный в ret</returns>
		protected virtual object RunConnectorEvent(IConnectivityBase connector, string methodName, EventType eventType, ServerEventParams prms, ref ServerEventResult ret, ref object customObj)
		{
			// A disabled connector is skipped, and the accumulated result passes through
			// unchanged.
			if (!connector.Enabled)	//	Если коннектор неактивен, результат обработки не изменится.
			{
				return ret.PreviousResult;
			}

			ret.ConnectorId = connector.Id;

			object res = ProcessConnectorEvent(connector, methodName, eventType, ret, prms);
			ret.Result = res;

			res = PostProcessEventResult(eventType, prms, ref ret, ref customObj);

			return res;
		}

		/// <summary>
		/// Обработка вызова Операции, на который пользователь подписался на события для взаимодействия с сервером
		/// Вызывается вместо RunConnectorEvent, если это специальный метод вызова операции
		/// </summary>
		/// <param name="operationName">Имя операции, по которой нужно найти Operation</param>
		/// <param name="eventType">Тип события</param>
		/// <param name="prms">Параметры события</param>
		/// <param name="ret">Ссылка на результат вызова предыдущей Операции в упорядоченном вызове</param>
		/// <returns>Результат обработки события. Возвращает результат обработки события от данной Операции. Если Операция не обрабатывает событие, то возвращает результат обработки события, полученный в ret</returns>
		protected object RunOperationEvent(string operationName, EventType eventType, ServerEventParams prms, ref ServerEventResult ret, ref object customObj)
		{
			// An empty name, an unknown operation, or an operation that does not run on the server
			// leaves the accumulated result unchanged.
			if (string.IsNullOrEmpty(operationName))
			{
				return ret.PreviousResult;
			}

			Operation op = Warehouse.Environment.Instance.Operations.FindByName(operationName);
			if (op == null)
			{
				return ret.PreviousResult;
			}

			if (!op.ServerHosted)
			{
				Log.Write(string.Format("Операция '{0}' задана как обработчик для события изменения статуса документа, но не отмечена как выполняемая на сервере.", operationName));
				return ret.PreviousResult;
			}

			object res = RunOperationEvent(op, eventType, prms, ref ret, ref customObj);
			ret.Result = res;

			res = PostProcessEventResult(eventType, prms, ref ret, ref customObj);

			return res;
		}

		/// <summary>
		/// Помечает, надо ли вызывать обработчик для этого события у выбранного коннектора
		/// </summary>
		/// <param name="connector">Коннектор</param>
		/// <param name="methodName">Имя метода коннектора для вызова обработчика события</param>
		/// <param name="eventType">Тип обрабатываемого события</param>
		/// <param name="prevRet">Результат обработки события предыдущим коннектором в упорядоченном списке, если он есть</param>
		/// <param name="prms">Параметры события</param>
		/// <returns>True - обработать событие, иначе - false</returns>
		protected virtual bool BeforeCallEventHandler(IConnectivityBase connector, string methodName, EventType eventType, ServerEventResult prevRet, ServerEventParams prms)
		{
			return true;
		}

		/// <summary>
		/// Обрабатывает и комбинирует результат вызова обработчика события.
		/// </summary>
		/// <param name="eventType">Тип собятия</param>
		/// <param name="prms">Исходные данные для вызова обработчика события</param>
		/// <param name="res">Результат вызова обработчика события для указанного входного параметра</param>
		/// <returns>Итоговый результат после обработки нового результата. Обязательно вернет один из входных параметров: предыдущий или полученный результат.</returns>
		protected virtual object PostProcessEventResult(EventType eventType, ServerEventParams prms, ref ServerEventResult res, ref object customObj)
		{
			// A null result leaves the accumulated value unchanged, so a handler that returns
			// nothing does not erase earlier results.
			if (res.Result != null)
			{
				//	Для некоторых типов событий необходимы накопительные действия
				if (res.Result is IList)	//	Более жесткая проверка на IsList, т.к. она может не считать список, если это не обобщенная коллекция
				{
					if (res.PreviousResult == null)
					{
						res.PreviousResult = res.Result;
					}
					else
					{
						foreach (var item in (IList)(res.Result))
						{
							//	ВНИМАНИЕ: кроме добавления, достойного альтернативы нет
							((IList)(res.PreviousResult)).Add(item);
						}
					}
				}
				else
				{
					res.PreviousResult = res.Result;
				}
			}

			return res.PreviousResult;
		}

		private void Manager_DeinitializingAll(object sender, EventArgs e)
		{
			StopThreads();
		}

		private void StopThreads()
		{
			// Aborts each live call thread that is still registered. Errors from Abort are ignored
			// so that shutdown can go on.
			foreach (Thread th in threads)
			{
				if (th.IsAlive)
				{
					try
					{
						Log.Write(string.Format(MultiLang.TR.Translate("BMG0XA-815", "Interrupting the {0}connector call flow "), th.Name), Log.LogType.Warning);
						th.Abort();
					}
					catch
					{

					}
				}
			}

			threads.Clear();
		}

		private object ProcessConnectorEvent(IConnectivityBase connector, string methodName, EventType eventType, ServerEventResult prevRet, ServerEventParams prms)
		{
			object ret = null;
			Exception inThreadEx = null;
			// Each loop pass is one attempt. A pass exits through break or return, throws on
			// timeout under the Exception behaviour, or repeats after reinitialising the connector
			// under ReInvoke. Under ReInvoke a connector that always hangs is called again with no
			// limit.
			while (true)
			{
				ret = null;
				inThreadEx = null;

				//	Проверяем, нужно ли вызывать обработчик события для этого коннектора - статус коннектора, его константы, и обработчик операций для событий изменения документов
				int timeout = -1;
				if (!BeforeCallEventHandler(connector, methodName, eventType, prevRet, prms))
				{
					return ret;
				}

				if (connector is IConnector)
				{
					IConnector conn = connector as IConnector;
					// The value -1 means wait without limit, the form WaitOne takes. A zero
					// Timeout, or a connector that handles its own timeouts, waits forever.
					timeout = conn.IsSelfTimeoutBehavior ? -1 : (conn.Timeout == 0 ? -1 : conn.Timeout);

					int initTimeout = 0;
					// Waits in 500 ms steps until the manager has finished initialising. With a
					// limit of 2000 ms, the wait gives up after the fifth step, at 2500 ms. With
					// no limit it can wait forever.
					while (manager.Initializing)
					{
						Thread.Sleep(500);

						initTimeout += 500;
						if (timeout > 0 && initTimeout > timeout)
						{
							throw new Exception("Невозможно сделать вызов, так как все еще выполняется первичная инициализация внешних модулей.");
						}
					}
				}

				if (manager.Deinitializing)
				{
					throw new Exception("Невозможно сделать вызов, так как выполняется деинициализация внешних модулей.");
				}

				//	Конец проверок
				//--------------------------------------------------

				//	Создаем структуру актуальных данных
				//	Запускаем обработчик события на потоке
				//	Сообщаем текущему потоку, чтобы он ждал
				//	Когда таймаут сработает или второй поток сообщит нам о том, что он отработал, то завершаем дальнейшую обработку
				bool finished = false;
				ManualResetEvent mre = new ManualResetEvent(false);

				Thread connectorThread = null;
				// HttpContext.Current is held per thread, so it is captured here and set again on
				// the handler's thread. Handlers that run on that thread then see the request of the
				// caller.
				var context = HttpContext.Current;
				var handlerFunc = new WaitCallback((s) =>
				{
					HttpContext.Current = context;
					ServerSession sessionObj = null;
					connectorThread = Thread.CurrentThread;
					connectorThread.Name = string.Format("{0}.{1}", connector.Id, eventType);
					// The thread is registered so that StopThreads can abort it when the manager
					// deinitialises. It is removed again once the wait below ends.
					threads.Add(connectorThread);

					try
					{
						if (!connector.Initialized)
						{
							try
							{
								//	Если коннектор ошибочно сам не отвалился, надо его вызвать еще раз
								manager.InitializeConnector(connector);
							}
							catch (Exception ex0)
							{
								string fullName = connector.GetType().FullName;
								// The message is built from KEY~'value' pairs joined by ^,
								// following the delimiter constants declared above.
								string details = string.Format(KEY_CONN_TYPE + DELIM_tilde + "'{0}'" + DELIM_circumflexus + KEY_CONN_ID + DELIM_tilde + "'{1}'" + DELIM_circumflexus + KEY_INITIALIZED + DELIM_tilde + connector.Initialized.ToString(), fullName, connector.Id);
								string dets = Log.GetUIExceptionMessage(ex0);
								if (!String.IsNullOrEmpty(dets))
								{
									details += DELIM_circumflexus + KEY_DETAILS + DELIM_tilde + dets + DELIM_circumflexus;
								}
								InvalidOperationException ex = new InvalidOperationException(details);
								throw ex;
							}
						}

						sessionObj = ServerSession.Add(prms.DeviceInfo, prms.ClientIp, prms.AppInstanceId);
						sessionObj.AddSessionToEventCalls = prms.AddSessionToEventCalls;
						// Passes the combined result of the handlers before this one to the
						// session, so this handler can read what they produced.
						sessionObj.PreviousEventCallResult = prevRet.PreviousResult;

						// Handler lookup order: a document-type handler first, then a general
						// attribute handler, then the named method of a 1.0-style connector. Only
						// the first match runs.
						if (IsExistsDocumentEventHandler(connector.Id, eventType, prms.DocumentType))
						{
							ret = ProcessDocumentEvent(connector, eventType, prevRet, prms);
						}
						else if (IsExistsGeneralEventHandler(connector.Id, eventType))
						{
							ret = ProcessGeneralEvent(connector, eventType, prevRet, prms);
						}
						else if (connector is IConnector && !string.IsNullOrEmpty(methodName))
						{
							ret = ProcessOldStyleConnectorEvent(connector as IConnector, methodName, eventType, prms);
						}

						return;
					}
					catch (ThreadAbortException)
					{
						return;
					}
					catch (Exception ex)
					{
						// An exception in the handler is stored and thrown again on the calling
						// thread after the loop, because exceptions on the handler's thread cannot be
						// caught by the caller.
						inThreadEx = ex;
						return;
					}
					finally
					{
						if (sessionObj != null)
						{
							ServerSession.Remove(sessionObj.Id);
						}

						// The flag is set before the event is signalled. This lets the caller tell
						// completion apart from a timed-out wait.
						finished = true;
						mre.Set();
					}
				});

				new Thread(() => handlerFunc(null)) { IsBackground = true }.Start();

				mre.WaitOne(timeout);
				threads.Remove(connectorThread);

				if (finished)
				{
					break;
				}

				try
				{
					if (connectorThread != null)
					{
						connectorThread.Abort();
					}
				}
				catch (Exception ex)
				{
					Log.Write(ex, Log.LogType.Warning);
				}

				if (!(connector is IConnector))
				{
					break;
				}

				IConnector conn2 = connector as IConnector;
				if (conn2.TimeoutBehavaior == TimeoutBehavaior.ThrowException)
				{
					throw new TimeoutException(string.Format("Коннектор {0} не завершил обработку события {1} за {2} мс", connector.Id, eventType, timeout));
				}
				else if (conn2.TimeoutBehavaior == TimeoutBehavaior.ReInvoke)
				{
					//пробуем вызвать коннектор заново
					ConnectivityManager.DeinitializeConnector(connector);
					manager.InitializeConnector(connector, false);
				}
				else
				{
					break;
				}
			}

			if (inThreadEx != null)
			{
				throw inThreadEx;
			}

			return ret;
		}

		protected bool IsExistsDocumentEventHandler(string connectorId, EventType eventType, string documentTypeName)
		{
			Dictionary<string, MethodInfo> dictForProc = null;

			dictForProc = getProcessorsForEventType(eventType, documentTypeName);

			// For an event with the error flag set and no handler of its own, the ErrorProcessor
			// handlers for the document type are used instead.
			if (dictForProc == null && eventType.ErrorFlagSet())
			{
				dictForProc = getProcessorsForEventType(EventType.ErrorProcessor, documentTypeName);
			}
			if (dictForProc != null && dictForProc.ContainsKey(connectorId))
			{
				return true;
			}

			return false;
		}

		private IList<Document> StopTrackingDocumentsNotInStorage(object[] actualParameters)
		{
			if (actualParameters == null || actualParameters.Length == 0)
			{
				return null;
			}

			List<Document> deactivatedDocuments = new List<Document>();
			foreach (var item in actualParameters)
			{
				Document doc = item as Document;
				if (doc != null && doc.IsTrackingEnabled)
				{
					Document docFromStorage = DocumentStorage.Documents.FindById(doc.Id);
					// A tracked document that is not the instance held in storage has tracking
					// paused for the duration of the call. Tracking is always turned back on in
					// the finally block below.
					if (docFromStorage == null || docFromStorage != doc)
					{
						deactivatedDocuments.Add(doc);
						doc.StopTracking();
					}
				}
			}

			return deactivatedDocuments;
		}

		/// <summary>
		/// Обработать событие, связанное с документом, внутреннее событие WarehouseManager.
		/// </summary>
		/// <param name="connector"></param>
		/// <param name="eventType"></param>
		/// <param name="prevRet"></param>
		/// <param name="prms"></param>
		/// <returns>Возвращает результат работы обработчика, что будет возвращен из ZalvaVik, WindBase-коннектора или Direct-коннектора</returns>
		private object ProcessDocumentEvent(IConnectivityBase connector, EventType eventType, ServerEventResult prevRet, ServerEventParams prms)
		{
			Dictionary<string, MethodInfo> dictForProcDocSp = null;

			dictForProcDocSp = getProcessorsForEventType(eventType, prms.DocumentType);

			if (dictForProcDocSp == null && eventType.ErrorFlagSet())
			{
				dictForProcDocSp = getProcessorsForEventType(EventType.ErrorProcessor, prms.DocumentType);
			}
			if (dictForProcDocSp != null && dictForProcDocSp.ContainsKey(connector.Id))
			{
				object[] parameters = null;

				if (connector is OrderedConnector)
				{
					parameters = prms.GetOrderedConnectorParameters(eventType, prevRet);
				}
				else
				{
					parameters = prms.GetDocumentEventParameters();
				}
				IList<Document> deactivatedDocuments = StopTrackingDocumentsNotInStorage(parameters);

				try
				{
					return dictForProcDocSp[connector.Id].Invoke(connector, parameters);
				}
				catch (Exception ex)
				{
					Exception lex = new Exception(string.Format(MultiLang.TR.Translate("BMHV9w-868", "Ошибка исполнения коннектора {0} для документа типа {1}, событие {2}"), connector.Id, prms.DocumentType, eventType), ex);
					Log.Write(lex);
					throw ex;
				}
				finally
				{
					if (deactivatedDocuments != null)
					{
						foreach (Document doc in deactivatedDocuments)
						{
							doc.StartTracking();
						}
					}
				}
			}

			return null;
		}

		protected bool IsExistsGeneralEventHandler(string connectorId, EventType eventType)
		{
			return generalEventsProcessors.ContainsKey(eventType) && generalEventsProcessors[eventType].ContainsKey(connectorId);
		}

		private object ProcessGeneralEvent(IConnectivityBase connector, EventType eventType, ServerEventResult prevRet, ServerEventParams prms)
		{
			if (generalEventsProcessors.ContainsKey(eventType) && generalEventsProcessors[eventType].ContainsKey(connector.Id))
			{
				object[] parameters = null;

				if (connector is OrderedConnector)
				{
					parameters = prms.GetOrderedConnectorParameters(eventType, prevRet);
				}
				else
				{
					parameters = prms.GetGeneralEventParameters();
				}

				try
				{
					return generalEventsProcessors[eventType][connector.Id].Invoke(connector, parameters);
				}
				catch (Exception ex)
				{
					Exception lex = new Exception(string.Format(MultiLang.TR.Translate("BMHV9w-869", " {0} connector execution error for {1}event "), connector.Id, eventType), ex);
					Log.Write(lex);
					throw ex;
				}
			}
			return null;
		}

		private object ProcessOldStyleConnectorEvent(IConnector connector, string methodName, EventType eventType, ServerEventParams prms)
		{
			object[] parameters = prms.GetOldStyleConnectorParameters(eventType);
			try
			{
				return connector.InvokeMethod(methodName, parameters);
			}
			catch (Exception ex)
			{
				Exception lex = new Exception(string.Format("Ошибка исполнения коннектора {0} для события {1}, обработчик {2}", connector.Id, eventType, methodName), ex);
				Log.Write(lex);
				throw ex;
			}
		}

		private Dictionary<string, MethodInfo> getProcessorsForEventType(EventType eventType, string documentType)
		{
			Dictionary<string, MethodInfo> dictForProc = null;

			if (documentEventsProcessors.ContainsKey(eventType) && documentEventsProcessors[eventType] != null)
			{
				// An exact document type wins over the "*" entry. A null documentType would make
				// ContainsKey throw.
				if (documentEventsProcessors[eventType].ContainsKey(documentType))
				{
					dictForProc = documentEventsProcessors[eventType][documentType];
				}
				else if (documentEventsProcessors[eventType].ContainsKey("*"))
				{
					dictForProc = documentEventsProcessors[eventType]["*"];
				}
			}

			return dictForProc;
		}

		private static int getItemOrderCode(OrderedConnector item)
		{
			// A configured order of zero or more wins. Otherwise the class attribute decides, and
			// 0 is the fallback. OrderBy is stable, so items with equal codes keep the order in
			// which they were added.
			if (item.ConfiguredOrder >= 0)
			{
				return item.ConfiguredOrder;
			}

			Type itemType = item.GetType();
			var attrArr = itemType.GetCustomAttributes(typeof(ConnectionExecutionOrderAttribute), false);
			if (attrArr.Length == 1)
			{
				ConnectionExecutionOrderAttribute exOrderAttr = attrArr[0] as ConnectionExecutionOrderAttribute;
				return exOrderAttr.ExecutionOrder;
			}

			return 0;
		}

		protected FlowDirection GetFlowDirection(EventType eventType)
		{
			FlowDirection direction = FlowDirection.ToSmarts;
			switch (eventType)
			{
				case (EventType.DocumentAdded):
				case (EventType.DocumentAdding):
				case (EventType.DocumentRemoved):
				case (EventType.BeginProductsUploading):
				case (EventType.ProductUploading):
				case (EventType.ProductsUploaded):
				case (EventType.BeginTableUploading):
				case (EventType.RowUploading):
				case (EventType.TableUploaded):
					direction = FlowDirection.ToSmarts;
					break;
				case (EventType.GetDocument):
				case (EventType.DocumentFinished):
				case (EventType.DocumentAppointed):
				case (EventType.ListDocuments):
				case (EventType.TableRequest):
				case (EventType.ProductNotFound):
				case (EventType.ProductsNotFound):
				case (EventType.DocumentAppointing):
				case (EventType.DocumentChanged):
				case (EventType.DocumentReleased):
				case (EventType.ListProducts):
				case (EventType.GetProductByPartOfName):
					direction = FlowDirection.FromSmarts;
					break;
				default:
					break;
			}

			return direction;
		}

		protected object ProcessOrderedConectors(FlowDirection direction, EventType eventType, ServerEventParams prms, ref ServerEventResult ret, ref object customObj)
		{
			if (direction == FlowDirection.ToSmarts)
			{
				return ProcessOrderedConnectorsStrait(eventType, prms, ref ret, ref customObj);
			}
			else
			{
				return ProcessOrderedConnectorsReverce(eventType, prms, ref ret, ref customObj);
			}
		}

		protected object ProcessOrderedConnectorsStrait(EventType eventType, ServerEventParams prms, ref ServerEventResult ret, ref object customObj)
		{
			if (orderedConnectorsList.Count == 0)
			{
				return ret.PreviousResult;
			}

			for (int i = 0; i < orderedConnectorsList.Count; i++)
			{
				try
				{
					ret.Result = RunConnectorEvent(orderedConnectorsList[i], null, eventType, prms, ref ret, ref customObj);
				}
				catch (Exception ex)
				{
					// On failure, the connectors that already ran, from the one before the failed
					// one back to the first, get a callback with the event type masked by
					// ErrorProcessor. The failed connector itself gets no callback.
					--i;
					for (; i >= 0; --i)
					{
						// If one of these error callbacks throws, the callback loop stops there
						// and that exception replaces the original one.
						RunConnectorEvent(orderedConnectorsList[i], null, eventType & EventType.ErrorProcessor, prms, ref ret, ref customObj);
					}
					throw ex;
				}
			}

			return ret.Result;
		}

		protected object ProcessOrderedConnectorsReverce(EventType eventType, ServerEventParams prms, ref ServerEventResult ret, ref object customObj)
		{
			for (int i = orderedConnectorsList.Count - 1; i >= 0; i--)
			{
				try
				{
					ret.Result = RunConnectorEvent(orderedConnectorsList[i], null, eventType, prms, ref ret, ref customObj);
				}
				catch (Exception ex)
				{
					// This mirrors the forward walk: here the earlier connectors sit at higher
					// indexes, so the error callbacks run upward from the one after the failed
					// index to the end of the list.
					++i;
					for (; i < orderedConnectorsList.Count; i++)
					{
						RunConnectorEvent(orderedConnectorsList[i], null, eventType & EventType.ErrorProcessor, prms, ref ret, ref customObj);
					}
					throw ex;
				}
			}

			return ret.Result;
		}

		private static bool IsApplicationValid(EventProcessorAttribute evproc)
		{
			// An empty Application or "*" matches every application. An unknown matching type
			// matches none.
			if (string.IsNullOrEmpty(evproc.Application) || evproc.Application == "*")
			{
				return true;
			}

			string appName = AppInstance.AppName;
			if (evproc.NameMatching == AppNameMatchingType.Exact)
			{
				return evproc.Application.Trim() == appName;
			}
			else if (evproc.NameMatching == AppNameMatchingType.WildCard)
			{
				return compareWithWildcards(appName, evproc.Application);
			}
			else if (evproc.NameMatching == AppNameMatchingType.RegEx)
			{
				Regex rg = new Regex(evproc.Application);
				return rg.IsMatch(appName);
			}

			return false;
		}

		private static bool compareWithWildcards(string str, string pattern)
		{
			// Pieces between '*' are matched in order. The first piece must be a prefix unless the
			// pattern starts with '*'. A trailing literal is not pinned to the end, so "ab"
			// matches the pattern "a*b" but also "abc".
			string[] pp = pattern.Split(new string[] { "*" }, StringSplitOptions.RemoveEmptyEntries);
			bool start = !pattern.StartsWith("*");
			foreach (string item in pp)
			{
				bool succ;
				if (start)
				{
					succ = str.StartsWith(item);
				}
				else
				{
					succ = str.IndexOf(item) >= 0;
				}

				if (!succ)
				{
					return false;
				}

				start = false;

				// Matching continues after the first occurrence of the piece, so the pieces must
				// appear in pattern order without overlapping.
				str = str.Substring(str.IndexOf(item) + item.Length);
			}

			return true;
		}

		private void AddOrReplaceItemInList<T>(T newItem, IList<T> innerList, Copmare<T, T> func)
		{
			bool found = false;
			for (int i = 0; i < innerList.Count; i++)
			{
				if (func(innerList[i], newItem))
				{
					innerList[i] = newItem;
					found = true;
					break;
				}
			}

			if (!found)
			{
				innerList.Add(newItem);
			}
		}

		private delegate bool Copmare<T1, T2>(T1 obj1, T2 obj2);

		private static string userIdOpParamName = "userId";
		private static string documentTypeNameOpParamName = "documentTypeName";
		private static string deviceInfoOpParamName = "deviceInfo";
		private static string resultOpParamName = "Result";
		private static string needSaveDocOpParamName = "NeedSave";
		private static string needRestoreDocOpParamName = "NeedRestore";
		private static string stopOpParamName = "Stop";

		protected object RunOperationEvent(Operation operation, EventType eventType, ServerEventParams prms, ref ServerEventResult result, ref object customObj)
		{
			try
			{
				result.Result = null;
				Document tempDoc = GetDocumentFromServerEventParams(prms);

				// When the parameters carry no Document, a new one is built from the event's
				// document type, so the operation always gets a document.
				ActionSession session = new ActionSession(tempDoc, tempDoc.DocumentType);
				session[userIdOpParamName] = prms.DeviceInfo?.UserId;
				session[documentTypeNameOpParamName] = prms.DocumentType;
				session[deviceInfoOpParamName] = prms.DeviceInfo;

				// The accumulated earlier result is given to the operation as its Result variable.
				// The outputs below are copied back only when the operation completed
				// successfully.
				if (result != null && result.PreviousResult != null)
				{
					session[resultOpParamName] = result.PreviousResult;
				}

				ActionResult ar = OperationAction.Execute(operation, session);
				if (!string.IsNullOrEmpty(ar.Error))
				{
					Log.Write("Операция '" + operation.Name + "' вернула ошибку: " + ar.Error + ".", Log.LogType.Error);
				}

				if (ar.IsSuccess && ar.State == ApplicationState.Normal)
				{
					if (session.Contains(resultOpParamName) && !ReferenceEquals(session[resultOpParamName], result.PreviousResult))
					{
						result.Result = session[resultOpParamName];
					}
					if (session.Contains(needSaveDocOpParamName))
					{
						result.Set(needSaveDocOpParamName, session[needSaveDocOpParamName]);
					}
					if (session.Contains(needRestoreDocOpParamName))
					{
						result.Set(needRestoreDocOpParamName, session[needRestoreDocOpParamName]);
					}

					if (session.Contains(stopOpParamName))
					{
						result.Set(stopOpParamName, session[stopOpParamName]);
					}
				}
			}
			catch (Exception ex1)
			{
				// Failures are logged and turn into null. PostProcessEventResult treats null as no
				// change, so the chain goes on.
				Log.Write("Не удалось выполнить операцию '" + operation.Name + "'.", ex1);
				return null;
			}

			return result.Result;
		}

		private Document GetDocumentFromServerEventParams(ServerEventParams prms)
		{
			Document res = null;
			if (prms.CustomParameters != null && prms.CustomParameters.Length > 0)
			{
				res = prms.CustomParameters.OfType<Document>().FirstOrDefault();
			}
			if (res == null)
			{
				res = new Document();
				res.DocumentTypeName = prms.DocumentType;
			}
			
			return res;
		}

		protected bool RunDocumentEventOperation(Document doc, string operationName, out bool needSave, out bool needRestore)
		{
			BaseRuntimeContext ctx = BaseRuntimeContext.Current;
			needSave = false;
			needRestore = false;

			Operation op = Warehouse.Environment.Instance.Operations.FindByName(operationName);
			if (op == null)
			{
				// A missing operation counts as success, but a client-side operation counts as
				// failure.
				return true;
			}

			if (!op.ServerHosted)
			{	
				Log.Write(string.Format("Операция '{0}' задана как обработчик для события изменения статуса документа, но не отмечена как выполняемая на сервере.", operationName));
				return false;
			}

			try
			{
				ActionSession session = new ActionSession(doc, doc.DocumentType);
				ActionResult ar = OperationAction.Execute(op, session);

				needSave = Convertion.ToBoolean(session.GetVariableValue("NeedSave"));
				needRestore = Convertion.ToBoolean(session.GetVariableValue("NeedRestore"));

				if (!ar.IsSuccess && !string.IsNullOrEmpty(ar.Error))
				{
					Log.Write("Операция '" + operationName + "' вернула ошибку: " + ar.Error + ".", Log.LogType.Error);
				}

				return ar.IsSuccess;
			}
			catch (Exception ex1)
			{
				Log.Write("Не удалось выполнить операцию '" + operationName + "'.", ex1);
				needSave = false;
				// After an exception the document is flagged for restore and not for save.
				needRestore = true;
				return false;
			}
		}
	}
}
