/*
 * Base class for a COM-visible 1C add-in object in which every instance shares one interop object.
 * The first constructor to get through creates that object through the subclass and stores it in
 * api_obj. Each constructor then adds one reference to a shared counter, and each Dispose removes
 * one; when the count reaches zero, DisposeImpl releases the object. Init stores the 1C connection
 * once per process. InvokeMember handles language selection and shutdown by name before passing
 * every other call on to Proxy.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;

using _1C;
using System.Globalization;
using System.Windows.Forms;

namespace AddIn
{
	/// <summary>
	/// A settable process-wide instance slot; subclasses supply the detailed-log flag and a place
	/// to store an exception.
	/// </summary>
	public abstract class AlnotorInteropStatics
	{
		public static AlnotorInteropStatics Instance { get; set; }
		public abstract bool DetailedLog { get; }
		public abstract void SetStaticException(Exception ex);
	}

	[ComVisible(true)]
	public abstract class AlnotorInterop : Proxy, IInitDone
	{

		/// <summary>
		///   Признак попытки создания объекта взаимодействия с 1С (синглтон)
		/// </summary>
		internal static bool api_tried;
		/// <summary>
		///   Объект взаимодействия с 1С (синглтон)
		/// </summary>
		internal static object api_obj;
		/// <summary>
		///    Счетчик текущих ссылок на синглтон
		/// </summary>
		static int _lockCounter = 0;
		/// <summary>
		/// Объект, по которому синхронизируется доступ к синглтону
		/// </summary>
		static object _lockCounterObject = new object();


		 /// <summary>
		 /// Runs at most once per process, under the counter lock, in the first constructor that
		 /// finds api_tried false. Its result, even null, becomes the shared object; if it throws,
		 /// api_tried is already true, so every later constructor fails in ConstructorDeny.
		 /// </summary>
		 protected abstract object CreateInteropObject();

		protected abstract void InitImpl();
		protected abstract void DoneImpl();
		protected abstract void DisposeImpl();

		
		 /// <summary>
		 /// Proxy starts with a placeholder object, which ConstructorAllow replaces with the shared
		 /// api_obj. Any failure while creating it is logged and rethrown as
		 /// TypeInitializationException, and api_tried is marked so later constructions fail at
		 /// once.
		 /// </summary>
		 public AlnotorInterop() : base(new object())
		 {
			 ConstructorDeny();
			 try
			 {
				 ConstructorAllow();

			 }
			 catch (System.IO.FileNotFoundException e)
			 {
				 api_tried = true;
				 //лок уже снят, но запись все равно выполним
				 Log.Write(new System.IO.FileNotFoundException("Найдены не все dll, необходимые для работы компоненты.  см. документацию по установке."));
				 throw new TypeInitializationException("AlnotorInterop", e);

			 }
			 catch (System.Exception e)
			 {
				 api_tried = true;
				 //лок уже снят, но запись все равно выполним
				 Log.Write(e);
				 throw new TypeInitializationException("AlnotorInterop", e);
			 }
		 }
		 void ConstructorDeny()
		 {
			 lock (typeof(AlnotorInterop))
			 {
				 // An earlier attempt that left no object means creation failed; throwing here
				 // stops CreateInteropObject from running a second time.
				 if (api_obj == null && api_tried)
				 {
					 throw new TypeInitializationException("AlnotorInterop", null);
				 }
			 }
		 }

		 void ConstructorAllow()
		 {
			 lock (_lockCounterObject)
			 {
				 
				 if (!api_tried){
					 api_tried = true;
					 api_obj = CreateInteropObject();
				 }

				 // Every successful construction adds one reference, which one Dispose later
				 // removes; for example, three live instances give a count of 3.
				 _lockCounter++;
			 }

			 base.Object = api_obj;

		 }


		 /// <summary>
		 /// Runs once per AppDomain and sends both WinForms thread exceptions and unhandled
		 /// AppDomain exceptions to the log.
		 /// </summary>
		 static AlnotorInterop()
		 {
			 System.Windows.Forms.Application.ThreadException += Application_ThreadException;
			 AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
		 }

		 static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
		 {
			 Log.Write(e.Exception);
		 }

		 static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		 {
			 // ExceptionObject can be a value that is not an Exception; such values are not
			 // logged.
			 if (e.ExceptionObject is Exception)
				 Log.Write(e.ExceptionObject as Exception);
		 }

		#region IInitDone Members
		/// <summary>
		/// InitImpl runs on every Init, but only the first connection is stored and gets the event
		/// buffer depth of 1000; while Application.Instance is set, later connections are ignored.
		/// </summary>
		[STAThread]
		public void Init([MarshalAs(UnmanagedType.IDispatch)]Object connection)
		 {
			 InitImpl();
				if(_1C.Application.Instance != null)
					return;
				 _1C.Application.Instance = connection;
				 _1C.Application.AsyncEvent.SetEventBufferDepth(1000);
			}

		[STAThread]
		public void GetInfo([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]ref Object[] info)
		{
			// Writes the fixed string "2000" into the first slot of the array that the host passes
			// in.
			info[0] = "2000";
		}
		[STAThread]
		public void Done()
		{	
			DoneImpl();
		}

		/// <summary>
		/// The finalizer goes through Dispose, so an instance the host never shuts down still gives
		/// up its reference.
		/// </summary>
		~AlnotorInterop()
		{
			Dispose();
		}
		/// <summary>
		/// Removes one reference under the lock and calls DisposeImpl only when the count falls to
		/// zero and an object exists. A count already at zero returns with no change. Example: at
		/// count 2, the first call leaves 1 and returns; the second reaches 0 and runs DisposeImpl.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			lock (_lockCounterObject)
			{
				if (_lockCounter <= 0)
					return;

				_lockCounter--;
				if (_lockCounter > 0)
					return;

				if (api_obj != null)
					DisposeImpl();
			}
		}





		#region Выбор языка и выход
		/// <summary>
		/// The cultures put in place of the language names that InvokeMember accepts.
		/// </summary>
		static CultureInfo russianCulture = CultureInfo.GetCultureInfo("ru-RU");
		static CultureInfo englishCulture = CultureInfo.GetCultureInfo("en-US");


		 /// <summary>
		 /// "Culture" or "Язык", matched without regard to case, needs at least one argument or
		 /// throws ArgumentException; "Русский" or "English" in that argument becomes a
		 /// CultureInfo, and any other value is passed on unchanged. "ЗавершитьРаботуСКомпонентой"
		 /// disposes this instance and returns null without calling Proxy.
		 /// </summary>
		 public override object InvokeMember(string name, BindingFlags invokeAttr, System.Reflection.Binder binder, object target, object[] args, ParameterModifier[] modifiers, System.Globalization.CultureInfo culture, string[] namedParameters)
		 {
			 if ("Culture".Equals(name, StringComparison.InvariantCultureIgnoreCase) || "Язык".Equals(name, StringComparison.InvariantCultureIgnoreCase))
			 {
				 if (args == null || args.Length==0)
					 throw new ArgumentException();
				 if ("Русский".Equals(args[0] as string, StringComparison.InvariantCultureIgnoreCase))
					 args[0] = russianCulture;
				 else if ("English".Equals(args[0] as string, StringComparison.InvariantCultureIgnoreCase))
					 args[0] = englishCulture;
			 }
			 else if ("ЗавершитьРаботуСКомпонентой".Equals(name, StringComparison.InvariantCultureIgnoreCase)){
				 Dispose();
				 return null;
			 }




			 return base.InvokeMember(name, invokeAttr, binder, target, args, modifiers, culture, namedParameters);
		 }
		#endregion
	}
#endregion
}
