/*
 * Connects the running client to a remote debugging panel through an RPC client. Outgoing, it
 * sends session values, action transitions, logs and document changes. Incoming, it takes commands
 * that edit the loaded configuration, replace the open document, inspect or evaluate values and
 * step through execution. Execution halts inside OnFlow, which blocks the calling thread and polls
 * four step events that Run, StepInto, StepOver and StepOut signal from the command side. The
 * shared flags _fStepMode, _fStepOut and _strStepOverActionId carry the chosen step into later
 * OnFlow and OnApplicationFinished calls. Connect must run before the push side reports anything,
 * because it subscribes the workflow, global-variable and session handlers that Disconnect removes
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Parsing;
using Alnotor.Parsing.Debug;
using Alnotor.Printing;
using Alnotor.Collections;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// One instance holds one RPC client and all debugging state. Its public methods are called
	/// from the panel's command side, while OnFlow, OnApplicationStarted and OnApplicationFinished
	/// are called as actions run, so the fields below are shared across threads.
	/// </summary>
	public class Debugger : IDisposable
	{
		/// <summary>
		/// Public Evaluate casts an int to this type, so the order is part of the exchange: 0 is
		/// Expression, 1 is Template, 2 is TemplateToFormattedString.
		/// </summary>
		public enum EvaluateType
		{
			Expression,
			Template,
			TemplateToFormattedString
		}
		const string PIPE_CLIENT = "net.pipe://alnotor/client";
		const string PIPE_PANEL = "net.pipe://alnotor/panel";
		const string PATTERN_DATETIME = "dd.MM.yyyy HH-mm-ss";
		/// <summary>
		/// Created in the constructor, and again by ClientCreate if it is still null. ClientCreate
		/// and ClientOpen read it under _objLock, but the Connected getter reads it without the
		/// lock.
		/// </summary>
		private IPlatformRPC _client;
		private object _objLock = new object();
		/// <summary>
		/// Action ids of the breakpoints, stored as both key and value. OnFlow halts before any
		/// non-visual action whose id is a key here. Run with arguments replaces the whole set,
		/// while BreakpointSet and BreakpointRemove change it piece by piece.
		/// </summary>
		ThreadSafeDictionary<string, string> _dictBreakpoints = new ThreadSafeDictionary<string, string>();
		/// <summary>
		/// Set when StepOver lands on an operation or group action. OnApplicationFinished compares
		/// it with the global current action id and turns step mode back on when they match, so the
		/// nested run goes through without halting.
		/// </summary>
		string _strStepOverActionId = null;
		/// <summary>
		/// Set by StepOut. The next OnApplicationFinished clears it and turns step mode on, so
		/// execution halts again once the current application has finished.
		/// </summary>
		bool _fStepOut = false;
		/// <summary>
		/// True only while SetActionSessionValue writes a value sent by the panel.
		/// Session_ValueChanged and RemoveActionSessionValue check it, so that change is not sent
		/// back to the panel.
		/// </summary>
		bool _fSupressSessionChanges = false;
		/// <summary>
		/// Created when StepInto lands on an AssignAction. While it is non-null, a step command
		/// that ends WaitErrorEvent goes through CheckStepModeInDebuggerAssignAction, which may
		/// close it.
		/// </summary>
		internal DebuggerAssignAction currentDebuggerAssignAction;
		/// <summary>
		/// OnApplicationStarted pushes each started application and OnApplicationFinished pops one,
		/// so the top is the most recently started application that has not finished.
		/// </summary>
		Stack<ActionsApplication> _stackApplications = new Stack<ActionsApplication>();
		/// <summary>
		/// These values are the array positions in _arrStepEvents and also what WaitHandle.WaitAny
		/// returns, so they must stay 0 to 3 in array order.
		/// </summary>
		internal const int EVENTINDEX_RUN = 0;
		internal const int EVENTINDEX_STEPINTO = 1;
		internal const int EVENTINDEX_STEPOVER = 2;
		internal const int EVENTINDEX_STEPOUT = 3;
		// The step commands the assign-action debugger reads, in the order of the step events (in no part).
		internal enum StepCommand { Continue = EVENTINDEX_RUN, StepInto = EVENTINDEX_STEPINTO, StepOver = EVENTINDEX_STEPOVER, StepOut = EVENTINDEX_STEPOUT }
		/// <summary>
		/// Manual-reset events, one per command. Each stays signalled until OnFlow resets the one
		/// it acted on. A StepInto, StepOver or StepOut sent while nothing is halted therefore
		/// stays set and ends the next halt at once.
		/// </summary>
		internal ManualResetEvent[] _arrStepEvents = new ManualResetEvent[] {
			new ManualResetEvent(false),
			new ManualResetEvent(false),
			new ManualResetEvent(false),
			new ManualResetEvent(false)
		};
		/// <summary>
		/// While true, OnFlow halts before each non-visual action. Break, the step commands and
		/// OnApplicationFinished set it; Run clears it.
		/// </summary>
		internal bool _fStepMode = false;
		/// <summary>
		/// WaitErrorEvent sets waitingErrorEvent and blocks on errorEvent. While that flag is set,
		/// CheckWaitingErrorEvent sends every step command to errorEvent instead of the step
		/// events.
		/// </summary>
		AutoResetEvent errorEvent = new AutoResetEvent(false);
		bool waitingErrorEvent = false;
		/// <summary>
		/// Both are set to null at the start of UpdateDebugDocument and filled only after the new
		/// document has replaced the old one in the session and in storage. If they are still null,
		/// the last update returned early.
		/// </summary>
		internal Document oldUpdateDocument;
		internal Document newUpdateDocument;
		/// <summary>
		/// RecieveBarcode stores the barcode here for BarcodeSending. allowSendKey stays false from
		/// the start of that typing until SendKey sees the Return key that ends it.
		/// </summary>
		string sendingBarcode = "";
		bool allowSendKey = true;
		/// <summary>
		/// A client that reports not connected still counts as connected while the panel is marked
		/// connected and the client reports itself opened. If it is not opened, reading this
		/// property calls Disconnect, which resumes any halt and removes the event handlers, and
		/// then returns false. A null client returns false.
		/// </summary>
		public bool Connected
		{
			get
			{
				if (_client == null)
				{
					return false;
				}
				if (!_client.Connected)
				{
					if (IsPanelConnected)
					{
						if (_client.IsClientOpened())
						{
							return true;
						}
						Disconnect();
					}
					return false;
				}
				return true;

			}
		}


		/// <summary>
		/// Registers each type with the serializers under a fixed name, so text exchanged with the
		/// panel refers to these types by those names. The list of DebugObjectInfo is also
		/// registered on SHSerializer under the same name.
		/// </summary>
		static Debugger()
		{
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(DocumentLines), "Alnotor.Warehouse.DocumentLines");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(CombineType), "Alnotor.Warehouse.CombineType");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(StorageType), "Alnotor.Warehouse.StorageType");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(UseOnlyDocumentProducts), "Alnotor.Warehouse.UseOnlyDocumentProducts");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(FieldEditType), "Alnotor.Warehouse.FieldEditType");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(SymbolSizeType), "Alnotor.Warehouse.SymbolSizeType");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(Ean128AI), "Alnotor.Warehouse.Ean128AI");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(LengthUnits), "Alnotor.Warehouse.LengthUnits");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(EvaluateType), "Alnotor.Warehouse.Designer.Debugger.EvaluateType");

			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.Serializer).TypeProvider.Add(typeof(List<DebugObjectInfo>), "DebugObjectInfoItems");
			((Alnotor.DataCollection.Xml.XmlSerializerBase)DataExchanging.SHSerializer).TypeProvider.Add(typeof(List<DebugObjectInfo>), "DebugObjectInfoItems");
		}

		private static bool ConfigureNamespaceReservation(int nPort)
		{
			try
			{
				System.Security.Principal.NTAccount account = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null).Translate(typeof(System.Security.Principal.NTAccount)) as System.Security.Principal.NTAccount;
				string strArguments = string.Format("http add urlacl url=http://+:{0}/debugger user={1}", nPort, account.Value);
				System.Diagnostics.Process process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("netsh.exe", strArguments) { WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden });
				process.WaitForExit();
				return process.ExitCode == 0;
			}
			catch (Exception ex)
			{
				Log.Write("Debugger::ConfigureNamespaceReservation failed", ex);
				return false;
			}
		}

		/// <summary>
		/// Failures are logged and swallowed, so _client can be null after construction.
		/// ClientCreate creates it again, and Connected reports false while it is null.
		/// </summary>
		public Debugger()
		{
			try
			{
				_client = CreatorPlatformRPC.Create();
				_client.CreateHost();
			}
			catch (Exception ex)
			{
				Log.Write("Debugger::constructor failed", ex);
			}

		}

		/// <summary>
		/// Retries only when reading Environment.LastUpdate throws, sleeping 2 s each time, for up
		/// to five attempts. The first read that does not throw ends the loop, after a 1 s pause if
		/// the value was still DateTime.MinValue.
		/// </summary>
		private void WiteLoadEnvironment()
		{
			for (int i = 0; i < 5; i++)
			{
				try
				{
					if (Environment.LastUpdate == DateTime.MinValue)
					{
						System.Threading.Thread.Sleep(1000);
					}
				}
				catch
				{
					System.Threading.Thread.Sleep(2000);
					continue;
				}
				break;
			}
		}
		/// <summary>
		/// Set true at the end of a successful Connect, and false on a failed Connect or on
		/// Disconnect. Connected uses it to keep a client that is still opened.
		/// </summary>
		public bool IsPanelConnected { get; private set; }

		/// <summary>Started only to test the connection with the debugger: the client ends after its start.</summary>
		public bool ConnectionTest { get; set; }

		/// <summary>The id of the document the client is debugged on (the start's "/debug:id"); none: no document.</summary>
		public string DebugDocumentId { get; set; }

		/// <summary>The document the client is debugged on; its appointment or user signs in (SplashForm).</summary>
		public Document DebugDocument { get; private set; }

		/// <summary>Reads the debugged document from the documents; false when an id is given and no document has it.</summary>
		public bool LoadDebugDocument()
		{
			// With an empty id the document is cleared and the call still returns true.
			DebugDocument = string.IsNullOrEmpty(DebugDocumentId) ? null : DocumentStorage.GetDocument(DebugDocumentId);
			return string.IsNullOrEmpty(DebugDocumentId) || DebugDocument != null;
		}
		/// <summary>
		/// Reports a transition from the current action to itself, then sends the whole session, or
		/// a clear when there is no active session. OnFlow can block at a breakpoint on the current
		/// action, so running both on a pool thread keeps the caller, such as Run, from waiting.
		/// </summary>
		void SendSessionAndCurrentAction()
		{
			Task.Run(() =>
			{
				ActionSession session = ActionSession.ActiveSession;
				if (session != null)
				{
					Action actionCurrent = session["CurrentAction"] as Action;
					OnFlow(session, actionCurrent, actionCurrent);
				}

				ActionSessionChanged(session);

			});
		}
		/// <summary>
		/// Устанавливает связь между клиентом отладки (программой конфигурирования) и мобильным клиентом.
		/// </summary>
		/// <param name="strDocument">Если возвращает не null, документ открытый на устройстве.</param>
		/// <param name="fFolderBasedExchange">Если возвращает true, устройство выполняет обмен в режиме folder based</param>
		/// <param name="strAppInstanceId">Id сессии на устройстве: если переподключаемся к мобильному клиенту, останавливать отладку не нужно, просто обновляем конфигурацию с запоминанием текущего действия и документа</param>
		/// <returns></returns>
		public bool Connect(out string strDocument, out bool fFolderBasedExchange, out string strAppInstanceId, out string strEnvironmentLastUpdate, out string strClientType)
		{

			try
			{
				// Runs first, so a client exists even when the constructor failed to create one.
				ClientCreate();

				strDocument = string.Empty;
				ActionsApplication actionsApplication = ActionsApplication.Current;
				if (actionsApplication != null)
				{
					// Queued on the thread pool. OnApplicationStarted pushes the application and
					// sends its session to the panel, and that work does not hold up the reply to
					// Connect.
					System.Threading.ThreadPool.QueueUserWorkItem(o => { OnApplicationStarted(actionsApplication); });
					if (actionsApplication.Session != null)
					{
						var doc = actionsApplication.Session.Document;
						if (doc != null)
						{
							// A server-hosted document is sent as a stub that carries only its Id
							// and the ServerHosted flag, not its content.
							if (!doc.ServerHosted)
							{
								strDocument = DataExchanging.SaveObjectToString(doc);
							}
							else
							{
								Document newDoc = new Document() { ServerHosted = true, Id = doc.Id };
								strDocument = DataExchanging.SaveObjectToString(newDoc);
							}
						}
					}
				}
				fFolderBasedExchange = MainApp.FolderBasedExchange;
				WiteLoadEnvironment();
				strAppInstanceId = null;
				if (MainApp.CurrentApp != null)
				{
					strAppInstanceId = MainApp.CurrentApp.Id;
				}

				var lastUpdate = Environment.LastUpdate;
				// Sent in UTC as day.month.year followed by hour-minute-second joined with dashes,
				// per PATTERN_DATETIME.
				lastUpdate = lastUpdate.ToUniversalTime();
				strEnvironmentLastUpdate = lastUpdate.ToString(PATTERN_DATETIME);
				strClientType = "Windows";

				if (actionsApplication != null && actionsApplication.CurrentAction != null)
				{
					// Tells the panel which action is current, queued so Connect does not wait on
					// the client call.
					System.Threading.ThreadPool.QueueUserWorkItem(o => { ClientOpen().ActionBegin(actionsApplication.CurrentAction.Id); });
				}

				// конфигурацию надо перечитать всегда при старте отладки (но при условии, что она не находится в покое)
				if (MainApp.FreshEnvironment)
				{
					Environment.Update();
				}

				// Runs before any handler is subscribed, so a configuration with duplicate action
				// ids ends Connect with nothing attached.
				if (!CheckActions())
				{
					Alnotor.CompactForms.MessageBox.Show(LR.Get("Actions with the same ID are detected in the configuration.\nOpen the configuration in the control panel and save it again"));
					return false;
				}

				// The same handlers are removed in Disconnect, which also removes
				// ValueChangedForDebugger.
				ActionWorkflow.NewWorkflow += ActionWorkflow_NewWorkflow;
				GlobalVars.GetOne().OnValueChanged += Session_ValueChanged;
				ActionSession.SessionChanged += ActionSession_SessionChanged;

				// Invoke runs the title change on the owner form's thread, since Connect may run
				// on another one.
				FormStack.OwnerForm.Invoke(new EventHandler(delegate
				{
					FormStack.OwnerForm.Text = LR.Get("ZalvaVik (in debugging)");
				}));

				ClientOpen();

				IsPanelConnected = true;

				return true;

			}
			catch (Exception ex)
			{
				Log.Write("Connect", ex);

				// Every out value gets a defined value, so callers can read them even after a
				// failure.
				strDocument = null;
				fFolderBasedExchange = false;
				strAppInstanceId = null;
				strEnvironmentLastUpdate = null;
				strClientType = null;
				IsPanelConnected = false;
				return false;
			}
		}

		public bool BeginPerformanceMeasurement(string strEnvironmentLastUpdate)
		{
			return false;
		}
		public string EndPerformanceMeasurement()
		{
			return "";
		}
		/// <summary>
		/// The lock serializes creation with ClientOpen, and a null client is created again here
		/// before the call.
		/// </summary>
		IDebuggerServiceClient ClientCreate()
		{
			lock (_objLock)
			{
				if (_client == null)
				{
					_client = CreatorPlatformRPC.Create();
				}
				return _client.ClientCreate();
			}
		}
		/// <summary>
		/// Expects _client to exist; Connect calls ClientCreate before using this.
		/// </summary>
		IDebuggerServiceClient ClientOpen()
		{
			lock (_objLock)
			{
				return _client.ClientOpen();
			}
		}
		/// <summary>
		/// Reading Connected afterwards can itself call Disconnect when the client is no longer
		/// opened.
		/// </summary>
		public bool IsClientOpened()
		{
			ClientOpen();
			return Connected;
		}

		/// <summary>
		/// Removing before adding keeps this handler from being added a second time when another
		/// workflow starts.
		/// </summary>
		void ActionWorkflow_NewWorkflow(object sender, WorkflowEventArgs e)
		{
			ActionSession.ValueChangedForDebugger -= Session_ValueChanged;
			ActionSession.ValueChangedForDebugger += Session_ValueChanged;

		}




		/// <summary>
		/// The title reset is allowed to fail, for example when the form is gone. Run then releases
		/// a halted OnFlow or a pending WaitErrorEvent so execution continues before the client is
		/// disconnected. Every handler added by Connect, OnApplicationStarted and
		/// ActionWorkflow_NewWorkflow is removed. Any exception gives false.
		/// </summary>
		public bool Disconnect()
		{
			try
			{
				try
				{
					FormStack.OwnerForm.Invoke(new EventHandler(delegate
					{
						FormStack.OwnerForm.Text = "ZalvaVik";
					}));
				}
				catch { }
				IsPanelConnected = false;
				Run();
				if (_client != null)
				{
					_client.Disconnect();
				}
				ActionWorkflow.NewWorkflow -= ActionWorkflow_NewWorkflow;
				GlobalVars.GetOne().OnValueChanged -= Session_ValueChanged;
				ActionSession.SessionChanged -= ActionSession_SessionChanged;
				ActionSession.ValueChangedForDebugger -= Session_ValueChanged;
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Adds every action of each operation and document type, plus the direct children of group
		/// actions (one level deep), to a CheckerID. An ArgumentException from it is read as a
		/// duplicate id and gives false. Other exceptions propagate to Connect's catch.
		/// </summary>
		private bool CheckActions()
		{
			CheckerID checker = new CheckerID();
			try
			{
				foreach (Operation operation in Environment.Operations)
				{
					foreach (Action action in operation.Actions)
					{
						checker.Add(action);
						if (action is GroupAction)
						{
							foreach (Action a in ((GroupAction)action).Actions)
							{
								checker.Add(a);
							}
						}
					}

				}
				foreach (DocumentType docType in Environment.DocumentTypes)
				{
					foreach (Action action in docType.Actions)
					{
						checker.Add(action);
						if (action is GroupAction)
						{
							foreach (Action a in ((GroupAction)action).Actions)
							{
								checker.Add(a);
							}
						}
					}

				}
			}
			catch (ArgumentException)
			{
				return false;
			}
			return true;
		}



		/// <summary>
		/// Skips changes while GetScope is walking values, while the panel's own write is in
		/// progress, for the keys Items, CurrentForm and ListIndex, and for null or server-hosted
		/// values. Other values are wrapped in DebugObjectInfo unless simple, serialized and sent.
		/// Any failure is swallowed so the running action is not interrupted.
		/// </summary>
		public void Session_ValueChanged(object sender, ValueChangedEventArgs e)
		{
			if (!Connected) return;
			if (isCallGetScope) return;
			if (_fSupressSessionChanges) return;
			if (e.Name == "Items") return;
			if (e.Name == "CurrentForm") return;
			if (e.Name == "ListIndex") return;
			if (e.Value == null) return;
			if (e.Value is ServerHostedDocument || e.Value is ServerHostedDocumentItemCollection || e.Value is MainMenuListItem) return;
			try
			{
				object value = e.Value;

				if (!DebugObjectInfo.IsSimpleType(value))
				{
					value = new DebugObjectInfo(value, e.Name);
				}

				string serializedValue = DataExchanging.SaveObjectToString(value);
				ClientOpen().ActionSessionSet(e.Name, serializedValue);

			}
			catch
			{
			}
		}

		public void RemoveActionSessionValue(string strKey)
		{
			if (!Connected) return;
			if (_fSupressSessionChanges) return;
			try
			{
				ClientOpen().ActionSessionRemove(strKey);

			}
			catch
			{
			}
		}

		public void ActionSessionClear()
		{
			if (!Connected) return;
			try
			{
				ClientOpen().ActionSessionClear();
			}
			catch
			{
			}
		}
		/// <summary>
		/// Unlike the session methods, an exception from the client call reaches the caller here.
		/// </summary>
		public void WriteToLog(string message)
		{
			if (Connected)
			{
				ClientOpen().Log(message);
			}
		}
		/// <summary>
		/// Removing the handler before adding it keeps one subscription per debugger when
		/// applications nest. The session snapshot that follows also covers the case where the
		/// session is null.
		/// </summary>
		public void OnApplicationStarted(ActionsApplication application)
		{
			_stackApplications.Push(application);
			ActionSession session = application.Session;
			ActionSession.ValueChangedForDebugger -= Session_ValueChanged;
			ActionSession.ValueChangedForDebugger += Session_ValueChanged;

			ActionSessionChanged(session);
		}

		/// <summary>
		/// Builds the same snapshot as ActionSessionChanged, but for the active session. A value
		/// that fails to wrap, serialize or add is dropped on its own. An empty snapshot is sent as
		/// a clear instead of an empty map.
		/// </summary>
		void ActionSession_SessionChanged(object sender, EventArgs e)
		{
			if (Connected)
			{
				IDebugLocalScope ls = ActionSession.ActiveSession;
				if (ls == null) return;
				Dictionary<string, string> dict = new Dictionary<string, string>();
				foreach (KeyValuePair<string, object> pair in ls.GetSessionObjects())
				{
					try
					{
						object value = pair.Value;
						if (!DebugObjectInfo.IsSimpleType(value))
						{
							value = new DebugObjectInfo(value, pair.Key);
						}

						string serializedValue = DataExchanging.SaveObjectToString(value);
						dict.Add(pair.Key, serializedValue);
					}
					catch (Exception) { }
				}
				if (dict.Count > 0)
				{
					ClientOpen().ActionSessionChanged(dict);
				}
				else
				{
					ClientOpen().ActionSessionClear();
				}
			}
		}

		/// <summary>
		/// Ends a StepOver over a nested action: for example, StepOver on group G stores G's id and
		/// turns step mode off. When the nested run finishes with G as the global current action,
		/// step mode comes back on and the next non-visual action halts. A pending StepOut is ended
		/// the same way, whatever action is current.
		/// </summary>
		public void OnApplicationFinished(ActionsApplication application, ActionEventArgs state)
		{
			if (!string.IsNullOrEmpty(_strStepOverActionId))
			{
				if (ActionsApplication.GlobalCurrentAction.Id == _strStepOverActionId)
				{
					_fStepMode = true;
					_strStepOverActionId = null;
				}
			}

			if (_fStepOut)
			{
				_fStepMode = true;
				_fStepOut = false;
			}

			ActionSession session = application.Session;

			if (Connected) ClientOpen().ActionSessionClear();

			// The count check keeps an unmatched finish from popping an empty stack.
			if (_stackApplications.Count > 0)
			{
				_stackApplications.Pop();
			}
		}
		public void OnWorkflowFinished(ActionWorkflow workflow, ApplicationState state)
		{
			WriteToLog("<- OnWorkflowFinished: " + state.ToString());
			// Sends the state's numeric value, without a Connected check first.
			ClientOpen().WorkflowFinished((int)state);
		}

		/// <summary>
		/// Uses reflection to find a public or non-public OnKeyDown(KeyEventArgs) on the workspace
		/// and on each of its direct child controls, and invokes each one on the UI thread through
		/// FormStack.Invoke. A child is focused before its handler runs. Any failure is logged and
		/// rethrown as DebugException, so the caller learns of it.
		/// </summary>
		public void RecieveKey(KeyEventArgs key)
		{
			try
			{
				ActionSession session = ActionSession.ActiveSession;
				if (session != null && session.Workspace != null)
				{
					Type type = session.Workspace.GetType();
					MethodInfo onKeyDownMthd = type.GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(KeyEventArgs) }, null);
					if (onKeyDownMthd != null)
					{
						FormStack.Invoke(new ThreadStart(delegate
						{
							onKeyDownMthd.Invoke(session.Workspace, new object[] { key });
						}));
					}

					foreach (System.Windows.Forms.Control control in session.Workspace.Controls)
					{
						control.Focus();
						type = control.GetType();
						onKeyDownMthd = type.GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new Type[] { typeof(KeyEventArgs) }, null);
						if (onKeyDownMthd != null)
						{
							FormStack.Invoke(new ThreadStart(delegate
							{
								onKeyDownMthd.Invoke(control, new object[] { key });
							}));
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Write("Debugger.RecieveKey function", ex);
				throw new DebugException("RecieveKey", ex);
			}

		}

		public void RecieveBarcode(string barcode)
		{
			try
			{
				// Barcodes are typed only into an action form; otherwise the call returns without
				// doing anything.
				if (!(FormStack.Current is ActionForm)) return;
				sendingBarcode = barcode;
				FormStack.Invoke(new EventHandler(BarcodeSending));
			}
			catch (Exception ex)
			{
				Log.Write("Debugger.RecieveBarcode function", ex);
				throw new DebugException("RecieveBarcode", ex);
			}
		}

		/// <summary>
		/// In SendKeys "~" stands for Enter, so the barcode is typed followed by Enter.
		/// allowSendKey stays false until SendKey sees that Return.
		/// </summary>
		private void BarcodeSending(object sender, EventArgs e)
		{
			allowSendKey = false;
			sendingBarcode += "~";
			SendKeys.Send(sendingBarcode);
		}
		/// <summary>
		/// While a barcode is being typed, key events are dropped until Return re-enables them.
		/// When allowSendKey is already true, nothing happens beyond the log line.
		/// </summary>
		public void SendKey(KeyEventArgs key)
		{
			WriteToLog("SendKey");

			if (!allowSendKey)
			{
				if (key.KeyData == Keys.Return)
				{
					allowSendKey = true;
				}
				return;
			}
		}

		/// <summary>
		/// A null session is sent as a clear without checking Connected. Otherwise the snapshot
		/// matches ActionSession_SessionChanged for the given session.
		/// </summary>
		public void ActionSessionChanged(ActionSession session)
		{
			if (session == null)
			{
				ClientOpen().ActionSessionClear();
				return;
			}
			if (Connected)
			{
				IDebugLocalScope ls = session;
				if (ls == null) return;
				Dictionary<string, string> dict = new Dictionary<string, string>();
				foreach (KeyValuePair<string, object> pair in ls.GetSessionObjects())
				{
					try
					{
						object value = pair.Value;

						if (!DebugObjectInfo.IsSimpleType(value))
						{
							value = new DebugObjectInfo(value, pair.Key);
						}
						string serializedValue = DataExchanging.SaveObjectToString(value);
						dict.Add(pair.Key, serializedValue);
					}
					catch (Exception) { }
				}
				if (dict.Count > 0)
				{
					ClientOpen().ActionSessionChanged(dict);
				}
				else
				{
					ClientOpen().ActionSessionClear();
				}
			}
		}

		internal bool InStepMode()
		{
			return _fStepMode;
		}
		/// <summary>
		/// Forwards the query and returns the panel's answer.
		/// </summary>
		public bool DebuggingAssignAction(string assignActionId, int position, int length)
		{
			return ClientOpen().DebuggingAssignAction(assignActionId, position, length);
		}

		/// <summary>
		/// Always reports the transition first, with empty ids for missing actions and a null
		/// document id when the session has none. It halts only while connected, when the next
		/// action is not visual and either step mode is on or the next id is a breakpoint. The halt
		/// polls every 40 ms, so a lost connection also releases it. The wait message is owned by
		/// this debugger and hidden in finally. Any exception is logged and execution continues.
		/// </summary>
		public void OnFlow(ActionSession session, Action actionCurrent, Action actionNext)
		{
			bool fOK = false;
			try
			{
				string strPrevActionId = actionCurrent == null ? string.Empty : actionCurrent.Id;
				string strNextActionId = actionNext == null ? string.Empty : actionNext.Id;
				if (Connected)
				{
					string strDocumentId = null;
					if (session != null && session.Document != null)
					{
						strDocumentId = session.Document.Id;
					}
					ClientOpen().Flow(strPrevActionId, strNextActionId, strDocumentId);
				}
				if (!Connected) return;
				if (actionNext is VisualAction) return;
				if (!(fOK || _fStepMode || _dictBreakpoints.ContainsKey(strNextActionId))) return;
				// Once halted, step mode stays on, so the following non-visual action halts too
				// unless a Run, StepOver or StepOut command clears it.
				// A Run signalled while nothing was halted is discarded before waiting.
				_arrStepEvents[EVENTINDEX_RUN].Reset();
				_fStepMode = true;
				try
				{
					if (ActionSession.ActiveSession.WorkspaceForm != null)
					{
						ActionSession.ActiveSession.WorkspaceForm.ShowWaitMessage(LR.Get("...In debugging..."), System.Drawing.Color.DarkRed, this);
					}
					while (Connected)
					{
						// WaitAny returns the lowest signalled index, so when several commands are
						// pending, Run takes priority over the steps.
						int nWait = WaitHandle.WaitAny(_arrStepEvents, 40);
						switch (nWait)
						{
							case EVENTINDEX_RUN:
								_arrStepEvents[nWait].Reset();
								return;
							case EVENTINDEX_STEPINTO:
								_fStepMode = true;
								_arrStepEvents[nWait].Reset();
								// Stepping into an assignment creates a DebuggerAssignAction so
								// that its statements can be stepped as well.
								if (actionNext is AssignAction)
								{
									currentDebuggerAssignAction = new DebuggerAssignAction(this, session, (AssignAction)actionNext);
								}
								return;

							case EVENTINDEX_STEPOVER:
								_fStepMode = true;
								// For an operation or group action, step mode is switched off and
								// the id is remembered, so the nested actions run through until
								// OnApplicationFinished matches the id. For any other action,
								// StepOver keeps step mode on like StepInto, without the
								// assignment debugger.
								if (actionNext is OperationAction || actionNext is GroupAction)
								{
									_fStepMode = false;
									_strStepOverActionId = actionNext.Id;
								}


								_arrStepEvents[nWait].Reset();
								return;
							case EVENTINDEX_STEPOUT:
								// Execution runs freely until the next OnApplicationFinished sees
								// _fStepOut and turns step mode back on.
								_fStepMode = false;
								_fStepOut = true;
								_arrStepEvents[nWait].Reset();
								return;
							case WaitHandle.WaitTimeout:
								break;
						}
					}
				}
				finally
				{
					if (ActionSession.ActiveSession.WorkspaceForm != null)
					{
						ActionSession.ActiveSession.WorkspaceForm.HideWaitMessage(this);
					}

				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		/// <summary>
		/// Blocks while connected and calls DoEvents every 40 ms, so window messages keep being
		/// handled. It ends when a step command reaches CheckWaitingErrorEvent and sets errorEvent,
		/// or when the connection drops. The flag is cleared afterwards, so later commands go back
		/// to the step events.
		/// </summary>
		internal void WaitErrorEvent()
		{
			waitingErrorEvent = true;
			errorEvent.Reset();
			try
			{
				while (Connected)
				{
					if (errorEvent.WaitOne(40, false)) break;
					System.Windows.Forms.Application.DoEvents();
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
			waitingErrorEvent = false;
		}

		/// <summary>
		/// Descends through nested groups' CurrentAction to the innermost one. A group with no
		/// current action returns itself.
		/// </summary>
		private Action GetCurrentAction(GroupAction action)
		{
			if (action.CurrentAction == null) return action;
			if (action.CurrentAction is GroupAction) return GetCurrentAction(action.CurrentAction as GroupAction);
			else return action.CurrentAction;
		}

		ActionCollection FindActionCollectionById(string strActionId)
		{
			ActionCollection collection;
			FindActionById(strActionId, out collection);
			return collection;
		}
		Action FindActionById(string strActionId)
		{
			ActionCollection collection;
			return FindActionById(strActionId, out collection);
		}
		/// <summary>
		/// Searches document types before operations and returns the first match. The out
		/// collection is the one that directly holds the action, or null when no action has the id.
		/// </summary>
		Action FindActionById(string strActionId, out ActionCollection actions)
		{
			foreach (DocumentType docType in Environment.DocumentTypes)
			{
				Action action = FindActionById(docType, strActionId, out actions);
				if (action != null) return action;
			}
			foreach (Operation operation in Environment.Operations)
			{
				Action action = FindActionById(operation, strActionId, out actions);
				if (action != null) return action;
			}
			actions = null;
			return null;
		}
		/// <summary>
		/// A match at this level sets the collection to activity.Actions. A failed search inside a
		/// group resets it, because the recursive call leaves it null. Groups are searched as
		/// activities in turn, to any depth.
		/// </summary>
		private Action FindActionById(IActivity activity, string strActionId, out ActionCollection collection)
		{
			collection = activity.Actions;
			foreach (Action action in activity.Actions)
			{
				if (action.Id == strActionId) return action;

				if (action is GroupAction)
				{
					Action actionFound = FindActionById((GroupAction)action, strActionId, out collection);
					if (actionFound != null)
					{
						return actionFound;
					}
					collection = activity.Actions;
				}
			}
			collection = null;
			return null;
		}
		/// <summary>
		/// Depth-first search that returns the first action, including actions inside groups, whose
		/// id is a breakpoint.
		/// </summary>
		private Action FindActionInBreakpoints(IActivity activity)
		{
			foreach (Action action in activity.Actions)
			{
				if (_dictBreakpoints.ContainsKey(action.Id)) return action;
				if (action is GroupAction)
				{
					Action actionFound = FindActionInBreakpoints((GroupAction)action);
					if (actionFound != null)
					{
						return actionFound;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Replaces the whole breakpoint set, resumes, then sends the session and current action
		/// again in the background. Any exception gives false.
		/// </summary>
		public bool Run(params string[] arrBreakpoints)
		{
			try
			{
				_dictBreakpoints.Clear();
				foreach (string bp in arrBreakpoints)
				{
					_dictBreakpoints.Add(bp, bp);
				}
				Run();
				SendSessionAndCurrentAction();
				return true;
			}
			catch { return false; }
		}
		/// <summary>
		/// Turns a command that ended an error wait outside assignment debugging into step-mode
		/// flags. Run and StepOut leave step mode; StepOut also marks a pending step out for
		/// OnApplicationFinished.
		/// </summary>
		private void CheckStepMode(int nWait)
		{
			switch (nWait)
			{
				case EVENTINDEX_RUN:
					_fStepMode = false;
					break;
				case EVENTINDEX_STEPINTO:
					_fStepMode = true;
					break;
				case EVENTINDEX_STEPOVER:
					_fStepMode = true;
					break;
				case EVENTINDEX_STEPOUT:
					_fStepMode = false;
					_fStepOut = true;
					break;
			}
		}

		/// <summary>
		/// Inside assignment debugging, Run closes the DebuggerAssignAction and leaves step mode.
		/// StepOut also closes it but keeps step mode on, so the next action halts.
		/// </summary>
		private void CheckStepModeInDebuggerAssignAction(int nWait)
		{
			switch (nWait)
			{
				case EVENTINDEX_RUN:
					_fStepMode = false;
					currentDebuggerAssignAction.Close();
					break;
				case EVENTINDEX_STEPINTO:
					_fStepMode = true;
					break;
				case EVENTINDEX_STEPOVER:
					_fStepMode = true;
					break;
				case EVENTINDEX_STEPOUT:
					_fStepMode = true;
					currentDebuggerAssignAction.Close();
					break;
			}
		}
		/// <summary>
		/// When an error wait is pending, the command is used up here and the step events are left
		/// untouched. The true result tells the caller to return.
		/// </summary>
		private bool CheckWaitingErrorEvent(int nWait)
		{
			if (waitingErrorEvent)
			{
				if (currentDebuggerAssignAction == null)
				{
					CheckStepMode(nWait);
				}
				else
				{
					CheckStepModeInDebuggerAssignAction(nWait);
				}
				errorEvent.Set();
				return true;
			}
			return false;
		}
		/// <summary>
		/// With step mode off, the Run event is left unset. After a Break with nothing halted, the
		/// set event is reset by the next OnFlow before it waits.
		/// </summary>
		private void Run()
		{
			if (CheckWaitingErrorEvent(EVENTINDEX_RUN))
				return;
			if (!_fStepMode)
				return;
			_arrStepEvents[EVENTINDEX_RUN].Set();
			_fStepMode = false;
		}
		/// <summary>
		/// Only switches step mode on; the halt happens at the next non-visual action that reaches
		/// OnFlow.
		/// </summary>
		public bool Break()
		{
			try
			{
				_fStepMode = true;
				return true;
			}
			catch { return false; }
		}
		/// <summary>
		/// Resumes the same way as Run with breakpoints, but keeps the current breakpoints.
		/// </summary>
		public bool Stop()
		{
			try
			{
				Run();
				return true;
			}
			catch { return false; }
		}
		/// <summary>
		/// A pending error wait takes the command first. Otherwise the event ends the current halt,
		/// or the next one if nothing is halted yet.
		/// </summary>
		public bool StepInto()
		{
			if (CheckWaitingErrorEvent(EVENTINDEX_STEPINTO))
				return true;
			try
			{
				_arrStepEvents[EVENTINDEX_STEPINTO].Set();
				return true;
			}
			catch { return false; }
		}
		public bool StepOver()
		{
			if (CheckWaitingErrorEvent(EVENTINDEX_STEPOVER))
				return true;
			try
			{
				_arrStepEvents[EVENTINDEX_STEPOVER].Set();
				return true;
			}
			catch { return false; }
		}
		public bool StepOut()
		{
			try
			{
				if (CheckWaitingErrorEvent(EVENTINDEX_STEPOUT))
					return true;
				_arrStepEvents[EVENTINDEX_STEPOUT].Set();
				return true;
			}
			catch { return false; }
		}
		/// <summary>
		/// Looks in document storage first, then falls back to the active session's document only
		/// when its id matches. Otherwise it returns null.
		/// </summary>
		public string GetDocument(string strDocumentId)
		{
			Document document = DocumentStorage.GetDocument(strDocumentId);
			if (document == null)
			{
				document = ActionSession.ActiveSession.Document;
				if (document == null)
				{
					return null;
				}
				if (document.Id != strDocumentId)
				{
					return null;
				}
			}
			return DataExchanging.SaveObjectToString(document, true);
		}

		/// <summary>
		/// Declared items are searched before current items. If neither has the uid, the result is
		/// null.
		/// </summary>
		DocumentItem FindItemByUid(Document doc, string uid)
		{
			DocumentItem item = doc.DeclaredItems.FindByUid(uid);
			if (item != null) return item;
			return doc.CurrentItems.FindByUid(uid);
		}
		/// <summary>
		/// Each item that has a uid match in the new document is replaced in place at the same
		/// index. Items without a match stay as the old objects.
		/// </summary>
		void RelinkOldDocItems(DocumentItemCollection dic, Document doc)
		{
			for (int i = dic.Count - 1; i >= 0; i--)
			{
				DocumentItem item = dic[i];
				DocumentItem newItem = FindItemByUid(doc, item.Uid);
				if (newItem == null) continue;
				dic.RemoveAt(i);
				dic.Insert(i, newItem);
			}
		}

		/// <summary>
		/// Accepts only a document with the same id as the active session's document, and replaces
		/// it in the session, in storage and as the edited document. Session variables are
		/// relinked: an old DocumentItem with uid U is replaced by the new document's item with uid
		/// U. A plain DocumentItemCollection is relinked in place, so no new value is written for
		/// it. Replacements use SetWithoutEvent. The form refresh then runs on the UI thread.
		/// </summary>
		public bool UpdateDebugDocument(string strDocument)
		{
			oldUpdateDocument = null;
			newUpdateDocument = null;
			Document doc = DataExchanging.LoadObjectFromString(strDocument) as Document;
			if (doc == null) return false;
			Document oldDoc = ActionSession.ActiveSession.Document;
			if (oldDoc == null) return false;
			if (doc.Id != oldDoc.Id) return false;

			ActionSession.ActiveSession.Document = doc;

			DocumentStorage.RemoveDocsChangeType(oldDoc.Id, oldDoc.DocumentTypeName);
			DocumentStorage.PersistAnyway(doc);
			DocumentStorage.AddDescription(new DocumentDescription(doc));
			oldUpdateDocument = oldDoc;
			newUpdateDocument = doc;
			// The object casts force a reference comparison.
			if ((object)(FormStack.Session["editedDocument"] as Document) == (object)oldDoc)
			{
				FormStack.Session["editedDocument"] = doc;
			}
			foreach (SessionPair pair in ActionSession.ActiveSession.GetCurrentSessionObjects())
			{
				object val = pair.Object;
				if (val != null)
				{
					string key = pair.Key;
					object newVal = null;
					if (val == oldDoc)
					{
						newVal = doc;
					}
					else if (val == oldDoc.DeclaredItems)
					{
						newVal = doc.DeclaredItems;
					}
					else if (val == oldDoc.CurrentItems)
					{
						newVal = doc.CurrentItems;
					}
					else if (val == oldDoc.CombinedItems)
					{
						newVal = doc.CombinedItems;
					}
					else if (val is DocumentItem)
					{
						DocumentItem item = val as DocumentItem;
						newVal = FindItemByUid(doc, item.Uid);
					}
					else if (val is DocumentItemCollection)
					{
						DocumentItemCollection dic = val as DocumentItemCollection;
						RelinkOldDocItems(dic, doc);
					}
					if (newVal != null)
					{
						ActionSession.ActiveSession.SetWithoutEvent(key, newVal);
					}
				}
			}
			// Read before the UI call and null when the current action is not visual.
			VisualAction curAction = ActionsApplication.Current.CurrentAction as VisualAction;
			FormStack.Invoke(new ThreadStart(delegate
			{
				ActionForm.RefreshDocument(oldDoc, doc);
				ActionForm curActionForm = FormStack.Current as ActionForm;
				ActionSession.ActiveSession.Workflow.SetDocument(doc);
				// Leaving and re-entering the current visual action rebuilds its form from the new
				// document. This is skipped if the current action is not visual.
				curAction?.BeforeLeave(true);
				curAction?.Begin(true);
				curActionForm?.Refresh();
			}));

			return true;
		}
		/// <summary>
		/// The value is parsed before the flag is set, and finally clears the flag whether the
		/// write succeeds or not.
		/// </summary>
		public bool SetActionSessionValue(string strKey, string strValue)
		{
			try
			{
				object value = DataExchanging.LoadObjectFromString(strValue);
				_fSupressSessionChanges = true;
				ActionSession.ActiveSession.SetWithoutEvent(strKey, value);
				return true;
			}
			catch
			{
				return false;
			}
			finally { _fSupressSessionChanges = false; }
		}
		/// <summary>
		/// Overwrites the configuration file, reloads it, then looks up the current user by name
		/// and the current warehouse by id, so both refer to the reloaded objects. If no match is
		/// found, the old object is kept. The main menu is rebuilt on its form's thread. Empty
		/// content leaves the file as it was, and the reload still runs.
		/// </summary>
		public bool SetEnvironment(string strEnvironment)
		{
			try
			{
				WriteFile(PathConfiguration.EnvironmentPath, strEnvironment);
				Environment.Update();
				User curUser = Environment.Users.FindByName(MainApp.CurrentUser.Name);
				if (curUser != null)
				{
					MainApp.CurrentUser = curUser;
				}
				Warehouse curWarehouse = Environment.Warehouses.FindById(MainApp.CurrentWarehouse.Id);
				if (curWarehouse != null)
				{
					MainApp.CurrentWarehouse = curWarehouse;
				}
				MainApp.MainForm.Invoke(new ThreadStart(delegate
				{
					MainApp.MainForm.CreateMainMenu();
				}));
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Null when the file cannot be read; ReadFile logs the error.
		/// </summary>
		public string GetEnvironment()
		{
			return ReadFile(PathConfiguration.EnvironmentPath);
		}
		/// <summary>
		/// Inserts the new type and, in every user group, its name at the same index. Insert
		/// appends when the index is past the end: with three types, index 10 places the new type
		/// fourth.
		/// </summary>
		public bool DocumentTypeAdd(int nIndex, string strDocumentTypeAlias, string strDocumentTypeName)
		{
			try
			{
				Type doctype = Type.GetType("Alnotor.Warehouse.DocumentType");
				if (doctype == null) return false;
				DocumentType docType = (DocumentType)Activator.CreateInstance(doctype);
				if (docType == null) return false;
				docType.Alias = strDocumentTypeAlias;
				docType.Name = strDocumentTypeName;
				if (!Insert(Environment.DocumentTypes, nIndex, docType)) return false;
				foreach (UserGroup ug in Environment.Groups)
				{
					Insert(ug.DocumentTypeNames, nIndex, docType.Name);
				}
				MainApp.MainForm.Invoke(new ThreadStart(delegate
				{
					MainApp.MainForm.CreateMainMenu();
				}));
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// The type name is resolved with the "Alnotor.Warehouse.Compact." prefix. The parent is
		/// looked up as a document type name, then an operation name, then a group action id. A
		/// running application that holds the collection also receives the action at the same
		/// index.
		/// </summary>
		public bool ActionAdd(int nIndex, string strActivityName, string strActionId, string strActionType)
		{
			try
			{
				Type type = Type.GetType("Alnotor.Warehouse.Compact." + strActionType);
				if (type == null) return false;
				Action action = (Action)Activator.CreateInstance(type);
				if (action == null) return false;
				action.Id = strActionId;
				IActivity activity = Environment.DocumentTypes.FindByName(strActivityName);
				if (activity == null) activity = Environment.Operations.FindByName(strActivityName);
				if (activity == null) activity = FindActionById(strActivityName) as GroupAction;
				if (activity == null) return false;
				if (!Insert(activity.Actions, nIndex, action)) return false;
				ActionsApplication actionsApplication = ActionsApplication.FindActionApplication(activity.Actions, action);
				if (actionsApplication != null)
				{
					actionsApplication.AddAction(action, nIndex);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		public bool OperationAdd(int nIndex, string strOperationName)
		{
			try
			{
				Operation operation = (Operation)Activator.CreateInstance(typeof(Operation));
				if (operation == null) return false;
				operation.Name = strOperationName;
				if (!Insert(Environment.Operations, nIndex, operation)) return false;
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Removes the first operation with the name and increments Environment.Version. Returns
		/// false when no operation has the name.
		/// </summary>
		public bool OperationRemove(string strOperationName)
		{
			try
			{
				Operation operation = Environment.Operations.FindByName(strOperationName);
				if (operation == null) return false;
				Environment.Operations.Remove(operation);
				Environment.Version++;
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Copies each public, settable, non-indexed property from source to target, except
		/// Actions, Name and ParentActivity. The existing object keeps its identity, its name, its
		/// action list and its parent link while taking the other settings.
		/// </summary>
		void FillObjectReflection(object target, object source)
		{
			foreach (System.Reflection.PropertyInfo pi in source.GetType().GetProperties())
			{
				var indexParams = pi.GetIndexParameters();

				if (indexParams == null || indexParams.Length == 0)
				{
					if (pi.Name != "Actions")
						if (pi.Name != "Name")
							if (pi.Name != "ParentActivity")
								if (pi.GetSetMethod() != null)
								{
									object value = pi.GetValue(source, null);
									pi.SetValue(target, value, null);
								}
				}
			}
		}
		/// <summary>
		/// The existing operation is matched by the name inside the sent text.
		/// </summary>
		public bool OperationSet(string strOperation)
		{
			try
			{
				Operation newOperation = (Operation)DataExchanging.LoadObjectFromString(strOperation);
				if (newOperation == null) return false;
				Operation oldOperation = Environment.Operations.FindByName(newOperation.Name);
				if (oldOperation == null) return false;
				FillObjectReflection(oldOperation, newOperation);
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// The index applies to the list after removal: with four types, moving the first to index
		/// 2 removes it, then inserts it into the remaining three, so it ends up third. User
		/// groups' name lists are reordered the same way.
		/// </summary>
		public bool DocumentTypeMove(int nIndex, string strDocumentTypeName)
		{
			try
			{
				DocumentType docType = Environment.DocumentTypes.FindByName(strDocumentTypeName);
				if (docType == null) return false;
				foreach (UserGroup ug in Environment.Groups)
				{
					ug.DocumentTypeNames.Remove(docType.Name);
				}
				Environment.DocumentTypes.Remove(docType);
				if (!Insert(Environment.DocumentTypes, nIndex, docType)) return false;
				foreach (UserGroup ug in Environment.Groups)
				{
					Insert(ug.DocumentTypeNames, nIndex, docType.Name);
				}
				MainApp.MainForm.Invoke(new ThreadStart(delegate
				{
					MainApp.MainForm.CreateMainMenu();
				}));
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// The collection comes from the search, or from the action's parent activity. As in
		/// DocumentTypeMove, the index applies after the action has been removed.
		/// </summary>
		public bool ActionMove(int nIndex, string strActionId)
		{
			try
			{
				ActionCollection actions = null;
				Action action = FindActionById(strActionId, out actions);
				if (action == null) return false;
				if (actions == null)
				{
					if (action.ParentActivity == null) return false;
					actions = action.ParentActivity.Actions;
				}
				actions.Remove(action);
				if (!Insert(actions, nIndex, action)) return false;
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Removes the name from every user group before removing the type, then rebuilds the main
		/// menu.
		/// </summary>
		public bool DocumentTypeRemove(string strDocumentTypeName)
		{
			try
			{
				if (string.IsNullOrEmpty(strDocumentTypeName))
					return false;
				DocumentType docType = Environment.DocumentTypes.FindByName(strDocumentTypeName);
				if (docType == null) return false;
				foreach (UserGroup ug in Environment.Groups)
				{
					ug.DocumentTypeNames.Remove(docType.Name);
				}
				Environment.DocumentTypes.Remove(docType);
				MainApp.MainForm.Invoke(new ThreadStart(delegate
				{
					MainApp.MainForm.CreateMainMenu();
				}));
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Merge runs before the property copy, and a false Merge stops before any property
		/// changes. A text that does not parse to a document type ends in the catch.
		/// </summary>
		public bool DocumentTypeSet(string strDocumentType)
		{
			try
			{
				DocumentType newDocumentType = (DocumentType)DataExchanging.LoadObjectFromString(strDocumentType);
				DocumentType oldDocumentType = Environment.DocumentTypes.FindByName(newDocumentType.Name);
				if (oldDocumentType == null) return false;
				if (!oldDocumentType.Merge(newDocumentType)) return false;
				FillObjectReflection(oldDocumentType, newDocumentType);
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// True only while ActionSet runs; IsActionSet exposes it.
		/// </summary>
		bool isActionSet = false;

		public bool IsActionSet => isActionSet;

		/// <summary>
		/// Finds the old action by the new one's id. When no running application holds it, the new
		/// action takes its slot in the containing collection. Otherwise the application replaces
		/// it. If the replaced action is the session's CurrentAction, that session key is updated
		/// on a pool thread, so the update may happen after this method returns and after
		/// isActionSet is reset.
		/// </summary>
		public bool ActionSet(string strAction)
		{
			try
			{
				isActionSet = true;
				Action actionNew = (Action)DataExchanging.LoadObjectFromString(strAction);
				if (actionNew == null) return false;
				Action actionOld = FindActionById(actionNew.Id);
				if (actionOld == null) return false;
				ActionsApplication actionApplication = ActionsApplication.FindActionApplication(actionOld);
				if (actionApplication == null)
				{
					ActionCollection activityActions = FindActionCollectionById(actionNew.Id);
					int nActionIndex = activityActions.IndexOf(actionOld);
					activityActions[nActionIndex] = actionNew;
				}
				else
				{
					actionApplication.ReplaceAction(actionOld, actionNew, true);
				}

				if (ActionSession.ActiveSession.Contains("CurrentAction") && (ActionSession.ActiveSession["CurrentAction"] as Action).Id == actionNew.Id)
				{
					Task.Run(() =>
					{
						ActionSession.ActiveSession["CurrentAction"] = actionNew;
					});
				}

				Environment.Version++;
				return true;
			}
			catch
			{
				return false;
			}
			finally { isActionSet = false; }

		}

		/// <summary>
		/// Removes the action from its collection and, when a running application holds it, from
		/// that application too.
		/// </summary>
		public bool ActionRemove(string strActionId)
		{
			try
			{
				ActionCollection actions = null;
				Action action = FindActionById(strActionId, out actions);
				if (action == null) return false;
				if (actions == null)
				{
					if (action.ParentActivity == null) return false;
					actions = action.ParentActivity.Actions;
				}
				actions.Remove(action);
				ActionsApplication actionApplication = ActionsApplication.FindActionApplication(action);
				if (actionApplication != null)
				{
					actionApplication.RemoveAction(action);
				}
				return true;
			}
			catch
			{
				return false;
			}
		}
		/// <summary>
		/// Adds to the current set; use Run with arguments to replace it.
		/// </summary>
		public bool BreakpointSet(params string[] arrBreakpoints)
		{
			try
			{
				foreach (string bp in arrBreakpoints)
				{
					_dictBreakpoints.Add(bp, bp);
				}
				return true;
			}
			catch { return false; }
		}
		public bool BreakpointRemove(params string[] arrBreakpoints)
		{
			try
			{
				foreach (string bp in arrBreakpoints)
				{
					_dictBreakpoints.Remove(bp);
				}
				return true;
			}
			catch { return false; }
		}
		/// <summary>
		/// Maps each current session key to the full type name of its value, with System.Object for
		/// null.
		/// </summary>
		private FieldValueCollection GetSessionTypes()
		{
			FieldValueCollection fields = new FieldValueCollection();
			SessionPairCollection pairs = ActionSession.ActiveSession.GetCurrentSessionObjects();
			string nullTypeName = typeof(object).FullName;
			foreach (SessionPair pair in pairs)
			{
				object val = pair.Object;
				string typeName = val == null ? nullTypeName : val.GetType().FullName;
				fields.Add(pair.Key, typeName);
			}
			return fields;
		}

		private FieldValueCollection GetGlobalVarsTypes()
		{
			GlobalVars gv = GlobalVars.GetOne();
			FieldValueCollection fields = new FieldValueCollection();
			string nullTypeName = typeof(object).FullName;
			foreach (FieldValue fval in gv.Fields)
			{
				object val = fval.Value;
				string typeName = val == null ? nullTypeName : val.GetType().FullName;
				fields.Add(fval.FieldName, typeName);
			}
			return fields;
		}

		/// <summary>
		/// Nests the session and global-variable type maps under "Session" and "GlobalVars" in one
		/// serialized object.
		/// </summary>
		public string GetCurrentSessionTypes()
		{
			FieldValueCollection fields = new FieldValueCollection();
			fields.Add("Session", GetSessionTypes());
			fields.Add("GlobalVars", GetGlobalVarsTypes());
			return DataExchanging.SaveObjectToString(fields);
		}
		/// <summary>
		/// The case-insensitive keys let a session variable named "document" in any letter case
		/// hide this entry. The description is used when the session has one, otherwise the
		/// document itself.
		/// </summary>
		Dictionary<string, object> GetNotSessionObject()
		{
			Dictionary<string, object> res = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
			ActionSession session = ActionSession.ActiveSession;
			if (session == null) return res;
			if (session.DocumentDescription != null)
			{
				res.Add("Document", session.DocumentDescription);
			}
			else
			{
				res.Add("Document", session.Document);
			}
			return res;
		}

		/// <summary>
		/// Заполняет переданный список комплексными объектами, доступными в глобальной области. 
		/// </summary>
		/// <param name="res">Выходной список.</param>
		void AddGlobalVars(List<DebugObjectInfo> res)
		{
			ActionSession session = ActionSession.ActiveSession;
			if (session == null) return;
			ILocalScope ls = session;
			res.Add(new DebugObjectInfo(Server.Current, "global", "Server", ""));
			res.Add(new DebugObjectInfo(GlobalVars.GetOne(), "global", "GlobalVars", ""));
			res.Add(new DebugObjectInfo(ls.GetVariableValue("Authorization"), "global", "Authorization", ""));
			res.Add(new DebugObjectInfo(ProductsAccessObject.GetObject(), "global", "Products", ""));
			res.Add(new DebugObjectInfo(Environment.Warehouses, "global", "Warehouses", ""));
			res.Add(new DebugObjectInfo(CommonDevice.Current, "global", "Device", ""));
			// The printer node is added only when a printer exists.
			ImagePrinter printer = ImagePrinter.GetPrinter();
			if (printer != null)
			{
				res.Add(new DebugObjectInfo(printer, "global", "ImagePrinter", ""));
			}
			// Each non-null table is wrapped in a HybridTable and listed under its own name.
			foreach (DocumentTableInfo table in Environment.Tables)
			{
				if (table == null) continue;
				res.Add(new DebugObjectInfo(new HybridTable(table), "global", table.Name, ""));
			}
		}
		/// <summary>
		/// Заполняет переданный список комплексными объектами, доступными в текущей области видимости, включая глобальные сессионные объекты (Document, GlobalVars и т.д.).
		/// </summary>
		/// <param name="res">Выходной список.</param>
		void AddSessionObjects(List<DebugObjectInfo> res)
		{
			IDebugLocalScope ls = null;
			ls = ActionSession.ActiveSession;
			if (ls == null) return;
			List<KeyValuePair<string, object>> lst = ls.GetSessionObjects();
			string nullTypeName = typeof(object).FullName;
			Dictionary<string, object> notSessionObjs = GetNotSessionObject();
			foreach (KeyValuePair<string, object> pair in lst)
			{
				res.Add(new DebugObjectInfo(pair.Value, "", pair.Key, ""));
				if (notSessionObjs.ContainsKey(pair.Key))
				{
					notSessionObjs.Remove(pair.Key);
				}
			}
			foreach (KeyValuePair<string, object> pair in notSessionObjs)
			{
				res.Add(new DebugObjectInfo(pair.Value, "", pair.Key, ""));
			}
		}
		/// <summary>
		/// The scope id "global" lists the global objects; any other id lists the session.
		/// </summary>
		private ICollection<DebugObjectInfo> GetRootDebugingValues(string scopeId)
		{
			List<DebugObjectInfo> res = new List<DebugObjectInfo>();
			if (scopeId == "global")
			{
				AddGlobalVars(res);
			}
			else
			{
				AddSessionObjects(res);
			}
			return res;
		}

		/// <summary>
		/// Resolves one key-path segment. "#IEnumerable" wraps the value for paging, and
		/// "#EvaluteExpression" starts an evaluation node. Under an evaluation node the segment is
		/// evaluated as an expression, waiting up to 10 s. Under an enumerable wrapper the segment
		/// is an element index: a list is indexed directly, other sequences are enumerated, and an
		/// index past their end gives null. Otherwise the segment is an expandable field or a
		/// reflected property.
		/// </summary>
		private object FindPropValue(object obj, ILocalScope ls, string propName)
		{
			if (propName == "#IEnumerable")
			{
				return new WrapperForEnumerable(obj as System.Collections.IEnumerable);
			}
			if (propName == "#EvaluteExpression")
			{
				return new WrapperForEvaluteExpression();
			}
			else if (obj is WrapperForEvaluteExpression)
			{
				return Evaluate(propName, EvaluateType.Expression);

			}
			else if (obj is WrapperForEnumerable)
			{
				var enumerable = (obj as WrapperForEnumerable).Original;
				int ix = int.Parse(propName);
				if (enumerable is System.Collections.IList) return (enumerable as System.Collections.IList)[ix];
				int i = 0;
				foreach (var item in enumerable)
				{
					if (i == ix) return item;
					i++;
				}
				return null;
			}
			else
			{
				object res = null;
				IExpandable exp = obj as IExpandable;
				if (exp != null)
				{
					res = exp.GetField(propName);
				}
				else
				{
					res = Reflection.GetPropertyValue(obj, propName);
				}
				return res;
			}
		}

		private static bool IsServerHosted(object obj)
		{
			if (
				obj is ServerHostedDocument
				|| obj is ServerHostedDocumentItemCollection
				|| obj is ServerHostedDocumentItem
				|| obj is ServerHostedDocumentTable
				|| obj is ServerHostedRow
				|| obj is ServerHostedTableRowCollection
				)
				return true;

			return false;
		}

		/// <summary>
		/// Lists non-indexed public properties. Fields is skipped on expandable objects because
		/// their fields are added one by one afterwards. Server-hosted expandable objects are read
		/// through GetField instead of property getters. A getter that throws is shown with the
		/// exception text as its value. Enumerables, apart from session pair collections, get an
		/// extra node whose key "#IEnumerable" leads to FillArrayElements.
		/// </summary>
		private void GetObjProperties(object obj, List<DebugObjectInfo> result)
		{
			bool isExpandable = obj is IExpandable;
			bool isServerHosted = IsServerHosted(obj);

			IExpandable exp = obj as IExpandable;
			var propInfos = obj.GetType().GetProperties();
			foreach (System.Reflection.PropertyInfo pi in propInfos)
			{
				var indexParams = pi.GetIndexParameters();

				if (indexParams == null || indexParams.Length == 0)
				{
					if (pi.Name == "Fields" && isExpandable) continue;
					if (isServerHosted && exp != null)
					{
						result.Add(new DebugObjectInfo(exp.GetField(pi.Name), pi.Name));
					}
					else
					{
						try
						{
							var val = pi.GetValue(obj, new object[0]);
							result.Add(new DebugObjectInfo(val, pi.Name));
						}
						catch (Exception ex)
						{
							result.Add(new DebugObjectInfo(ex.ToString(), pi.Name));
						}
					}
				}
			}
			if (isExpandable)
			{
				try
				{
					if (exp.Fields != null)
					{
						foreach (FieldValue fv in exp.Fields)
						{
							result.Add(new DebugObjectInfo(fv.Value, fv.FieldName));
						}
					}
				}
				catch (NotImplementedException) { }
			}
			if (obj is System.Collections.IEnumerable)
			{
				if (!(obj is SessionPairCollection))//скрываем это свойство конкретно для переменных сессии.
					result.Add(new DebugObjectInfo(obj, "", "Представление результата", "#IEnumerable"));
			}
		}
		/// <summary>
		/// Fills one page of indices from `from` up to `from + pageSize` minus one. With from 20
		/// and pageSize 10, that is [20] through [29], each keyed "20" to "29", which FindPropValue
		/// accepts as the next path segment. Lists are indexed directly; other sequences are
		/// enumerated and stop at the page end.
		/// </summary>
		private void FillArrayElements(object obj, List<DebugObjectInfo> result, int from, int pageSize)
		{
			if (obj is WrapperForEnumerable)
			{
				obj = (obj as WrapperForEnumerable).Original;
			}
			int to = from + pageSize;
			if (obj is System.Collections.IList)
			{
				var lst = obj as System.Collections.IList;
				int cnt = Math.Min(to, lst.Count);
				for (int i = from; i < cnt; i++)
				{
					var item = lst[i];
					result.Add(new DebugObjectInfo(item, "", string.Format("[{0}]", i), i.ToString()));
				}
			}
			else
			{
				var enumerable = obj as System.Collections.IEnumerable;
				int i = 0;
				foreach (var item in enumerable)
				{
					if (i >= from)
					{
						if (i >= to)
						{
							return;
						}
						result.Add(new DebugObjectInfo(item, "", string.Format("[{0}]", i), i.ToString()));
					}
					i++;
				}
			}
		}
		/// <summary>
		/// Set only for the length of GetScope, so Session_ValueChanged ignores changes raised
		/// while values are being read.
		/// </summary>
		bool isCallGetScope = false;
		/// <summary>
		/// An empty path lists the roots of the scope. The first segment is a session variable name
		/// or "#EvaluteExpression". Each further segment goes through FindPropValue, and a null at
		/// any step gives an empty list. When the last segment is "#IEnumerable", the result is one
		/// page of elements instead of properties.
		/// </summary>
		public ICollection<DebugObjectInfo> GetScope(string scopeId, string[] keyPath, int from, int pageSize)
		{
			isCallGetScope = true;
			try
			{
				if (keyPath == null || keyPath.Length == 0)
				{
					return GetRootDebugingValues(scopeId);
				}
				List<DebugObjectInfo> result = new List<DebugObjectInfo>();
				ILocalScope ls = null;
				ls = ActionSession.ActiveSession;
				string topKeyx = keyPath[0];
				object current = null;
				if (topKeyx == "#EvaluteExpression")
				{
					current = new WrapperForEvaluteExpression();
				}
				else
				{
					current = ls.GetVariableValue(topKeyx);
				}
				if (current == null) return result;
				for (int i = 1; i < keyPath.Length; i++)
				{
					current = FindPropValue(current, ls, keyPath[i]);
					if (current == null) return result;
				}
				if (keyPath[keyPath.Length - 1] == "#IEnumerable")
				{
					FillArrayElements(current, result, from, pageSize);
				}
				else
				{
					GetObjProperties(current, result);
				}
				return result;
			}
			finally
			{
				isCallGetScope = false;
			}
		}
		/// <summary>
		/// Shared between the caller and the pool thread that evaluates. The event wakes the
		/// waiting caller.
		/// </summary>
		object _objEvaluateResult;
		AutoResetEvent _eventEvaluate = new AutoResetEvent(false);
		/// <summary>
		/// Runs the evaluation on a pool thread and waits up to 10 s. A timeout gives null, and an
		/// exception thrown by the expression comes back as the result object.
		/// </summary>
		private object Evaluate(string strExpression, EvaluateType evalueType)
		{
			object[] objParam = new object[] { strExpression, evalueType };
			_eventEvaluate.Reset();
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(EvaluateThread), objParam);
			if (!_eventEvaluate.WaitOne(10 * 1000, false))
			{
				return null;
			}
			return _objEvaluateResult;
		}
		/// <summary>
		/// The int is cast straight to EvaluateType. The result field is cleared first, so a null
		/// result, a timeout and a failure all return null.
		/// </summary>
		public string Evaluate(string strExpression, int nEvaluateType)
		{
			try
			{
				_objEvaluateResult = null;
				EvaluateType evalueType = (EvaluateType)nEvaluateType;
				object result = Evaluate(strExpression, evalueType);
				if (result == null) return null;
				if (!DebugObjectInfo.IsSimpleType(result))
				{
					result = new DebugObjectInfo(result, "", strExpression, "", DebugObjectInfo.DebugObjectType.Evaluate);
				}
				return DataExchanging.SaveObjectToString(result);
			}
			catch { return null; }
		}

		/// <summary>
		/// Trims the text and wraps it in parentheses when it starts with "select" and contains
		/// "where" after the start. For example, "select a from t where b=1" becomes "(select a
		/// from t where b=1)". Both words are matched case-sensitively.
		/// </summary>
		public static void CheckExpressionQuery(ref string str)
		{
			if (string.IsNullOrEmpty(str)) return;
			str = str.Trim();
			if (str.StartsWith("select") && str.IndexOf("where") > 0)
				str = "(" + str + ")";
		}

		/// <summary>
		/// Copies the rows of a RowSQLCollection into a plain RowCollection; any other value is
		/// left unchanged.
		/// </summary>
		public static void CheckRowSQLCollection(ref object obj)
		{
			if (!(obj is RowSQLCollection)) return;
			RowSQLCollection collection = obj as RowSQLCollection;
			RowCollection rows = new RowCollection();
			foreach (Row row in collection)
			{
				rows.Add(row);
			}
			obj = rows;
		}

		/// <summary>
		/// A select expression evaluates to a frame that is then run against the default local
		/// scope. The two template types differ only in ToString versus ToFormattedString.
		/// </summary>
		private object EvaluteExpression(string strExpression, EvaluateType evaluate)
		{
			object result = null;
			switch (evaluate)
			{
				case EvaluateType.Expression:
					CheckExpressionQuery(ref strExpression);
					result = ActionSession.ActiveSession.EvaluateExpression(strExpression);
					if (result is Alnotor.Parsing.CompiledExpression.SelectFrame)
					{
						result = (result as Alnotor.Parsing.CompiledExpression.SelectFrame).Run(Alnotor.Parsing.CompiledExpression.DefaultLocalScope);
						CheckRowSQLCollection(ref result);
					}
					break;
				case EvaluateType.Template:
					result = ActionSession.ActiveSession.ProcessTemplate(strExpression).ToString();
					break;
				case EvaluateType.TemplateToFormattedString:
					result = ActionSession.ActiveSession.ProcessTemplate(strExpression).ToFormattedString();
					break;
			}
			return result;
		}
		private void EvaluateThread(object objParam)
		{
			try
			{
				object[] arr = (object[])objParam;
				string strExpression = (string)arr[0];
				EvaluateType evaluate = (EvaluateType)arr[1];
				_objEvaluateResult = EvaluteExpression(strExpression, evaluate);
			}
			catch (Exception ex)
			{
				_objEvaluateResult = ex;
			}
			finally
			{
				// Setting the event in finally wakes the waiting caller even when evaluation
				// throws.
				_eventEvaluate.Set();
			}
		}

		/// <summary>
		/// Returns false for null or non-list targets. An index past Count appends, and an index
		/// equal to Count inserts at the end.
		/// </summary>
		bool Insert(object objObject, int nIndex, object objValue)
		{
			if (objObject == null) return false;
			if (!(objObject is System.Collections.IList)) return false;
			System.Collections.IList list = (System.Collections.IList)objObject;
			if (nIndex > list.Count)
			{
				list.Add(objValue);
			}
			else
			{
				list.Insert(nIndex, objValue);
			}
			return true;
		}

		/// <summary>
		/// Sends the whole serialized document, without a Connected check first.
		/// </summary>
		public void OnDocumentChanged(Document document)
		{
			string strDocument = DataExchanging.SaveObjectToString(document);
			ClientOpen().DocumentChanged(strDocument);
		}
		private static string ReadFile(string strPath)
		{
			try
			{
				using (StreamReader reader = new StreamReader(strPath, Encoding.UTF8, false))
				{
					return reader.ReadToEnd();
				}
			}
			catch (Exception ex)
			{
				Log.Write("ReadFile " + strPath, ex);
				return null;
			}
		}

		/// <summary>
		/// Null or empty content writes nothing and returns false; other content replaces the file
		/// in UTF-8.
		/// </summary>
		private static bool WriteFile(string path, string content)
		{
			if (content != null && content != "")
			{
				using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8))
				{
					writer.Write(content);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Closes the client when one exists.
		/// </summary>
		public void Dispose()
		{
			if (_client != null)
				_client.Close();
		}

	}
}
