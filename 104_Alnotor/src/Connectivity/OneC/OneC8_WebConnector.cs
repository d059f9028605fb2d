/*
 * Calls named methods on a 1C web service through one client and turns their string replies into
 * objects. The client is SOAP 1.2 when the URL ends in "1cws" and HTTP otherwise. The constructor
 * cleans the URL, builds the client, sets credentials and timeout, and sizes a semaphore. It then
 * sends IBSessionStart and runs the connection initialization. InvokeMethod repeats that
 * initialization while isInizialize1C is false, then sends each call through CallInvoke, which
 * counts in-flight calls, gates them with the semaphore and logs Bad Request bodies. Dispose
 * rejects further calls, sends IBSessionStop unless SendStart recorded a failed start, and
 * releases the client and semaphore.
 */
namespace Alnotor.Connectivity.OneC
{
	using Alnotor.Connectivity;
	using Alnotor.Connectivity.OneC.Http1CClient;
	using Alnotor.Connectivity.OneC.Web1CClient;
	using Alnotor.Warehouse;
	using System;
	using System.IO;
	using System.Net;
	using System.Text;
	using System.Threading;
	using C = Alnotor.Warehouse;

	/// <summary>
	/// Провайдер для подключения к сервисам 1С (HTTPAlnotorService и WSAlnotorService).
	/// </summary>
	internal class OneC8_WebConnector : IDisposable, ILogClient
	{
		/// <summary>
		/// Supplies the serializer, serialization type, auth method and domain used here.
		/// </summary>
		private OneC_8_Connector baseConnector;
		private bool isInizialize1C;
		/// <summary>
		/// Makes the flag check and the initialization call atomic, so concurrent first calls send
		/// the initialization only once.
		/// </summary>
		private readonly object lockInitializeConnectToSmarts = new object();

		/// <summary>
		/// Number of CallInvoke calls in progress, changed only through Interlocked.
		/// </summary>
		private int _connectionCount;

		private ILog log;

		/// <summary>
		/// Получить Сериализатор
		/// </summary>
		private Alnotor.DataCollection.ISerializer serializer
		{
			// Read from baseConnector on every access rather than kept in a field here.
			get
			{
				return baseConnector.GetSerializer();
			}
		}

		/// <summary>
		/// Uses ConnectorBase.Serializer, not the per-connector serializer; InvokeMethod calls it
		/// only for replies starting with "&lt;?xml".
		/// </summary>
		public object FromXml(string res)
		{
			return ConnectorBase.Serializer.Deserialize(res);
		}


		/// <summary>
		/// Инициализация подключения к Смарт-Клиенту
		/// </summary>
		private void InitializeConnectToSmarts()
		{
			try
			{
				// Returns before touching the flag, so it stays false and the next InvokeMethod
				// tries again.
				if (Main.AppInstance == null)
				{
					Log.Write("Невозможно вызвать функцию инициализации ИнициализацияПодключенияСМАРТС, так как приложение еще не установлено.");
					return;
				}

				lock (lockInitializeConnectToSmarts)
				{
					if (isInizialize1C == true)
					{
						return;
					}
					else
					{
						// In Auto mode the service is asked for its format. A reply of "json" in
						// any letter case selects Json; any other reply, including null or empty,
						// selects Xml.
						if (baseConnector.SerializationType == DataCollection.SerializationType.Auto)
						{
							var res = CallInvoke("ИнициализацияПодключенияСМАРТС", new object[] { "AutoSerialization" });
							var resStr = res as string;
							if (!string.IsNullOrEmpty(resStr) && resStr.ToLower() == "json")
							{
								baseConnector.SetAutoSerialization(DataCollection.SerializationType.Json);
							}
							else
							{
								baseConnector.SetAutoSerialization(DataCollection.SerializationType.Xml);
							}
						}
						else
						{
							// Otherwise the current server session, serialized in the configured
							// format, is sent.
							var serverSessionStr = GetServerSessionStr(serializer);
							CallInvoke("ИнициализацияПодключенияСМАРТС", new object[] { serverSessionStr });
						}
						isInizialize1C = true;
					}
				}

			}
			catch (System.Net.WebException ex)
			{
				// A connection failure or an HTTP 500/503 reply leaves the flag false and returns
				// early, so initialization is retried on the next call.
				if (ex.Status == WebExceptionStatus.ConnectFailure)
				{
					isInizialize1C = false;
					return;
				}
				else if (ex.Status == WebExceptionStatus.ProtocolError)
				{
					HttpWebResponse response = (HttpWebResponse)ex.Response;
					if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError ||
							response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable)
					{
						isInizialize1C = false;
						return;
					}
				}
			}
			catch (Exception exc)
			{
				Log.Write("ИнициализацияПодключенияСМАРТС", exc);
			}
			// Any other outcome, including a logged exception or a web error with another status,
			// marks initialization as done so it is not repeated.
			isInizialize1C = true;
		}

