/*
 * Client-side proxy for the debugger service. Every method packs its parameters by position into
 * an object array, sends that array with the remote member's name through the inherited
 * TryInvokeMember over the connector passed to the constructor, and unboxes the returned object as
 * a bool. The first argument to TryInvokeMember is always 0 here. The receiving side reads
 * arguments by index, so the order inside each array must stay in step with it; reordering a
 * parameter list changes what the remote member receives.
 */
using System;
using System.Collections.Generic;
using ClientRPC;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Client invoker class
	/// </summary>
	public class DebuggerServiceClientClientInvoker : BaseClient, IDebuggerServiceClient
	{
		/// <summary>
		/// Constructor of this class
		/// </summary>
		/// <param name="Connector">Current connector</param>
		public DebuggerServiceClientClientInvoker(TCPClientConnector Connector)
		: base(Connector)
		{

		}

		public bool Disconnect()
		{
			object[] args = { };
			object result = null;
			string pName = "Disconnect";
			TryInvokeMember(0, pName, args, out result, Connector);
			// Disconnect alone guards the reply: a null result yields false instead of being
			// unboxed. The other methods cast result directly, and unboxing a null object throws.
			return result != null && (bool)result;
		}

		/// <param name="strActionId">Действие с которого начинается работа</param>
		public bool ActionBegin(String strActionId)
		{
			object[] args = { strActionId };
			string pName = "ActionBegin";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		/// <summary>
		/// Присвоение значения переменной сессии
		/// </summary>
		/// <param name="strKey">Имя переменной</param>
		/// <param name="strValue">Значение переменной</param>
		public bool ActionSessionSet(String strKey, String strValue)
		{
			object[] args = { strKey, strValue };
			string pName = "ActionSessionSet";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		/// <summary>
		/// Удаление значения переменной из сессии
		/// </summary>
		/// <param name="strKey">Имя переменной</param>
		public bool ActionSessionRemove(String strKey)
		{
			object[] args = { strKey };
			string pName = "ActionSessionRemove";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		/// <summary>
		/// Присвоение сессии новых значений
		/// </summary>
		/// <param name="dictSession">Значения переменных сессии</param>
		public bool ActionSessionChanged(Dictionary<String, String> dictSession)
		{
			// Sends the output of ServerRPC.DictionarySerializer.Serialize as the single argument,
			// under the same member name as the byte-array overload below, so the remote side
			// receives one argument either way.
			object[] args = { ServerRPC.DictionarySerializer.Serialize(dictSession) };
			string pName = "ActionSessionChanged";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result; ;
		}

		/// <summary>
		/// Sends data that has already been serialized, unchanged, for callers that already hold
		/// the bytes.
		/// </summary>
		public bool ActionSessionChanged(byte[] dictSessionData)
		{
			object[] args = { dictSessionData };
			string pName = "ActionSessionChanged";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		public bool ActionSessionClear()
		{
			// The argument array is empty; the member name alone identifies the request.
			object[] args = { };
			string pName = "ActionSessionClear";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		public bool Flow(String strCurrentActionId, String strNextActionId, String strDocumentId)
		{
			// Order is current action id, then next action id, then document id, as in the
			// parameter list.
			object[] args = { strCurrentActionId, strNextActionId, strDocumentId };
			string pName = "Flow";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		public bool EnvironmentSet(String strEnvironment)
		{
			object[] args = { strEnvironment };
			string pName = "EnvironmentSet";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		public bool DocumentSet(String strDocument)
		{
			object[] args = { strDocument };
			string pName = "DocumentSet";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		public bool Log(String strLog)
		{
			object[] args = { strLog };
			string pName = "Log";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		public bool WorkflowFinished(int nApplicationState)
		{
			// The int is boxed into the array, so the receiving side has to unbox it as int and
			// not as another numeric type.
			object[] args = { nApplicationState };
			string pName = "WorkflowFinished";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		public bool DebuggingAssignAction(string assignActionId, int position, int length)
		{
			// position and length travel as boxed ints after the action id, and the three have to
			// stay in this order.
			object[] args = { assignActionId, position, length };
			string pName = "DebuggingAssignAction";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		public bool DocumentChanged(string strDocument)
		{
			object[] args = { strDocument };
			string pName = "DocumentChanged";
			object result = null;
			TryInvokeMember(0, pName, args, out result, Connector);
			return (bool)result;
		}

		/// <summary>
		/// A call of the panel's member by name with its packed arguments (the panel's SendMessage unpacks and invokes
		/// them), as 055's invoker sends it.
		/// </summary>
		public System.Threading.Tasks.Task<bool> SendMessageAsync(String MethodName, Byte[] data)
		{
			// Unlike the other members, this returns the Task from TryInvokeMemberAsync directly,
			// with no await and no unboxing. The remote name is fixed as "SendMessage", and
			// MethodName travels as its first argument.
			return TryInvokeMemberAsync(0, "SendMessage", new object[] { MethodName, data }, Connector);
		}
	}
}
