/*
 * Exposes a debugger's invocation queue as a web service. ReceiveInvokation takes the next
 * InvokeInfo from the Debugger and returns it serialized to a string. SendInvokationResult
 * deserializes a WebInvokeResult and passes it back to the Debugger.
 */
using System;
using System.Web.Services;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
	[WebService(Namespace = "http://alnotor.ru/InvokeDebugService")]
	[ComVisible(false)]
	class InvokeDebugService
	{
		Debugger debuger;
		public InvokeDebugService(Debugger debuger)
		{
			if (debuger == null)
				throw new ArgumentNullException("debuger");
			this.debuger = debuger;
		}
		[WebMethod]
		public string ReceiveInvokation()
		{
			InvokeInfo invoke = debuger.DequeueInvoke();
			string sInvoke = DataUtil.SaveObjectToString(invoke);
			return sInvoke;
		}
		[WebMethod]
		public void SendInvokationResult(string invokeResultXml)
		{
			// A string that does not deserialize to a WebInvokeResult yields null, which is passed
			// on to the debugger unchanged.
			WebInvokeResult invokeResult = DataUtil.LoadObjectFromString(invokeResultXml) as WebInvokeResult;
			debuger.ReceiveInvokation(invokeResult);
		}
	}
}