		/// <summary>
		/// Limit passed to IsServerBusy; the constructor replaces this default.
		/// </summary>
		int MaxConcurrentWaitingConnections = 48;

		private string CallInvoke(string MethodName, params object[] args)
		{
			string serializedArgs = "";
			// The "AutoSerialization" marker goes out unserialized because the format is not
			// chosen yet.
			if (args.Length == 1 && string.Format("{0}", args[0]) == "AutoSerialization")
			{
				serializedArgs = "AutoSerialization";
			}
			else
			{
				serializedArgs = serializer.Serialize(args);
			}


			// The client is null after Dispose.
			if (client == null)
				throw new Exception("Коннектор недоступен или переподключается");

			try
			{
				int connectionCount = -1;
				// Incremented before the busy check and decremented in the outer finally, so
				// rejected calls are counted too until they return.
				connectionCount = Interlocked.Increment(ref _connectionCount);
				if (OneC8_ComConnector.IsServerBusy(connectionCount, MaxConcurrentWaitingConnections))
				{
					throw new TimeoutException(string.Format("Превышено максимальное количество обращений к серверу!"));
				}
				var res = true;
				if (_semaphore != null)
				{
					//При доступе к http-интерфейсу устанавливаем таймаут активному коннектору
					if (client.Timeout == 0)
					{
						// A timeout of 0 waits without limit; otherwise the wait lasts up to
						// client.Timeout milliseconds. The constructor's -1 is also an unlimited
						// wait.
						res = _semaphore.WaitOne();
					}
					else
					{
						res = _semaphore.WaitOne(client.Timeout);
					}
				}
				if (res)
				{
					try
					{
						// Checked again after the wait, because Dispose may have cleared the
						// client meanwhile.
						if (client == null)
						{
							throw new Exception("Коннектор недоступен или переподключается");
						}
						var clientInvokeRes = client.InvokeWithInpersonation(MethodName, serializedArgs, string.Empty);
						return clientInvokeRes;
					}
					finally
					{
						// A failed release, for example after Dispose closed the semaphore, is
						// swallowed so it does not replace the call's result or exception.
						try
						{
							if (_semaphore != null)
							{
								_semaphore.Release();
							}
						}
						catch
						{
						}
					}
				}
			}
			catch (WebException exc)
			{
				SaveWebException(MethodName, exc);
				throw exc;
			}
			finally
			{
				Interlocked.Decrement(ref _connectionCount);
			}

			// Reached only when the semaphore wait timed out.
			throw new TimeoutException(string.Format("Таймаут при выполнении метода {0}", MethodName));
		}

		/// <summary>
		/// Сохраняем корректные ошибки клиент-серверного взаимодействия
		/// </summary>
		/// <param name="method">Имя метода</param>
		/// <param name="ex">Ошибка</param>
		private void SaveWebException(string method, WebException ex)
		{
			if (ex == null)
				return;

			try
			{
				#region BadRequest
				// Only a 400 reply has its body logged. The response stream is expected to be a
				// MemoryStream, and any failure while reading it is logged, not thrown.
				if (ex.Status == WebExceptionStatus.ProtocolError)
				{
					HttpWebResponse response = (HttpWebResponse)ex.Response;
					if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
					{
						try
						{
							// Get response code/message from the web server:
							string message = response.StatusDescription;
							string reponseString = null;
							var stream = response.GetResponseStream() as MemoryStream;
							using (MemoryStream ms = new MemoryStream(stream.ToArray()))
							using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
							{
								reponseString = sr.ReadToEnd();
							}
							Log.Write("WebInvoke " + method + " " + reponseString, Log.LogType.Info);
						}
						catch (Exception exc)
						{
							Log.Write("SaveWebException ", exc);
						}
					}
				}
				#endregion
			}
			catch (Exception exc)
			{
				Log.Write("SaveWebException ", exc);
			}
		}

