/*
 * Sends a named method call with its arguments across the plugin interop link and turns the reply
 * into a StdResult. Each argument is serialized to a JSON string by ObjectSerializer, the strings
 * go through IPluginInterop.Invoke, and ProcessResult turns the reply string back into a StdResult
 * or null. All calls on one instance run one at a time under a lock. With a positive timeout, the
 * remote call runs on a thread-pool thread while the caller waits up to that many milliseconds.
 * Failures are logged unless silenced and are returned as results rather than thrown.
 */
using Com.Alnotor.Plugin;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace Alnotor.PluginInterop
{
	/// <summary>
	/// Represents a sandbox line invoker on the interop client side 
	/// </summary>
	public class ClientPluginInvoker
	{
		#region Properties

		/// <summary>
		/// Result processing timeout
		/// </summary>
		private int _callTimeout = -1;

		/// <summary>
		/// Object to call remote methods
		/// </summary>
		private Com.Alnotor.Plugin.IPluginInterop _interop;

		/// <summary>
		/// Object to synchronize access
		/// </summary>
		private object _lockCall = new object();

		/// <summary>
		/// The result of the function call
		/// </summary>
		private StdResult _asyncResultRef = null;

		/// <summary>
		/// A sign of the end of a remote method call
		/// </summary>
		private ManualResetEvent _callEnded = new ManualResetEvent(false);

		#endregion

		#region Constructor

		/// <summary>
		/// With this constructor every call runs synchronously on the caller's thread and waits for
		/// the remote side as long as it takes.
		/// </summary>
		public ClientPluginInvoker(Com.Alnotor.Plugin.IPluginInterop interop)
		{
			_callTimeout = -1;
			_interop = interop;
		}

		/// <summary>
		/// A maxCallTimeout above zero, for example 5000, makes each call give up after 5000 ms,
		/// raise OnTimeout and return an exception result. Zero or less behaves like the
		/// one-argument constructor.
		/// </summary>
		public ClientPluginInvoker(Com.Alnotor.Plugin.IPluginInterop interop, int maxCallTimeout)
		{
			_callTimeout = maxCallTimeout;
			_interop = interop;
		}
				
		/// <summary>
		/// Raised once for each timed call that runs out of time, with empty event arguments, so
		/// handlers learn nothing about which method timed out.
		/// </summary>
		public delegate void OnTimeoutEventHandler(EventArgs ea);
		public event OnTimeoutEventHandler OnTimeout;


		#endregion

		#region Public methods
		/// <summary>
		/// Execution of a method with no return values and no parameters
		/// </summary>
		/// <param name="methodName"></param>
		public void Invoke(string methodName)
		{
			// The void overloads only pack their arguments into an array in order and drop the
			// StdResult. Failures show only through the log and OnTimeout.
			InvokeByArray(methodName, new object[] { });
		}

		/// <summary>
		/// Execute method with no return values and no more than 10 parameters
		/// </summary>
		public void Invoke<T>(string methodName, T a1) 
        {
			InvokeByArray(methodName, new object[] { a1 });
		}

		public void Invoke<T1, T2>(string methodName, T1 a1, T2 a2) 
        {
			InvokeByArray(methodName, new object[] { a1, a2 });
		}

		public void Invoke<T1, T2, T3>(string methodName, T1 a1, T2 a2, T3 a3) 
        {
			InvokeByArray(methodName, new object[] { a1, a2, a3 });
		}

		public void Invoke<T1, T2, T3, T4>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4)
        {
			InvokeByArray(methodName, new object[] { a1, a2, a3, a4 });
		}

		public void Invoke<T1, T2, T3, T4, T5>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5) 
        {
			InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5 });
		}

		public void Invoke<T1, T2, T3, T4, T5, T6>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6)
		{
			InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6 });
		}

		public void Invoke<T1, T2, T3, T4, T5, T6, T7>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7) 
        {
			InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6, a7 });
		}

		public void Invoke<T1, T2, T3, T4, T5, T6, T7, T8>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8)
		{
			InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6, a7, a8 });
		}

		public void Invoke<T1, T2, T3, T4, T5, T6, T7, T8, T9>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, T9 a9)
		{
			InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9 });
		}
		/// <summary>
		/// Method execution with no return<br/>
		/// To return values, use InvokeFunc
		/// </summary>
		public void Invoke<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, T9 a9, T10 a10) 
        {
			InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10 });
		}
		
        /// <summary>
        /// Мода вызов метода с возвращаемым результатом и без параметров
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="isSilent">Делать без вывода диалогов об ошибках</param>
        /// <returns></returns>
        public StdResult InvokeFunc(string methodName, bool isSilent = false)
        {
            // isSilent only suppresses the call-failure logging in InvokeByArray. OnTimeout is
            // still raised, and ProcessResult still logs deserialization errors.
            return InvokeByArray(methodName, new object[] { }, isSilent);
        }

        /// <summary>
        /// Execute method with result and no more than 10 parameters
        /// </summary>
        /// <param name="isSilent">Execute without showing dialogs about errors</param>
        public StdResult InvokeFunc<T>(string methodName, T a1, bool isSilent = false)
        {
            return InvokeByArray(methodName, new object[] { a1 }, isSilent);
        }

        public StdResult InvokeFunc<T1, T2>(string methodName, T1 a1, T2 a2, bool isSilent = false) 
        {
            return InvokeByArray(methodName, new object[] { a1, a2 }, isSilent);
        }
		
        public StdResult InvokeFunc<T1, T2, T3>(string methodName, T1 a1, T2 a2, T3 a3, bool isSilent = false)
        {
            return InvokeByArray(methodName, new object[] { a1, a2, a3 }, isSilent);
        }

		public StdResult InvokeFunc<T1, T2, T3, T4>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, bool isSilent = false) 
        {
            return InvokeByArray(methodName, new object[] { a1, a2, a3, a4 }, isSilent);
        }

		public StdResult InvokeFunc<T1, T2, T3, T4, T5>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, bool isSilent = false)
		{
			return InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5 }, isSilent);
		}

        public StdResult InvokeFunc<T1, T2, T3, T4, T5, T6>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, bool isSilent = false) 
        {
            return InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6 }, isSilent);
        }

        public StdResult InvokeFunc<T1, T2, T3, T4, T5, T6, T7>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, bool isSilent = false)
		{
            return InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6, a7 }, isSilent);
        }

		public StdResult InvokeFunc<T1, T2, T3, T4, T5, T6, T7, T8>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, bool isSilent = false) 
        {
            return InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6, a7, a8 }, isSilent);
        }

		public StdResult InvokeFunc<T1, T2, T3, T4, T5, T6, T7, T8, T9>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, T9 a9, bool isSilent = false)
		{
			return InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9 }, isSilent);
		}

		public StdResult InvokeFunc<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10>(string methodName, T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6, T7 a7, T8 a8, T9 a9, T10 a10, bool isSilent = false)
		{
			return InvokeByArray(methodName, new object[] { a1, a2, a3, a4, a5, a6, a7, a8, a9, a10 }, isSilent);
		}		
        
        // Method for retrieving multiple values
		public static bool GetResultObjects<T1, T2>(object result, ref T1 a1, ref T2 a2)
		{
			// Succeeds only for an object array of exactly two elements. Anything else leaves a1
			// and a2 unchanged and returns false. The casts throw if an element is not exactly of
			// the requested type, for example a boxed long read as int.
			object[] values = result as object[];
			if (values == null || values.Length != 2)
			{
				return false;
			}
			a1 = (T1)values[0];
			a2 = (T2)values[1];
			return true;
		}

		/// <summary>
		/// Copying the values ​​of all compatible primitive type properties from one object to another
		/// </summary>
		/// <param name="methodName">Method name to display in error message</param>
		/// <param name="from">Object source</param>
		/// <param name="to">Object target</param>
		public static void CopyObject<T>(string methodName, T from, T to)
		{
			// Properties are matched by name between the runtime types of the two objects, so from
			// and to need not have the same runtime type even though both are typed T.
			BindingFlags copyFlags = BindingFlags.Public | BindingFlags.Instance;
			PropertyInfo[] fromInfo = from.GetType().GetProperties(copyFlags);
			Type toTypeInfo = to.GetType();

			foreach (PropertyInfo pi in fromInfo)
			{
				PropertyInfo scopePI = toTypeInfo.GetProperty(pi.Name, copyFlags);
				// A readable and writable target property receives the source value as is. For
				// reference types, both objects then hold the same instance.
				if (scopePI != null && scopePI.SetMethod != null && scopePI.GetMethod != null)
				{
					object sourceValue = pi.GetValue(from);
					scopePI.SetValue(to, sourceValue);
				}
				else if (scopePI != null && scopePI.GetMethod != null)
				{
					// A get-only target property cannot be assigned, so its existing value is
					// filled in place instead.
					object sourceValue = pi.GetValue(from);
					object toValue = scopePI.GetValue(to );
					// When both values are lists, the source items are appended after the existing
					// ones: source [1,2] into target [3] gives [3,1,2].
					if (sourceValue is IList && toValue is IList )
					{
						foreach (var val in (sourceValue as IList))
						{
							(toValue as IList).Add(val);
						}
					}
					else
					{
						try
						{
							// Primitives, strings, decimals and enums are skipped because they
							// have no properties to copy into. Any other type is copied into the
							// target's existing object by recursion.
							if (IsAllowTypeToCopyInside(pi.PropertyType))
							{
								// The recursion runs with T = object on the runtime types. A null
								// source or target value makes GetType throw there, and the catch
								// below logs that and moves on to the next property.
								CopyObject<object>(methodName, pi.GetValue(from), scopePI.GetValue(to));
							}
						}
						catch (Exception ex)
						{
							// Only nested copies are guarded. An exception from the direct
							// SetValue branch above reaches the caller.
							Log.Write(string.Format(LR.Get("CopyObject method={0}. Failed to copy object property {1}"), methodName, pi.Name), ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Is the class an allowed type for recursive copying
		/// </summary>
		/// <param name="t">Type</param>		
		private static bool IsAllowTypeToCopyInside(Type t)
		{
			// A null type counts as not copyable, so no recursion is attempted.
			if (t == null)
				return false;
			return !t.IsPrimitive && t != typeof(string) && t != typeof(decimal) && !t.IsEnum;
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// The method of sending data to execute the remote method
		/// </summary>		
		/// <param name="parametersArray">An array of objects</param>
		/// <param name="isSilent">Подавлять вывод сообщений об ошибках</param>
		/// <returns></returns>
		private StdResult InvokeByArray(string methodName, object[] parametersArray, bool isSilent = false)
		{
			// Null arguments stay null in the string array instead of being serialized.
			// ServicePluginInvoker turns null or empty strings back into null arguments.
			string[] serializedParameters = new string[parametersArray.Length];
			for (int i = 0; i < parametersArray.Length; i++)
			{
				if (parametersArray[i] != null)
					serializedParameters[i] = ObjectSerializer.Serialize(parametersArray[i]);
			}

			try
			{
				// The lock covers the whole call, including the timed wait, so a second caller
				// blocks until the first returns or times out.
				lock (_lockCall)
				{
					if (_callTimeout <= 0)
					{
						// Exceptions thrown here, or by ProcessResult, leave the lock and are
						// turned into exception results by the catch blocks below.
						var rv = _interop.Invoke(methodName, serializedParameters);
						return ProcessResult(rv);
					}
					else
					{
						// A local event and a local result variable are captured by the work item,
						// so the item only ever signals and fills in the state of its own call.
						var callEnded = new ManualResetEvent(false);
						_callEnded = callEnded;
						StdResult asyncResult = null;
						_asyncResultRef = null;
						// Failures inside the work item become a false bool result rather than an
						// exception result, because they cannot reach the catch blocks on the
						// calling thread. This includes the InvalidOperationException that
						// ProcessResult throws for a null reply.
						ThreadPool.QueueUserWorkItem((obj) =>
						{
							try
							{
								asyncResult = ProcessResult(_interop.Invoke(methodName, serializedParameters));
							}
							catch (Exception ex)
							{
								if (!isSilent)
									Log.Write(string.Format(LR.Get("Error calling the service method '{0}'."), methodName), ex);
								asyncResult = StdResult.CreateBoolResult(false);
							}
							finally
							{
								// Set in finally so the waiting caller is released on success and
								// on failure alike.
								callEnded.Set();
							}
						});

						// WaitOne returns false when the event is not set within _callTimeout
						// milliseconds. The work item keeps running, and the result it produces
						// later is not read.
						if (!callEnded.WaitOne(_callTimeout))
						{
							throw new TimeoutException();
						}
						// The worker assigns asyncResult before setting the event, and this read
						// happens after the wait returns, so it sees the finished value.
						_asyncResultRef = asyncResult;
						return _asyncResultRef;
					}
				}
			}
			catch (TimeoutException tex)
			{
				if (!isSilent)
					Log.Write(string.Format(LR.Get("Error calling the service method '{0}'. Waiting time for a response from the service exceeded"), methodName), tex, Log.LogType.File);
				
                // Raised after logging and after the lock is released, on the thread that made the
                // call.
                OnTimeout?.Invoke(EventArgs.Empty);

                // Every path through these catch blocks returns false at index 0 with the
                // exception in InvokeException, so callers can test GetAt<bool>(0) the same way
                // for all failures.
                return StdResult.CreateExceptionResult(tex);
			}
			catch (MissingMethodException exm)
			{
				if (!isSilent)
					Log.Write(string.Format(LR.Get("The {0} method was not found in the service."), methodName), Log.LogType.File);
				return StdResult.CreateExceptionResult(exm);
			}
			catch (Exception ex)
			{
				if (!isSilent)
					Log.Write(string.Format(LR.Get("Error calling the service method '{0}'."), methodName), ex, Log.LogType.File);				
				return StdResult.CreateExceptionResult(ex);
			}
		}

		/// <summary>
		/// Reads the reply string by the shapes ServicePluginInvoker produces. Null means the
		/// service could not even serialize its exception, and empty means the remote method
		/// returned null or was void. Anything else is JSON that must hold a StdResult.
		/// </summary>
		private StdResult ProcessResult(string result)
		{
			if (result == null)
			{
				// This exception leaves ProcessResult. In the synchronous branch the caller's
				// catch turns it into an exception result; in the timed branch the work item turns
				// it into a false bool result.
				throw new InvalidOperationException(LR.Get("The operation was performed with an error. For more information, see the service log."));
			}
			else if (result == string.Empty)
			{
				// Callers of InvokeFunc therefore get null, not an empty StdResult, when the
				// remote method returned nothing.
				return null;
			}
			else
			{
				try
				{
					var deserResult = ObjectSerializer.Deserialize(result);

					if (deserResult == null)
						return null;
					if (deserResult is Exception)
					{
						// Throwing inside this try hands the exception straight to the catch
						// below. A remote exception, like an unexpected type, therefore ends as a
						// logged false bool result and is not rethrown.
						throw (deserResult as Exception);
					}
					if (!(deserResult is Alnotor.PluginInterop.StdResult))
					{
						throw new Exception(LR.Get("The service returned an unexpected result"));
					}
					return deserResult as Alnotor.PluginInterop.StdResult;
				}
				catch (Exception ex)
				{
					Log.Write(LR.Get("Error deserializing the result of executing a service function."), ex);
					// This result carries no InvokeException, which is how a failure detected here
					// differs from one caught in InvokeByArray.
					return StdResult.CreateBoolResult(false);
				}
			}
		}

		#endregion

	}
}
