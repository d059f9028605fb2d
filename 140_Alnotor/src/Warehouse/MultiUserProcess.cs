/*
 * Runs several user sessions of the application side by side, each in its own AppDomain, and
 * switches between them and shuts them down. Static fields are separate in every AppDomain, so
 * state that all sessions must see lives in the main domain's data slots. That state covers user
 * names, the closing flags, the active and leaving domain ids and the logged-user list; it is read
 * through GetDomainData and written with SetData. Work is pushed into another domain with
 * DoCallBack on static methods, and inputs and results pass through those slots. Two polling loops
 * watch the closing flags and tear everything down.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using System.Reflection;
using Alnotor.Parsing;

namespace Alnotor.Warehouse
{
	//----------------------------------------------------------------------
	public static class MultiUserManager
	{
		/// <summary>
		/// Child domains created by CreateDomain in this domain, keyed by user name. An entry
		/// exists only while that child's entry method runs, because CreateDomain removes it once
		/// DoCallBack(CallMain) returns.
		/// </summary>
		private static Dictionary<string, AppDomain> domains = new Dictionary<string, AppDomain>();
		private static DomainUserInfoCollection users;
		/// <summary>
		/// Per-domain guard, so AppExit tears the session down only once even when both a polling
		/// loop and a callback reach it.
		/// </summary>
		private static bool exited = false;
		/// <summary>
		/// False until the first CreateDomain call. Until then, with multi-login allowed, the first
		/// user runs in the current domain instead of a new one.
		/// </summary>
		private static bool firstDone = false;
		internal static string[] args;

		public static void Init(string[] applicationArgs)
		{
			// Stores the arguments for later CreateDomain calls. StartChangeUser then blocks this
			// thread in its polling loop until a domain asks to close.
			args = applicationArgs;
			StartChangeUser();
		}

		public static Form MainThreadForm { get; set; }

		//----------------------------------------------------------------------
		private static void ControlClosings()
		{
			// Runs on the thread-pool thread queued by ControlMainCycle. Every 300 ms it checks
			// the shared CloseAllDomains flag; once the flag is set, it runs AppExit inside each
			// child domain, forgets them, exits this domain and ends the loop.
			NightWatch.AddThreadRef(Thread.CurrentThread);

			bool stop = false;
			while (!stop)
			{
				Thread.Sleep(300);
				if (CloseAllDomains)
				{
					foreach (AppDomain domain in domains.Values)
					{
						domain.DoCallBack(AppExit);
					}
					domains.Clear();
					stop = true;
					AppExit();
				}
			}
		}

		#region Change User

		//----------------------------------------------------------------------
		public static void StartChangeUser()
		{
			// Starts the login on its own STA thread, then keeps the calling thread polling once
			// per second for a ClosedDomainId. NotifyClose sets that id from a child domain, after
			// which every child is logged out and this domain exits.
			ChangeUserAsync();

			bool stop = false;
			while (!stop)
			{
				Thread.Sleep(1000);

				// выход из программы
				if (ClosedDomainId != 0)
				{
					foreach (AppDomain domain in domains.Values)
					{
						domain.DoCallBack(LogoutUser);
					}
					domains.Clear();
					stop = true;
					AppExit();
				}
			}
		}

		//-------------------------------------------------------------------
		private static void AppExit()
		{
			if (!exited)
			{
				DestroyUserDomain();
				exited = true;
			}
		}
		#endregion

		//----------------------------------------------------------------------
		/// <summary>
		/// Возвращает AppDomain главного процесса
		/// </summary>
		public static AppDomain MainDomain
		{
			get
			{
				// Set by ControlMainCycle in the main domain and by CreateDomain in each child, so
				// every domain can reach the main one. Before either has run, the slot is empty
				// and null comes back.
				return (AppDomain)AppDomain.CurrentDomain.GetData("MainDomain");
			}
		}

		/// <summary>
		/// Список вошедших в программу пользователей
		/// </summary>
		public static DomainUserInfoCollection LoggedUsers
		{
			get
			{
				if (users == null)
				{
					users = new DomainUserInfoCollection();
				}
				return users;
			}
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Возвращает номер текущего AppDomain
		/// </summary>
		public static int CurrentDomainId
		{
			get
			{
				return AppDomain.CurrentDomain.Id;
			}
		}

		/// <summary>
		/// Пользователь AppDomain главного процесса
		/// </summary>
		public static string MainDomainUsername
		{
			get
			{
				// Kept in the main domain under its own key, separate from each domain's Username
				// slot, and compared with the requested name in ChangeUser.
				return GetDomainData<string>("MainDomainUsername", string.Empty, MainDomain);
			}
			set
			{
				MainDomain.SetData("MainDomainUsername", value);
			}
		}

		/// <summary>
		/// Пользователь текущего AppDomain
		/// </summary>
		public static string DomainUsername
		{
			get
			{
				return GetDomainData<string>("Username", string.Empty);
			}
			set
			{
				// Writes only when the value differs. The read on the left stores an empty string
				// first if the slot was unset.
				if (DomainUsername != value)
				{
					AppDomain.CurrentDomain.SetData("Username", value);
				}
			}
		}

		/// <summary>
		/// PasswordHash пользователя текущего AppDomain
		/// </summary>
		public static string DomainPasswordHash
		{
			get
			{
				return GetDomainData<string>("PasswordHash", string.Empty);
			}
			set
			{
				if (DomainPasswordHash != value)
				{
					AppDomain.CurrentDomain.SetData("PasswordHash", value);
				}
			}
		}

		/// <summary>
		/// AppId текущего AppDomain
		/// </summary>
		public static string DomainAppId
		{
			get
			{
				return GetDomainData<string>("AppId", string.Empty);
			}
			set
			{
				if (value != DomainAppId)
				{
					AppDomain.CurrentDomain.SetData("AppId", value);
				}
			}
		}

		/// <summary>
		/// Аргументы текущего AppDomain
		/// </summary>
		public static string[] Args
		{
			get
			{
				return GetDomainData<string[]>("Args", new string[]{});
			}
			set
			{
				AppDomain.CurrentDomain.SetData("Args", value);
			}
		}

		#region MainDomain functions

		/// <summary>
		/// Reads a slot from the given domain, or from the current one when none is passed. An
		/// unset slot is filled with the default and the default is returned, so later readers see
		/// a stored value. If the read or the cast throws, the slot is also overwritten with the
		/// default. Example: reading ClosedDomainId before anyone sets it stores 0 in the main
		/// domain and returns 0.
		/// </summary>
		private static T GetDomainData<T>(string variableName, T defaultValue, AppDomain domain = null)
		{
			if (domain == null)
			{
				domain = AppDomain.CurrentDomain;
			}
			try
			{
				object result = domain.GetData(variableName);
				if (result == null)
				{
					domain.SetData(variableName, defaultValue);
					result = defaultValue;
				}
				return (T)result;
			}
			catch (Exception)
			{
				domain.SetData(variableName, defaultValue);
				return defaultValue;
			}
		}

		/// <summary>
		/// Метод точки входа приложения в главном потоке
		/// </summary>
		public static MethodInfo Main2Method
		{
			get
			{
				// Entry method that CallMain invokes with Args. It is kept in the main domain, so
				// children, which reach it through MainDomain, start the same method.
				return GetDomainData<MethodInfo>("Main2Method", null, MainDomain);
			}
			set
			{
				MainDomain.SetData("Main2Method", value);
			}
		}

		/// <summary>
		/// Останавливает основной процесс и ждёт сигнала на закрытие приложения
		/// </summary>
		public static void ControlMainCycle(string[] args)
		{
			// Marks this domain as the main one before anything reads MainDomain, because every
			// shared slot is resolved through it. The closing watcher is then started and the
			// stored credentials are used for the first ChangeUser.
			AppDomain.CurrentDomain.SetData("MainDomain", AppDomain.CurrentDomain);
			MultiUserManager.args = args;

			// стартуем таймер ожидания сигнала на выход из программы
			ThreadPool.QueueUserWorkItem(
				delegate
				{
					ControlClosings();
				});

			// пытается запустить программу
			ChangeUser(DomainUsername, DomainPasswordHash, DomainAppId);
		}

		//----------------------------------------------------------------------
		private static void ChangeUserAsync()
		{
			// Runs ChangeUser with the credentials stored in the current domain on a new STA
			// thread, which Windows Forms needs. When ChangeUserDomain calls this through
			// DoCallBack, the current domain is the main one, so it picks up the credentials just
			// written there.
			Thread thread = new Thread(() => ChangeUser(DomainUsername, DomainPasswordHash, DomainAppId));
			NightWatch.AddThreadRef(thread);
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		//----------------------------------------------------------------------
		private static void HideFormsInternal()
		{
			// Closes the current form first when it is a BarcodeLoginForm, then hides every open
			// form. Each call is marshalled through Invoke when made off the form's UI thread.
			FormControl current = FormStack.Current;
			if (current is BarcodeLoginForm)
			{
				if (((Control)current).InvokeRequired)
				{
					((Control)current).Invoke((ThreadStart)(delegate
					{
						FormStack.Current.Close();
					}));
				}
				else
				{
					FormStack.Current.Close();
				}
			}
			foreach (Form item in Application.OpenForms)
			{
				if (item.InvokeRequired)
				{
					item.Invoke((ThreadStart)(delegate
					{
						item.Hide();
					}));
				}
				else
				{
					item.Hide();
				}
			}
		}

		/// <summary>
		/// Абажур которого требуется спрятать
		/// </summary>
		public static int LeavedDomainId
		{
			get
			{
				// Stored under the key LivedDomainId in the main domain; 0 means no domain is
				// waiting to have its forms hidden.
				return GetDomainData<int>("LivedDomainId", 0, MainDomain);
			}
			set
			{
				MainDomain.SetData("LivedDomainId", value);
			}
		}

		/// <summary>
		/// Спрятать формы абажура, если требуется
		/// </summary>
		public static void HideLeavedDomainForms()
		{
			// Looks the children up in this domain's dictionary, which is why SendHideCommand runs
			// it in the main domain. It calls HideForms inside the recorded domain and then resets
			// the id to 0, so the hide happens once. Example: leaving domain 3 for domain 2 stores
			// 3; when domain 2 is restored, this finds child 3, hides its forms and stores 0.
			int leavedDomainId = LeavedDomainId;
			if (leavedDomainId != 0)
			{
				if (MainDomain.Id == leavedDomainId)
				{
					MainDomain.DoCallBack(HideForms);
				}
				else 
				{
					foreach (AppDomain domain in domains.Values)
					{
						if (domain.Id == leavedDomainId)
						{
							domain.DoCallBack(HideForms);
							break;
						}
					}
				}

				LeavedDomainId = 0;
			}
		}

		/// <summary>
		/// Спрятать формы текущего абажура
		/// </summary>
		public static void SendHideCommand()
		{
			// Callable from any domain; the work always runs in the main domain.
			MainDomain.DoCallBack(HideLeavedDomainForms);
		}

		//----------------------------------------------------------------------
		private static void HideForms()
		{
			// Records that this domain's forms are hidden, so a later restore knows to show them
			// again.
			HideFormsInternal();
			HasHiddenForms = true;
		}

		//----------------------------------------------------------------------
		private static void UpdateMainFormm(object item)
		{
			// Calls a public, parameterless instance method named UpdateMainForm when the form's
			// type has one; other forms are left alone.
			MethodInfo method = item.GetType().GetMethod("UpdateMainForm", BindingFlags.Public | BindingFlags.Instance);
			if (method != null)
			{
				method.Invoke(item, new object[] { });
			}
		}

		//----------------------------------------------------------------------
		private static void RestoreFormsInternal()
		{
			// Shows every open form of this domain, marshalled onto its UI thread when needed, and
			// refreshes each one through UpdateMainFormm.
			foreach (Form item in Application.OpenForms)
			{
				if (item.InvokeRequired)
				{
					item.Invoke((ThreadStart)(delegate
					{
						item.Show();
						UpdateMainFormm(item);
					}));
				}
				else
				{
					item.Show();
					UpdateMainFormm(item);
				}
			}
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Происходит разблокировка интерфейса
		/// </summary>
		public static bool AfterRestoreDomain
		{
			get
			{
				return GetDomainData<bool>("AfterRestoreDomain", false);
			}
			set
			{
				AppDomain.CurrentDomain.SetData("AfterRestoreDomain", value);
			}
		}

		/// <summary>
		/// Показать формы абажура
		/// </summary>
		private static void RestoreForms(bool invoke = false)
		{
			// After showing this domain's forms, it asks the main domain to hide the forms of the
			// domain the user just left.
			RestoreFormsInternal();
			HasHiddenForms = false;
			SendHideCommand();
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Текущий активный AppDomainId
		/// </summary>
		public static int CurrentActiveFormDomainId
		{
			get
			{
				// Kept in the main domain. When the slot is unset, the id of whichever domain
				// reads it first becomes the stored value.
				return GetDomainData<int>("ActiveFormDomainId", AppDomain.CurrentDomain.Id, MainDomain);
			}
			set
			{
				MainDomain.SetData("ActiveFormDomainId", value);
			}
		}

		/// <summary>
		/// Static, so each domain keeps its own flag. HideForms sets it and RestoreForms clears it.
		/// </summary>
		private static bool HasHiddenForms { get; set; }

		/// <summary>
		/// Устанавливается true если пользователь разлогинился
		/// </summary>
		public static bool ChangedUser 
		{
			get
			{
				return GetDomainData<bool>("ChangedUser", false);
			}
			set 
			{ 
				AppDomain.CurrentDomain.SetData("ChangedUser", value);
			}
		}

		/// <summary>
		/// Смена пользователя
		/// </summary>
		public static void ChangeUserDomain(string username, string passwordHash, string appId)
		{
			// Called from the session being left. It records that session's id for
			// HideLeavedDomainForms and pauses it. It then writes the requested credentials into
			// the main domain's own Username, PasswordHash and AppId slots and starts
			// ChangeUserAsync there, which reads exactly those slots.
			LeavedDomainId = AppDomain.CurrentDomain.Id;

			MainApp.PauseApplication();
			MainDomain.SetData("Username", username);
			MainDomain.SetData("PasswordHash", passwordHash);
			MainDomain.SetData("AppId", appId);
			MainDomain.DoCallBack(ChangeUserAsync);
		}

		//----------------------------------------------------------------------
		private static void RestoreDomain1()
		{
			// Same steps as RestoreDomain, run synchronously on the caller's thread; ChangeUser
			// uses this path when the user belongs to the main domain.
			AfterRestoreDomain = true;
			CurrentActiveFormDomainId = AppDomain.CurrentDomain.Id;
			MainApp.ResumeApplication();

			// восстанавливаем формы
			if (HasHiddenForms)
			{
				RestoreForms(true);
			}
		}

		//----------------------------------------------------------------------
		private static void RestoreDomainAsync()
		{
			// Queues RestoreDomain so the calling thread does not wait for it.
			ThreadPool.QueueUserWorkItem(delegate(object state) { RestoreDomain(); });
		}

		//----------------------------------------------------------------------
		private static void RestoreDomain()
		{
			// Runs inside the user's child domain through DoCallBack. It marks that domain active
			// in the main domain and resumes the application. Only if HideForms hid its forms
			// earlier does it show them again.
			NightWatch.AddThreadRef(Thread.CurrentThread);
			AfterRestoreDomain = true;
			CurrentActiveFormDomainId = AppDomain.CurrentDomain.Id;
			MainApp.ResumeApplication();

			// восстанавливаем формы
			if (HasHiddenForms)
			{
				RestoreForms();
			}
		}

		//----------------------------------------------------------------------
		private static object CallHiddenMethod(object obj, Type typeObject, string methodname, object[] args)
		{
			// Invokes a non-public instance method by name on obj, looked up on the given type. It
			// returns the method's result, or null when no such method exists.
			MethodInfo method = typeObject.GetMethod(methodname, BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null)
			{
				return method.Invoke(obj, args);
			}
			return null;
		}

		/// <summary>
		/// Абажур который нужно закрыть
		/// </summary>
		public static int ClosedDomainId
		{
			get
			{
				// Id of a child domain that called NotifyClose. StartChangeUser's loop shuts every
				// session down once this is not 0.
				return GetDomainData<int>("ClosedDomainId", 0, MainDomain);
			}
			set
			{
				MainDomain.SetData("ClosedDomainId", value);
			}
		}

		/// <summary>
		/// Требуется закрыть все абажуры
		/// </summary>
		public static bool CloseAllDomains
		{
			get
			{
				// Polled by ControlClosings every 300 ms; setting it true closes every child
				// domain and then the one running that loop.
				return GetDomainData<bool>("CloseAllDomains", false, MainDomain);
			}
			set
			{
				MainDomain.SetData("CloseAllDomains", value);
			}
		}

		/// <summary>
		/// Завершает главный процесс программы
		/// </summary>
		public static void NotifyClose()
		{
			// Only a child domain records itself; a call made in the main domain changes nothing.
			if (MainDomain.Id != AppDomain.CurrentDomain.Id)
			{
				MainDomain.SetData("ClosedDomainId", AppDomain.CurrentDomain.Id);
			}
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Меняет пользователя
		/// </summary>
		public static void ChangeUser(string username, string passwordHash, string appId)
		{
			// An empty name skips the search and goes straight to CreateDomain. Otherwise the main
			// domain's user is checked first, then each child's Username slot. A match is resumed
			// through RestoreDomain1 or RestoreDomain and the method returns; a new domain is
			// created only when nothing matches.
			if (!string.IsNullOrEmpty(username))
			{
				// данный пользователь работает в главном AppDomain
				if (MainDomainUsername == username)
				{
					// The main domain is entered directly when the caller is already in it,
					// otherwise through DoCallBack.
					if (MainDomain.Id == AppDomain.CurrentDomain.Id)
					{
						// возвращаемся в главный AppDomain
						RestoreDomain1();
					}
					else
					{
						// возвращаемся в главный AppDomain
						MainDomain.DoCallBack(RestoreDomain1);
					}
					return;
				}
				else if (domains.Count > 0)
				{
					foreach (AppDomain item in domains.Values)
					{
						if (GetDomainData<string>("Username", string.Empty, item) == username)
						{
							// возвращаемся в AppDomain пользователя
							item.DoCallBack(RestoreDomain);
							return;
						}
					}
				}
			}
			// создаём новый AppDomain для пользователя
			CreateDomain(username, passwordHash, appId);
		}

		public static int DomainsCount
		{
			get
			{
				if (domains != null)
				{
					return domains.Count;
				}
				return 0;
			}
		}

		#endregion MainDomain functions

		/// <summary>
		/// Возвращает true если мы возвращаемся из состояния блокировки
		/// </summary>
		public static bool AfterBlock { get; set; }

		/// <summary>
		/// Устанавливается true если запускается первый пользователь
		/// </summary>
		public static bool IsFirstUserLogin
		{
			get
			{
				// Defaults to true. CreateDomain stores false in every child it creates, so only a
				// domain without that slot reports true.
				return GetDomainData<bool>("FirstUserLogin", true);
			}
			set
			{
				AppDomain.CurrentDomain.SetData("FirstUserLogin", value);
			}
		}

		public static void ClearDomainUserInfo()
		{
			// Null in both slots makes the next GetDomainData read store and return empty strings.
			SetDomainUserInfo(null, null);
		}

		public static void SetDomainUserInfo(string username, string passwordHash)
		{
			AppDomain.CurrentDomain.SetData("Username", username);
			AppDomain.CurrentDomain.SetData("PasswordHash", passwordHash);
		}

		// -------------------------------------------------------------------
		public static void LogoutUser()
		{
			// Queued on the thread pool, so a DoCallBack caller in another domain returns at once
			// instead of waiting for the forms to close.
			ThreadPool.QueueUserWorkItem(delegate { DestroyUserDomain(); });
		}

		//----------------------------------------------------------------------
		private static bool CloseBaseForm(Form form)
		{
			// Matches the form by type name only. It returns true when the form was a BaseForm and
			// Close was called, and false for null or any other form.
			if (form != null && form.GetType().Name == "BaseForm")
			{
				if (form.InvokeRequired)
				{
					form.Invoke((ThreadStart)delegate
					{
						form.Close();
					});
				}
				else
				{
					form.Close();
				}
				return true;
			}
			return false;
		}

		//----------------------------------------------------------------------
		private static void DestroyUserDomain()
		{
			intExitApp();
		}

		//----------------------------------------------------------------------
		internal static void intExitApp()
		{
			// Inside FormStack.Invoke the session is flagged with EndApp, application resources
			// are cleared, and then the owner form, if any, is closed.
			FormStack.Invoke((ThreadStart)delegate
			{
				FormStack.Session["EndApp"] = true;

				MainApp.ClearAppResources();
				if (FormStack.OwnerForm != null)
				{
					FormStack.OwnerForm.Close();
				}
			});
		}

		//----------------------------------------------------------------------
		private static void CreateDomain(string username, string passwordHash, string appId)
		{
			// создаём правильный хост из-за ComVisible для Application.OpenForms.
			if (firstDone || !MainApp.AllowMultiLoginInternal)
			{
				// Set on the first call whichever branch runs, so every later call creates a new
				// domain.
				if (!firstDone)
				{
					firstDone = true;
				}
				// Each child receives the user, hash, arguments, app id and a link back to this
				// domain before CallMain runs in it.
				AppDomainSetup ads = new AppDomainSetup();
				ads.LoaderOptimization = LoaderOptimization.MultiDomain;
				// нужно чтобы не совпадали с основным 
				if (string.IsNullOrEmpty(username))
				{
					// This name becomes both the domain's friendly name and its dictionary key; a
					// second domain for the same name replaces the first entry.
					username = "defaultUser";
				}

				AppDomain domain = AppDomain.CreateDomain(username, AppDomain.CurrentDomain.Evidence, ads);
				domains[username] = domain;
				domain.UnhandledException += new UnhandledExceptionEventHandler(Domain_UnhandledException);
				domain.SetData("Username", username);
				domain.SetData("PasswordHash", passwordHash);
				domain.SetData("Args", args);
				// Lets MainDomain inside the child resolve to this domain, through which all
				// shared slots go.
				domain.SetData("MainDomain", AppDomain.CurrentDomain);
				domain.SetData("AppId", appId);
				domain.SetData("FirstUserLogin", false);
				bool changedUser = false;
				// A non-empty app id marks the child as started by a user change.
				if (!string.IsNullOrEmpty(appId))
				{
					changedUser = true;
				}
				domain.SetData("ChangedUser", changedUser);
				// Marked active before its entry method starts, because DoCallBack below does not
				// return until that method ends.
				CurrentActiveFormDomainId = domain.Id;
				domain.DoCallBack(CallMain);
				// Reached only after the child's entry method has returned.
				domains.Remove(username);
			}
			else
			{
				firstDone = true;
				// First login with multi-login allowed: the entry method runs here, in the current
				// domain.
				CallMain();
			}
		}

		//----------------------------------------------------------------------
		private static void Domain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			// ExceptionObject need not be an Exception; in that case only its type name is logged
			// and the exception argument is null.
			Log.Write(string.Format(LR.Get("Unhandled error ({0})"), e.ExceptionObject.GetType().FullName), e.ExceptionObject as Exception);
		}

		//----------------------------------------------------------------------
		private static void CallMainAsync()
		{
			// Runs CallMain on a thread-pool thread without waiting.
			ThreadPool.QueueUserWorkItem(state => CallMain());
		}

		//----------------------------------------------------------------------
		private static void CallMain()
		{
			// Reads the entry method from the main domain and invokes it as a static method with
			// this domain's Args; if none was stored, nothing runs.
			MethodInfo main2Method = Main2Method;
			if (main2Method != null)
			{
				main2Method.Invoke(null, new object[] { Args });
			}
		}

		//----------------------------------------------------------------------
		internal static string[] GetLoggedUserOpenedDocumentsList(string userId)
		{
			// Request and reply pass through the main domain's slots: the user id is written, the
			// lookup runs there synchronously, and the document ids it left in OpenedDocs are read
			// back.
			MainDomain.SetData("CallGetLoggedUserOpenedDocumentsList", userId);
			MainDomain.DoCallBack(CallGetLoggedUserOpenedDocumentsList);
			return GetDomainData<string[]>("OpenedDocs", new string[] { }, MainDomain);
		}

		//----------------------------------------------------------------------
		private static void CallGetLoggedUserOpenedDocumentsList()
		{
			// Finds the logged user with the requested id, picks the main domain or the child
			// whose id matches that record, and runs GetOpenedDocumentsList inside it.
			string msg = GetDomainData<string>("CallGetLoggedUserOpenedDocumentsList", string.Empty, MainDomain);
			if (!string.IsNullOrEmpty(msg))
			{
				DomainUserInfoCollection users = LoggedUsers;
				if (users.Count > 0)
				{
					foreach (DomainUserInfo item in users)
					{
						if (item.Id == msg)
						{
							AppDomain domain = MainDomain;
							if (!item.IsMainDomainUser)
							{
								foreach (AppDomain dom in domains.Values)
								{
									if (dom.Id == item.DomainId)
									{
										domain = dom;
										break;
									}
								}
							}
							domain.DoCallBack(GetOpenedDocumentsList);
						}
					}
				}
			}
		}

		//----------------------------------------------------------------------
		private static void GetOpenedDocumentsList()
		{
			// Runs in the user's domain and writes its open documents' ids into the main domain's
			// OpenedDocs slot. With no document open, an empty array is stored, so no earlier list
			// is read back.
			DocumentCollection documents = DocumentStorage.GetOpenedDocuments();
			if (documents.Count > 0)
			{
				string[] retVal = new string[documents.Count];
				int i = 0;
				foreach (Document item in documents)
				{
					retVal[i] = item.Id;
					i++;
				}
				MainDomain.SetData("OpenedDocs", retVal);
			}
			else
			{
				MainDomain.SetData("OpenedDocs", new string[] { });
			}
		}

		//----------------------------------------------------------------------
		public static void CloseUserOpenedDocument(string userId, string docId)
		{
			// For each logged user with the given id, it passes the document id through the target
			// domain's own CloseDocId slot. It then runs CloseOpenedDoc there, which reads the id
			// back from that same domain.
			DomainUserInfoCollection users = LoggedUsers;
			if (users.Count > 0)
			{
				foreach (DomainUserInfo item in users)
				{
					if (item.Id == userId)
					{
						AppDomain domain = MainDomain;
						if (!item.IsMainDomainUser)
						{
							foreach (AppDomain dom in domains.Values)
							{
								if (dom.Id == item.DomainId)
								{
									domain = dom;
									break;
								}
							}
						}
						domain.SetData("CloseDocId", docId);
						domain.DoCallBack(CloseOpenedDoc);
					}
				}
			}
		}

		//----------------------------------------------------------------------
		private static void CloseOpenedDoc()
		{
			// An empty or missing id closes nothing.
			string docId = GetDomainData<string>("CloseDocId", string.Empty);
			if (!string.IsNullOrEmpty(docId))
			{
				MainApp.CloseOpenedDocument(docId);
			}
		}

		//----------------------------------------------------------------------
		public static void UpdateUserInfo(string username, string id, string appId)
		{
			// Replaces this domain's entry in the shared user list.
			LoggedUsers.UpdateUserInfo(username, id, appId, AppDomain.CurrentDomain);
		}
	}

	//----------------------------------------------------------------------
	[Serializable]
	public class DomainUserInfo
	{
		/// <summary>
		/// Records the domain by id and notes at construction whether it is the main one. Being
		/// serializable, a copy crosses domain boundaries through SetData and GetData.
		/// </summary>
		public DomainUserInfo(string name, string id, string appId, AppDomain domain)
		{
			Name = name;
			Id = id;
			ApplicationId = appId;
			DomainId = domain.Id;
			IsMainDomainUser = (MultiUserManager.MainDomain.Id == domain.Id);
		}

		public string Name { get; set; }

		public string Id { get; set; }

		public string ApplicationId { get; set; }

		public int DomainId { get; set; }

		public bool IsMainDomainUser { get; set; }
	}

	//----------------------------------------------------------------------
	[Serializable]
	public class DomainUserInfoCollection : BaseCollection
	{
		//----------------------------------------------------------------------
		protected override ArrayList List
		{
			get
			{
				// The list lives in the main domain's userList slot so every domain works on the
				// same data; when it is missing or unreadable, a new empty list is stored. Read
				// from a child domain, the serializable list arrives as a copy, which is why every
				// change below is written back with SetData.
				ArrayList list = null;
				try
				{
					list = ((ArrayList)MultiUserManager.MainDomain.GetData("userList"));
				}
				catch (Exception) { }
				if (list == null)
				{
					list = new ArrayList();
					MultiUserManager.MainDomain.SetData("userList", list);
				}
				return list;
			}
		}

		//----------------------------------------------------------------------
		public DomainUserInfo this[int index]
		{
			get
			{
				// Valid indexes run from 0 to Count - 1; anything else throws with a localized
				// message.
				if (index < 0 || index >= this.Count)
				{
					throw new IndexOutOfRangeException(LR.Get("Invalid user index"));
				}
				return (DomainUserInfo)List[index];
			}
		}

		//----------------------------------------------------------------------
		public void AddUserInfo(string name, string id, string appId, AppDomain domain)
		{
			// Always appends, even when the name or domain already has an entry, then stores the
			// list back.
			ArrayList list = List;
			list.Add(new DomainUserInfo(name, id, appId, domain));
			MultiUserManager.MainDomain.SetData("userList", list);
		}

		//----------------------------------------------------------------------
		public void UpdateUserInfo(string username, string id, string appId, AppDomain domain)
		{
			// Removes the first entry for this domain, if there is one, before adding the new one.
			RemoveUserInfo(domain);
			AddUserInfo(username, id, appId, domain);
		}

		//----------------------------------------------------------------------
		public void RemoveUserInfo(string name)
		{
			// Removes only the first entry with that name; index counts entries up to the match.
			// Example: names a, b, c with name b give index 1, so RemoveAt(1) runs. With no match
			// nothing is removed or stored.
			ArrayList list = List;
			int index = -1;
			bool found = false;
			foreach (DomainUserInfo item in list)
			{
				index++;
				if (item.Name == name)
				{
					found = true;
					break;
				}
			}

			if (found && index >= 0)
			{
				list.RemoveAt(index);
				MultiUserManager.MainDomain.SetData("userList", list);
			}
		}

		//----------------------------------------------------------------------
		public void RemoveUserInfo(AppDomain domain)
		{
			// Same as the name overload, but matching by domain id.
			ArrayList list = List;
			int index = -1;
			bool found = false;
			foreach (DomainUserInfo item in list)
			{
				index++;
				if (item.DomainId == domain.Id)
				{
					found = true;
					break;
				}
			}

			if (found && index >= 0)
			{
				list.RemoveAt(index);
				MultiUserManager.MainDomain.SetData("userList", list);
			}
		}
	}
}