		private void SendStart(IWebClient client)
		{
			try
			{
				// IsStart is set on the client before the IBSessionStart call.
				client.IsStart = true;
				client.Invoke("IBSessionStart", "", string.Empty);
				IBSesionStarted = true;
			}
			catch (System.Net.WebException ex)
			{
				Console.WriteLine("This program is expected to throw WebException on successful run." +
										"\n\nException Message :" + ex.Message);
				// Only a 400 reply whose body can be read sets IBSesionStarted to false. Other
				// failures leave it true, so Dispose still sends IBSessionStop.
				if (ex.Status == WebExceptionStatus.ProtocolError)
				{
					HttpWebResponse response = (HttpWebResponse)ex.Response;
					if (response.StatusCode == System.Net.HttpStatusCode.BadRequest)
					{
						// Get response code/message from the web server:
						var message = response.StatusDescription;
						string reponseString = null;
						try
						{
							var stream = response.GetResponseStream() as MemoryStream;
							using (MemoryStream ms = new MemoryStream(stream.ToArray()))
							using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
							{
								reponseString = sr.ReadToEnd();
							}

							IBSesionStarted = false;
							Log.Write(string.Format("IBSessionStart error:\r\n{0}", reponseString), ex, Log.LogType.Error);
						}
						catch { }
					}
				}
			}
			catch (Exception e)
			{
				Log.Write("Initialize1CProcessor", e);
			}
		}

		public static string GetServerSessionStr(DataCollection.ISerializer serializer)
		{
			// When no current session exists, a new one is built holding only the application
			// instance id.
			var s = C.ServerSession.Get();
			if (s == null)
			{
				s = new ServerSession() { ServerAppInstanceId = Main.AppInstance.Id };
			}
			return serializer.Serialize(s);
		}


		/// <summary>
		/// Starts true and is cleared only by SendStart.
		/// </summary>
		private bool IBSesionStarted = true;

		/// <summary>
		/// Инициализация Обр.Подключение1СПредприятие.
		/// </summary>
		private void Initialize1CProcessor()
		{
			try
			{
				// Sends three strings in this order: the Environment type, the settings serialized
				// as their runtime type, and the custom settings XML. The reply is discarded and
				// errors are logged.
				var args = new C.StringCollection();
				var envTypeXml = ConnectorBase.Serializer.Serialize(typeof(C.Environment));
				//Если перегрузили AppInstanceSettings, то другим программистам может возникнуть проблема - как объяснить 1С-нику, что в settings главный класс уже не AppInstanceSettings, а их подкласс
				//Делаем через serializer, чтобы работало коректно с любыми классами настроек в зависимости от самого языка (.Net, Java, ...)
				var settings = Main.AppInstance.GetSettings();
				var settingsStr = serializer.Serialize(settings);
				var customSettings = settings.SaveCustomSettingsToXml();

				args.Add(envTypeXml);
				args.Add(settingsStr);
				args.Add(customSettings);
				var res = client.InvokeWithInpersonation("ИнициализацияОбработки", serializer.Serialize(args), string.Empty);
			}
			catch (Exception e)
			{
				Log.Write("Initialize1CProcessor", e);
			}
		}

