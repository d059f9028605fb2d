/*
 * Carries the outcome of an interop call as an ordered list of values plus an optional exception.
 * The factory methods fix the layout that callers read back by index: a success flag first, then
 * any returned value. Failures hold false and the exception. GetAt converts stored values, which
 * may come back from JSON as other numeric types, to the requested type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.PluginInterop
{
	/// <summary>
	/// Result of the method of interop
	/// </summary>
	public class StdResult
	{
		/// <summary>
		/// Result values
		/// </summary>
		public List<object> Values
		{
			get { return _values; }
			set { _values = value; }
		}
		/// <summary>
		/// Number of result values
		/// </summary>
		public int Count
		{
			// Throws if Values was set to null.
			get { return _values.Count; }
		}

		/// <summary>
		/// Get the exception thrown during the execution of the method
		/// </summary>
		public Exception InvokeException
		{
			get { return _invokeException; }
		}

		private List<object> _values = new List<object>();
		private Exception _invokeException = null;

		/// <summary>
		/// Create result of work with a boolean value
		/// </summary>		
		public static StdResult CreateBoolResult(bool result)
		{
			StdResult res = new StdResult();
			res.Add(result);
			return res;
		}

		/// <summary>
		/// Create result with exception
		/// </summary>
		/// <param name="ex"></param>
		/// <returns></returns>
		public static StdResult CreateExceptionResult(Exception ex)
		{
			StdResult res = new StdResult();
			res.Add(false);
			// InvokeException has no setter, so it is not restored when a StdResult is
			// deserialized from JSON; only the false flag survives that trip.
			res._invokeException = ex;
			return res;
		}

        public static StdResult CreateResult<T>(T value)
        {
            StdResult res = new StdResult();
            res.Add(value);
            return res;
        }

		/// <summary>
		/// Create result for two values, the first one will be placed in the operation success flag, the second will be the value from returnResult
		/// </summary>		
        public static StdResult CreateBoolResult<T>(bool result, T val)
        {
            StdResult res = new StdResult();
            res.Add(result);
            res.Add(val);
            return res;
        }

		/// <summary>
		/// Get result object by index
		/// </summary>
		/// <typeparam name="T">Requested object type</typeparam>
		/// <param name="idx">Element index</param>
		public T GetAt<T>(int idx)
		{
			object obj = _values[idx];
			// Enums are returned by plain cast, so the stored object must already be of that enum
			// type.
			if ((obj == null) || typeof(T).IsEnum)
				return (T) obj;
			var type = System.Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			// Handles numbers that come back as long or double: a stored 7L requested as int or
			// int? gives 7.
			return (T)Convert.ChangeType(_values[idx], type);
		}

		public void Add(object value)
		{
			_values.Add(value);
		}
	}
}
