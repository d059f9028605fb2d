/*
 * Implements both ends of the plugin Binder link. The abstract stub is subclassed by a service to
 * answer calls, and Proxy lets a client reach a stub in another process. AsInterface returns the
 * stub itself when the binder is local and otherwise wraps it in a Proxy. A call writes the
 * interface token, method name and argument array into a Parcel. The stub reads them in the same
 * order, runs its Invoke, and writes a no-exception marker and the result string back.
 */
using Android.OS;
using Android.Runtime;
using Com.Alnotor.Plugin;
using Java.Interop;
using System;


namespace Com.Alnotor.Plugin
{
	/// <summary>
	/// Base service interface
	/// </summary>	
	public abstract class IPluginInteropStub : Android.OS.Binder, Android.OS.IInterface, Android.Runtime.IJavaObject,
		System.IDisposable, Java.Interop.IJavaPeerable, IPluginInterop
	{
		private const string descriptor = "com.alnotor.Plugin.IPluginInterop";

		/// <summary>
		/// Transaction code shared by Proxy and OnTransact; both ends must use the same value.
		/// </summary>
		internal const int TransactionInvoke = 1;

		private const int InterfaceTransaction = 1598968902;

		public abstract string Invoke(string methodName, string[] @params);

		public IPluginInteropStub() 
			: base()
		{ 
			// Registers this object under the descriptor so that QueryLocalInterface in
			// AsInterface finds it directly, without a Proxy.
			AttachInterface(this, descriptor);
		}

		public static IPluginInterop AsInterface(Android.OS.IBinder obj)		
		{
			if (obj == null)
				return null;
			Android.OS.IInterface iin = obj.QueryLocalInterface(descriptor);
			if (iin != null && iin is IPluginInterop)
				return (IPluginInterop)iin;
			return new IPluginInteropStub.Proxy(obj);
		}

		public Android.OS.IBinder AsBinder()
		{
			return this;
		}


		protected override bool OnTransact(int code, Parcel data, Parcel reply, TransactionFlags flags)
		{
			switch (code)
			{
				case TransactionInvoke:
					{
						// Throws if the parcel does not carry this interface's token, so calls
						// written for another interface are refused.
						data.EnforceInterface(descriptor);
						string _arg0;
						_arg0 = data.ReadString();
						string[] _arg1;
						_arg1 = data.CreateStringArray();
						string _result = this.Invoke(_arg0, _arg1);
						// Written before the result because Proxy calls ReadException before
						// ReadString.
						reply.WriteNoException();
						reply.WriteString(_result);
						data.WriteString(_arg0);
						data.WriteStringArray(_arg1);
						return true;
					}
				default:
					{
						// Answers the interface-descriptor query with this interface's name.
						if (code == InterfaceTransaction)
						{
							reply.WriteString(descriptor);
							return true;
						}
						break;
					}
			}
			return base.OnTransact(code, data, reply, flags);
		}

		/// <summary>
		/// Proxy object for remote calling
		/// </summary>
		public class Proxy : Java.Lang.Object, IPluginInterop, Android.OS.IInterface, Android.Runtime.IJavaObject,
			System.IDisposable, Java.Interop.IJavaPeerable
		{
			private IBinder remote;

			public Proxy(IBinder remote)
			{
				this.remote = remote;
			}

			public IBinder AsBinder()
			{
				return remote;
			}

			public string GetInterfaceDescriptor()
			{
				return descriptor;
			}

			/// <summary>
			/// Invoke method by name and serialized parameter. Deserialize result
			/// </summary>
			/// <param name="methodName"></param>
			/// <param name="params"></param>
			/// <returns></returns>
			public string Invoke(string methodName, string[] @params)
			{
				Parcel _data = Parcel.Obtain();
				Parcel _reply = Parcel.Obtain();
				string _result = null;
				try
				{
					_data.WriteInterfaceToken(IPluginInteropStub.descriptor);
					_data.WriteString(methodName);
					_data.WriteStringArray(@params);
					// Flags 0 makes the transaction synchronous, so this thread blocks until the
					// service has written its reply.
					remote.Transact(IPluginInteropStub.TransactionInvoke, _data, _reply, 0);
					_reply.ReadException();
					_result = _reply.ReadString();
				}
				finally
				{
					// Recycled in finally so both parcels return to the pool even when Transact or
					// ReadException throws.
					_reply.Recycle();
					_data.Recycle();
				}
				return _result;
			}

			int Java.Interop.IJavaPeerable.JniIdentityHashCode
			{
				get { return base.JniIdentityHashCode; }
			}

			Java.Interop.JniObjectReference Java.Interop.IJavaPeerable.PeerReference
			{
				get { return base.PeerReference; }
			}

			void Java.Interop.IJavaPeerable.UnregisterFromRuntime()
			{
				base.UnregisterFromRuntime();
			}
		}

	}
}