		/// <summary>
		/// Shared by all CheckURL calls on this instance. Only the first parse failure gets a
		/// corrected retry; later bad URLs are returned unchanged.
		/// </summary>
		private bool check = false;
		/// <summary>
		/// Корректный url с которым работает HttpWebClient
		/// </summary>
		/// <param name="url">Url строка коннекта</param>
		/// <returns>Если урл коректный вернет Левую часть порта и путь.</returns>
		private string CheckURL(string url)
		{
			try
			{
				Uri myUri = new Uri(url);
				if (myUri.Scheme == Uri.UriSchemeHttp || myUri.Scheme == Uri.UriSchemeHttps)
				{
					return myUri.GetLeftPart(UriPartial.Path);
				}
			}
			catch (Exception e)
			{
				if (!check)
				{
					check = true;
					Log.Write("Error URl address 1C - " + url, e, Log.LogType.Info);
					url = url.Replace(@"\\", @"//").Replace(@"\", @"/");
					return CheckURL(url);
				}
			}
			// A non-HTTP scheme or a second failure returns the URL as it was passed in.
			return url;
		}

		private static IWebClient GetWebClient(string connectionString)
		{
			IWebClient client = null;
			// A "1cws" suffix selects the SOAP client; any other URL gets the HTTP client.
			if (connectionString.EndsWith("1cws"))
			{
				var cl = new AlnotorWebExtension() { Url = connectionString };
				cl.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
				client = cl;
			}
			else
			{
				client = new AlnotorHttpExtension() { Url = connectionString };
			}
			return client;
		}

		public OneC8_WebConnector(string ConnectionString, string userName, string password, int timeOut, int maxConcurrentInvokes, int maxConcurrentWaitingConnections, OneC_8_Connector baseConnector)
		{
			this.baseConnector = baseConnector;
			isInizialize1C = false;
			try
			{
				ConnectionString = CheckURL(ConnectionString);
				client = GetWebClient(ConnectionString);
				if (baseConnector.AuthMethod == OneC_8_Connector.AuthType.Win)
				{
					client.SetUserNamePasswordWin(userName, password, baseConnector.Domain);
				}
				else
				{
					client.SetUserNamePassword(userName, password);
				}
				// -1 stays in place unless timeOut is positive, so a timeOut of 0 or below leads
				// to unlimited semaphore waits in CallInvoke.
				client.Timeout = -1;

				MaxConcurrentWaitingConnections = maxConcurrentWaitingConnections; //Каждый коннектор может сделать запросов больше, чем в _maxConcurrentInvokes, но не больше чем max_connections
				// Values below 1 are clamped, so 0 gives a semaphore of 1 and calls run one at a
				// time.
				this.maxConcurrentInvokes = maxConcurrentInvokes < 1 ? 1 : maxConcurrentInvokes;
				_semaphore = new Semaphore(this.maxConcurrentInvokes, this.maxConcurrentInvokes);
				if (timeOut > 0)
				{
					client.Timeout = timeOut;
				}
				// The session is started before initialization. Any exception is logged, leaving
				// the instance as far as it got.
				SendStart(client);
				InitializeConnectToSmarts();
			}
			catch (Exception e)
			{
				Log.Write("Error URl address 1C", e, Log.LogType.Info);
			}
		}

		/// <summary>
		/// Ограничивает количество потоков, ждущих доступ к блокировке.
		/// </summary>
		int maxConcurrentInvokes;
		Semaphore _semaphore;

		public object InvokeMethod(string methodName, object[] args)
		{
			// Every call is rejected once Dispose has run.
			if (isDispose == true)
			{
				throw new Exception("Перезагрузка сервиса");
			}
			Log.ProcessMessage("Вызов " + methodName);
			if (isInizialize1C == false)
			{
				InitializeConnectToSmarts();
			}

			string res = null;
			res = CallInvoke(methodName, args);
			// Both null and a bare XML declaration map to null. Other XML is deserialized, and
			// anything else is returned as the raw string.
			if (res == null)
			{
				return null;
			}
			if (res == @"<?xml version=""1.0"" encoding=""utf-8""?>")
			{
				return null;
			}
			if (res.StartsWith(@"<?xml"))
			{
				return FromXml(res);
			}
			return res;
		}

		object invokeLocker = new object();

		#region Simple Properties

		ILog ILogClient.Log
		{
			get
			{
				return log;
			}
			set
			{
				log = value;
			}
		}
		#endregion

		private IWebClient client;

		bool isDispose = false;
		public void Dispose()
		{
			// Set first, so new InvokeMethod calls fail while teardown runs.
			isDispose = true;
			if (client != null)
			{
				try
				{
					// Any failure of IBSessionStop is ignored, so the client is still disposed and
					// cleared.
					if (IBSesionStarted)
					{
						client.IsStop = true;
						client.InvokeWithInpersonation("IBSessionStop", string.Empty, string.Empty);
					}
				}
				catch
				{
				}
				client.Dispose();
				client = null;
			}

			if (_semaphore != null)
			{
				_semaphore.Close();
				_semaphore = null;
			}

		}
	}
}
