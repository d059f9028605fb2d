using System;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Stores result of web service async call.
	/// </summary>
	public class WebInvokeResult
	{
		string id;
		string methodName;
		string exceptionMessage;
		object result;

		/// <summary>
		/// For serialization only!
		/// </summary>
		public WebInvokeResult()
		{
		}

		/// <summary>
		/// Constructs result of invokation
		/// </summary>
		/// <param name="id">Request ID</param>
		/// <param name="methodName">Name of invoked method</param>
		/// <param name="exception">Exception reported, if any.
		/// If no exception, specify <code>null</code>.</param>
		/// <param name="result">Result of invokation</param>
		public WebInvokeResult(string id, string methodName, Exception exception, object result)
		{
			this.id = id;
			this.methodName = methodName;
			// Only the message is kept, not the exception itself, so type and stack trace are
			// lost; with no exception ExceptionMessage stays null.
			if (exception != null)
			{
				exceptionMessage = exception.Message;
			}
			// Result is stored even when an exception is given, so callers should check
			// ExceptionMessage first.
			this.result = result;
		}

		/// <summary>
		/// Request ID
		/// </summary>
		public string Id { get { return id; } set { id = value; } }
		/// <summary>
		/// Name of invoked method
		/// </summary>
		public string MethodName { get { return methodName; } set { methodName = value;  } }

		/// <summary>
		/// The exception message, if exception was reported.
		/// Returns <c>null</c> if no exception occurred.
		/// </summary>
		public string ExceptionMessage { get { return exceptionMessage; } set { exceptionMessage = value; } }
		/// <summary>
		/// Result of invokation
		/// </summary>
		public object Result { get { return result; } set { result = value; } }
	}
}
