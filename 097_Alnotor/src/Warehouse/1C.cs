/*
 * Wraps the late-bound objects passed in by the 1C platform so other code can use them through
 * typed interfaces. OneC keeps one static connection, installed by Init, cleared by Done and
 * exposed through four interface views. OneC_Base keeps the raw object and routes property and
 * method calls through reflection, taking the member name from the calling accessor. The derived
 * wrappers declare the typed members and chain, for example Connection.AppDispatch.Metadata.
 * OneC_Connection forwards error, event and status-line calls by casting the raw object to those
 * interfaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC
	{
		private static OneC_Connection _connection;

		/// <summary>
		/// Connection, ErrorLog, AsyncEvent and StatusLine all return the same object, and all are
		/// null before Init and after Done.
		/// </summary>
		public static IConnection Connection
		{
			get
			{
				return _connection;
			}
		}

		public static IErrorLog ErrorLog
		{
			get
			{
				return _connection;
			}
		}

		public static IAsyncEvent AsyncEvent
		{
			get
			{
				return _connection;
			}
		}

		public static IStatusLine StatusLine
		{
			get
			{
				return _connection;
			}
		}

		/// <summary>
		/// Only cleared here, to null, by Init and Done along with the connection.
		/// </summary>
		public static IAppDispatch AppDispatch;

		public static Alnotor.Connectivity.OneC.OneCVersion Version;

		public static void Init(object objConnection)
		{
			if (_connection != null)
			{
				int genBefore = GC.GetGeneration(_connection); // forcing immmediately release of previous connection
															   // because we don't want to risk accidental call 
													// of any method on the object which will be released by GC
				AppDispatch = null; // this object will be also released forcibly
				_connection = null;
				GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
				GC.WaitForPendingFinalizers();
			}
			_connection = (OneC_Connection)OneC_Connection.Create(objConnection);
		}

		public static void Done()
		{
			AppDispatch = null;
			// Unlike Init, this only drops the references and forces no collection.
			_connection = null;
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_Base : IDisposable
	{
		protected object _obj;
		const string GET = "get_";
		const string SET = "set_";

		public OneC_Base(object obj)
		{
			_obj = obj;
		}

		public int Release()
		{
			// GetIUnknownForObject adds a reference and Marshal.Release removes one, so the
			// returned number is the count left after that pair.
			IntPtr iUnknown = Marshal.GetIUnknownForObject(_obj);
			return Marshal.Release(iUnknown);
		}

		/// <summary>
		/// NoInlining keeps this method in its own frame, so StackFrame(1) below sees the real
		/// caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected object Invoke(params object[] arrParams)
		{
			try
			{
				// The caller's name picks the member. A getter get_AppVersion reads property
				// AppVersion, set_X writes property X, and any other name, such as IBDir, is
				// called as a method of that name. Callers must also be NoInlining, or the frame
				// may belong to another method.
				System.Diagnostics.StackFrame stackFrame = new System.Diagnostics.StackFrame(1);
				var methBase = stackFrame.GetMethod();
				var name = methBase.Name;
				Type typeObj = _obj.GetType();
				if (name.StartsWith(GET))
				{
					name = name.Substring(GET.Length);
					return typeObj.InvokeMember(name, System.Reflection.BindingFlags.GetProperty, null, _obj, arrParams);
				}
				else if (name.StartsWith(SET))
				{
					name = name.Substring(SET.Length);
					return typeObj.InvokeMember(name, System.Reflection.BindingFlags.SetProperty, null, _obj, arrParams);
				}
				else
				{
					return typeObj.InvokeMember(name, System.Reflection.BindingFlags.InvokeMethod, null, _obj, arrParams);
				}
			}
			catch
			{
				// Any failure, including a missing member, yields null, which the string casts in
				// callers pass on as null.
				return null;
			}
		}

		/// <summary>
		/// Same dispatch as Invoke but with an explicit name; AuthorShortInfo's name lacks a get_
		/// prefix, so it is called as a method.
		/// </summary>
		protected object InvokeWithName(string strName, params object[] arrParams)
		{
			try
			{
				Type typeObj = _obj.GetType();
				if (strName.StartsWith(GET))
				{
					strName = strName.Substring(GET.Length);
					return typeObj.InvokeMember(strName, System.Reflection.BindingFlags.GetProperty, null, _obj, arrParams);
				}
				else if (strName.StartsWith(SET))
				{
					strName = strName.Substring(SET.Length);
					return typeObj.InvokeMember(strName, System.Reflection.BindingFlags.SetProperty, null, _obj, arrParams);
				}
				else
				{
					return typeObj.InvokeMember(strName, System.Reflection.BindingFlags.InvokeMethod, null, _obj, arrParams);
				}
			}
			catch
			{
				return null;
			}
		}

		public void Dispose()
		{
			try
			{
				// Exceptions are swallowed, for example when _obj is not a COM object.
				Marshal.ReleaseComObject(_obj);
			}
			catch
			{ }
		}
	}


	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_SystemInfo : OneC_Base, ISystemInfo
	{
		public static ISystemInfo Create(object objSystemInfo)
		{
			return new OneC_SystemInfo(objSystemInfo);
		}

		public OneC_SystemInfo(object objSystemInfo)
			: base(objSystemInfo)
		{ }

		public string AppVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.Invoke();
			}
		}
	};

	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_Metadata : OneC_Base, IMetadata
	{
		public static IMetadata Create(object objMetadata)
		{
			return new OneC_Metadata(objMetadata);
		}

		public OneC_Metadata(object objMetadata)
			: base(objMetadata)
		{ }

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.Invoke();
			}
		}

		public string Version
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (string)this.Invoke();
			}
		}

		public string AuthorShortInfo
		{
			get
			{
				return (string)this.InvokeWithName("АвторКороткаяИнформация");
			}
		}
	};

	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_AppDispatch : OneC_Base, IAppDispatch
	{
		public static IAppDispatch Create(object objAppDispatch)
		{
			return new OneC_AppDispatch(objAppDispatch);
		}

		private OneC_AppDispatch(object objAppDispatch)
			: base(objAppDispatch)
		{ }

		public IMetadata Metadata
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Each read wraps a fresh result in a new OneC_Metadata; nothing is cached.
				object metaData = this.Invoke();
				return OneC_Metadata.Create(metaData);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string InfoBaseConnectionString()
		{
			return (string)this.Invoke();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string IBDir()
		{
			return (string)this.Invoke();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public T NewObject<T>(string strName)
		{
			// Invoke sees the caller name NewObject, so the raw object's NewObject method is
			// called with strName. T must have a public constructor taking that single result, as
			// OneC_Metadata does.
			object val = Invoke(strName);
			Type type = typeof(T);
			object obj = Activator.CreateInstance(type, val);
			return (T)obj;
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class OneC_Connection : OneC_Base, IConnection, IErrorLog, IAsyncEvent, IStatusLine
	{
		public static IConnection Create(object objConnection)
		{
			return new OneC_Connection(objConnection);
		}

		private OneC_Connection(object objConnection)
			: base(objConnection)
		{ }

		public IAppDispatch AppDispatch
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// A new OneC_AppDispatch wrapper is built on every read.
				return OneC_AppDispatch.Create(this.Invoke());
			}
		}

		public void AddError(string pszPropName, ref ExcepInfo pExepInfo)
		{
			// These forwarders cast the raw object straight to the interface instead of using
			// reflection, so a host object lacking it throws InvalidCastException.
			IErrorLog logger = (IErrorLog)this._obj;
			logger.AddError(pszPropName, ref pExepInfo);
		}

		public void SetEventBufferDepth(int lDepth)
		{
			IAsyncEvent logger = (IAsyncEvent)this._obj;
			logger.SetEventBufferDepth(lDepth);
		}

		public void GetEventBufferDepth(ref int plDepth)
		{
			IAsyncEvent logger = (IAsyncEvent)this._obj;
			logger.GetEventBufferDepth(ref plDepth);
		}

		public void ExternalEvent(string bstrSource, string bstrMessage, string bstrData)
		{
			IAsyncEvent logger = (IAsyncEvent)this._obj;
			logger.ExternalEvent(bstrSource, bstrMessage, bstrData);
		}

		public void CleanBuffer()
		{
			IAsyncEvent logger = (IAsyncEvent)this._obj;
			logger.CleanBuffer();
		}

		public void SetStatusLine(string bstrStatusLine)
		{
			IStatusLine logger = (IStatusLine)this._obj;
			logger.SetStatusLine(bstrStatusLine);
		}

		public void ResetStatusLine()
		{
			IStatusLine logger = (IStatusLine)this._obj;
			logger.ResetStatusLine();
		}

	} // OneC_Connection
}
