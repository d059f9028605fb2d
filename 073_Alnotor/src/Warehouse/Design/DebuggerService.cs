/*
 * Provides two WCF-facing types for the debugger. DebuggerServiceClient is a ClientBase proxy
 * whose methods pass their arguments straight to the channel and return its answer, covering
 * connection, stepping, breakpoints, evaluation and edits to document types, actions and
 * operations. DebuggerService implements IDebuggerService and forwards each incoming notification
 * to the shared Debugger.Instance, so both sides meet in that single object. It also accepts
 * generic messages as a method name plus a serialized argument array and dispatches them through a
 * panel invoker built around itself.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using ServerRPC;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these forwarding methods instead of into
	/// them.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public class DebuggerServiceClient : ClientBase<IDebuggerServiceClient>, IDebuggerServiceClient
	{
		/// <summary>
		/// Returns five values through out parameters in one round trip; the bool is the channel's
		/// own result and the out values are whatever the channel filled in.
		/// </summary>
		public bool Connect(out string strDocument, out bool fFolderBasedExchange, out string strAppInstanceId, out string strEnvironmentLastUpdate, out string strClientType)
		{
			return this.Channel.Connect(out strDocument, out fFolderBasedExchange, out strAppInstanceId, out strEnvironmentLastUpdate, out strClientType);
		}

		public bool Disconnect()
		{
			return this.Channel.Disconnect();
		}

		public bool SetActionSessionValue(string strKey, string strValue)
		{
			return this.Channel.SetActionSessionValue(strKey, strValue);
		}

		public string GetDocument(string strDocumentId)
		{
			return this.Channel.GetDocument(strDocumentId);
		}

		public bool Run(string[] arrBreakpoints)
		{
			return this.Channel.Run(arrBreakpoints);
		}

		public bool Break()
		{
			return this.Channel.Break();
		}

		public bool Stop()
		{
			return this.Channel.Stop();
		}

		public bool StepInto()
		{
			return this.Channel.StepInto();
		}

		public bool StepOver()
		{
			return this.Channel.StepOver();
		}

		public bool StepOut()
		{
			return this.Channel.StepOut();
		}

		public bool SetEnvironment(string strEnvironment)
		{
			return this.Channel.SetEnvironment(strEnvironment);
		}

		public string GetEnvironment()
		{
			return this.Channel.GetEnvironment();
		}

		/// <summary>
		/// Index arguments such as nIndex are sent as given; this side does no bounds check before
		/// the call.
		/// </summary>
		public bool DocumentTypeAdd(int nIndex, string strDocumentTypeAlias, string strDocumentTypeName)
		{
			return this.Channel.DocumentTypeAdd(nIndex, strDocumentTypeAlias, strDocumentTypeName);
		}

		public bool DocumentTypeMove(int nIndex, string strDocumentTypeName)
		{
			return this.Channel.DocumentTypeMove(nIndex, strDocumentTypeName);
		}

		public bool DocumentTypeRemove(string strDocumentTypeName)
		{
			return this.Channel.DocumentTypeRemove(strDocumentTypeName);
		}

		public bool DocumentTypeSet(string strDocumentType)
		{
			return this.Channel.DocumentTypeSet(strDocumentType);
		}

		public bool ActionAdd(int nIndex, string strActivityName, string strActionId, string strActionType)
		{
			return this.Channel.ActionAdd(nIndex, strActivityName, strActionId, strActionType);
		}

		public bool ActionMove(int nIndex, string strActionId)
		{
			return this.Channel.ActionMove(nIndex, strActionId);
		}

		public bool ActionRemove(string strActionId)
		{
			return this.Channel.ActionRemove(strActionId);
		}

		public bool ActionSet(string strAction)
		{
			return this.Channel.ActionSet(strAction);
		}

		public bool OperationAdd(int nIndex, string strOperationName)
		{
			return this.Channel.OperationAdd(nIndex, strOperationName);
		}

		public bool OperationSet(string strOperation)
		{
			return this.Channel.OperationSet(strOperation);
		}

		public bool OperationRemove(string strOperationName)
		{
			return this.Channel.OperationRemove(strOperationName);
		}

		/// <summary>
		/// The evaluation kind travels as a plain int and the result comes back as a string
		/// produced on the remote side.
		/// </summary>
		public string Evaluate(string strExpression, int nEvaluateType)
		{
			return this.Channel.Evaluate(strExpression, nEvaluateType);
		}

		public bool BreakpointSet(string[] arrBreakpoints)
		{
			return Channel.BreakpointSet(arrBreakpoints);
		}

		public bool BreakpointRemove(string[] arrBreakpoints)
		{
			return Channel.BreakpointRemove(arrBreakpoints);
		}

		public string GetCurrentSessionTypes()
		{
			return Channel.GetCurrentSessionTypes();
		}

		public bool BeginPerformanceMeasurement(string strEnvironmentLastUpdate)
		{
			return Channel.BeginPerformanceMeasurement(strEnvironmentLastUpdate);
		}

		public string EndPerformanceMeasurement()
		{
			return Channel.EndPerformanceMeasurement();
		}

		public bool UpdateDebugDocument(string strDocument)
		{
			return Channel.UpdateDebugDocument(strDocument);
		}

		/// <summary>
		/// The parameterless constructor leaves endpoint selection to ClientBase, which reads it
		/// from the application configuration for this contract.
		/// </summary>
		public DebuggerServiceClient()
		{
		}

		public DebuggerServiceClient(string endpointConfigurationName) : base(endpointConfigurationName)
		{
		}

		public DebuggerServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
		{
		}

		public DebuggerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
		{
		}

		/// <summary>
		/// This overload needs no configuration file, because the binding and address are supplied
		/// in code.
		/// </summary>
		public DebuggerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}
	}

	public class DebuggerService : IDebuggerService
	{
		/// <summary>
		/// Created once per service instance and bound to it; SendMessage uses it to invoke members
		/// by name.
		/// </summary>
		private DebuggerServiceClientServerPanelInvoker panelInvoker;

		public DebuggerService()
		{
			this.panelInvoker = new DebuggerServiceClientServerPanelInvoker(this);
		}

		/// <summary>
		/// Each notification below returns Debugger.Instance's result directly, so a false from the
		/// debugger is exactly what the caller sees.
		/// </summary>
		public bool Disconnect()
		{
			return Debugger.Instance.Disconnect();
		}

		public bool ActionBegin(string strActionId)
		{
			return Debugger.Instance.ActionBegin(strActionId);
		}

		public bool DocumentChanged(string strDocument)
		{
			return Debugger.Instance.DocumentChanged(strDocument);
		}

		public bool DocumentSet(string strDocument)
		{
			return Debugger.Instance.DocumentSet(strDocument);
		}

		public bool EnvironmentSet(string strEnvironment)
		{
			return Debugger.Instance.EnvironmentSet(strEnvironment);
		}

		public bool Flow(string strCurrentActionId, string strNextActionId, string strDocumentId)
		{
			return Debugger.Instance.Flow(strCurrentActionId, strNextActionId, strDocumentId);
		}

		public bool Log(string strLog)
		{
			return Debugger.Instance.Log(strLog);
		}

		public bool ActionSessionSet(string strKey, string strValue)
		{
			return Debugger.Instance.ActionSessionSet(strKey, strValue);
		}

		public bool ActionSessionRemove(string strKey)
		{
			return Debugger.Instance.ActionSessionRemove(strKey);
		}

		/// <summary>
		/// Session data arrives as bytes and DictionarySerializer turns it into a string-to-string
		/// dictionary before it reaches the debugger.
		/// </summary>
		public bool ActionSessionChanged(byte[] dictSessionData)
		{
			Dictionary<string, string> dictSession = DictionarySerializer.Deserialize(dictSessionData);
			return Debugger.Instance.ActionSessionChanged(dictSession);
		}

        public bool ActionSessionClear()
        {
            return Debugger.Instance.ActionSessionClear();
        }

		public bool WorkflowFinished(int nApplicationState)
		{
			return Debugger.Instance.WorkflowFinished(nApplicationState);
		}


		/// <summary>
		/// Reads the parameter array from data with WorkWhithVariant.ReadArray, casts it to
		/// object[], then asks the panel invoker to call MethodName with it. Only the boolean from
		/// TryInvokeMember reaches the caller; the result, by-ref list and exception text stay
		/// local.
		/// </summary>
		private bool SendMessage(string MethodName, byte[] data)
		{
			var ms = new MemoryStream(data);
			// Disposing the BinaryReader also closes the MemoryStream it wraps.
			using (var ar = new BinaryReader(ms))
			{
				var obj_invoke = WorkWhithVariant.ReadArray(ar);
				var parameters = (object[])obj_invoke;
				var @byref = new List<int>();
				object result = null;
				string exceptionToSend = null;
				bool retValue = panelInvoker.TryInvokeMember(MethodName, parameters, out result, @byref, out exceptionToSend);

				return retValue;
			}
		}
		public async Task<bool> SendMessageAsync(string MethodName, byte[] data)
		{
			// SendMessage runs on a thread-pool thread; ConfigureAwait(false) lets the
			// continuation resume without returning to the caller's synchronization context.
			var result = await Task.Run(() => SendMessage(MethodName, data)).ConfigureAwait(false);
			return result;
		} 

		public bool DebuggingAssignAction(string assignActionId, int position, int length)
		{
            return Debugger.Instance.DebuggingAssignAction(assignActionId, position, length);
		}
	}
}
