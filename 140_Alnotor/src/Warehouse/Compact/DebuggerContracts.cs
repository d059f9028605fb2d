/*
 * WCF contracts for remote debugging of the client's actions. IDebuggerService offers operations
 * to connect and disconnect, to run, break and step with breakpoints, to edit document types,
 * actions and operations, to evaluate expressions, to read scopes and to measure performance.
 * IDebuggerServiceClient is a second contract whose operations report action starts, session
 * changes, flow steps, documents, logs and the end of a workflow. IPlatformRPC creates and opens
 * that client and creates hosts. Documents and environments travel as strings.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.Compact
{
	[ServiceContract]
	public interface IDebuggerService
	{
		[OperationContract]
		bool Connect(out string strDocument, out bool fFolderBasedExchange, out string strAppInstanceId, out string strEnvironmentLastUpdate, out string strClientType);

		[OperationContract]
		bool Disconnect();

		[OperationContract]
		bool SetActionSessionValue(string strKey, string strValue);

		[OperationContract]
		string GetDocument(string strDocumentId);

		[OperationContract]
		bool UpdateDebugDocument(string strDocument);

		/// <summary>
		/// params lets callers pass any number of breakpoints, including none; on the wire it is
		/// one string array. BreakpointSet and BreakpointRemove work the same way.
		/// </summary>
		[OperationContract]
		bool Run(params string[] arrBreakpoints);

		[OperationContract]
		bool Break();

		[OperationContract]
		bool Stop();

		[OperationContract]
		bool StepInto();

		[OperationContract]
		bool StepOver();

		[OperationContract]
		bool StepOut();

		[OperationContract]
		bool SetEnvironment(string strEnvironment);

		[OperationContract]
		string GetEnvironment();

		[OperationContract]
		bool DocumentTypeAdd(int nIndex, string strDocumentTypeAlias, string strDocumentTypeName);

		[OperationContract]
		bool DocumentTypeMove(int nIndex, string strDocumentTypeName);

		[OperationContract]
		bool DocumentTypeRemove(string strDocumentTypeName);

		[OperationContract]
		bool DocumentTypeSet(string strDocumentType);

		[OperationContract]
		bool ActionAdd(int nIndex, string strActivityName, string strActionId, string strActionType);

		[OperationContract]
		bool ActionMove(int nIndex, string strActionId);

		[OperationContract]
		bool ActionRemove(string strActionId);

		[OperationContract]
		bool ActionSet(string strAction);

		[OperationContract]
		bool OperationAdd(int nIndex, string strOperationName);

		[OperationContract]
		bool OperationRemove(string strOperationName);

		[OperationContract]
		bool OperationSet(string strOperation);

		[OperationContract]
		string Evaluate(string strExpression, int nEvaluateType);

		[OperationContract]
		bool BreakpointSet(params string[] arrBreakpoints);

		[OperationContract]
		bool BreakpointRemove(params string[] arrBreakpoints);

		[OperationContract]
		string GetCurrentSessionTypes();

		/// <summary>
		/// Action and ReplyAction are written out here, but for this contract they equal what WCF
		/// builds from the default namespace, the contract name and the operation name.
		/// </summary>
		[OperationContract(Action = "http://tempuri.org/IDebuggerService/BeginPerformanceMeasurement", ReplyAction = "http://tempuri.org/IDebuggerService/BeginPerformanceMeasurementResponse")]
		bool BeginPerformanceMeasurement(string strEnvironmentLastUpdate);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/EndPerformanceMeasurement", ReplyAction = "http://tempuri.org/IDebuggerService/EndPerformanceMeasurementResponse")]
		string EndPerformanceMeasurement();

		/// <summary>
		/// from and pageSize select a page of the scope named by scopeId and keyPath.
		/// </summary>
		[OperationContract]
		string GetScope(string scopeId, string[] keyPath, int from, int pageSize);
	}

	/// <summary>
	/// ConfigurationName is the full name of IDebuggerService, so this contract reads that entry of
	/// the client configuration. Its own contract name stays IDebuggerServiceClient, so each
	/// operation spells out an Action under IDebuggerService to keep that name in the messages.
	/// </summary>
	[ServiceContract(ConfigurationName = "Alnotor.Warehouse.Compact.IDebuggerService")]
	public interface IDebuggerServiceClient
	{
		[OperationContract(Action = "http://tempuri.org/IDebuggerService/Disconnect", ReplyAction = "http://tempuri.org/IDebuggerService/DisconnectResponse")]
		bool Disconnect();

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/ActionBegin", ReplyAction = "http://tempuri.org/IDebuggerService/ActionBeginResponse")]
		bool ActionBegin(string strActionId);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/ActionSessionSet", ReplyAction = "http://tempuri.org/IDebuggerService/ActionSessionSetResponse")]
		bool ActionSessionSet(string strKey, string strValue);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/ActionSessionRemove", ReplyAction = "http://tempuri.org/IDebuggerService/ActionSessionRemoveResponse")]
		bool ActionSessionRemove(string strKey);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/ActionSessionChanged", ReplyAction = "http://tempuri.org/IDebuggerService/ActionSessionChangedResponse")]
		bool ActionSessionChanged(byte[] dictSessionData);

		/// <summary>
		/// Has no OperationContract, so WCF leaves it out of the contract and it does not clash
		/// with the byte[] overload above. Only that overload is a wire operation.
		/// </summary>
		bool ActionSessionChanged(Dictionary<string, string> dictSession);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/ActionSessionClear", ReplyAction = "http://tempuri.org/IDebuggerService/ActionSessionClearResponse")]
		bool ActionSessionClear();

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/Flow", ReplyAction = "http://tempuri.org/IDebuggerService/FlowResponse")]
		bool Flow(string strCurrentActionId, string strNextActionId, string strDocumentId);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/EnvironmentSet", ReplyAction = "http://tempuri.org/IDebuggerService/EnvironmentSetResponse")]
		bool EnvironmentSet(string strEnvironment);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/DocumentSet", ReplyAction = "http://tempuri.org/IDebuggerService/DocumentSetResponse")]
		bool DocumentSet(string strDocument);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/Log", ReplyAction = "http://tempuri.org/IDebuggerService/LogResponse")]
		bool Log(string strLog);

		/// <summary>
		/// The state travels as a plain int, not as an enum.
		/// </summary>
		[OperationContract(Action = "http://tempuri.org/IDebuggerService/WorkflowFinished", ReplyAction = "http://tempuri.org/IDebuggerService/WorkflowFinishedResponse")]
		bool WorkflowFinished(int nApplicationState);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/DocumentChanged", ReplyAction = "http://tempuri.org/IDebuggerService/DocumentChangedResponse")]
		bool DocumentChanged(string strDocument);

		/// <summary>
		/// A task-based operation that the caller awaits. Its Action names it SendMessage, without
		/// the Async suffix.
		/// </summary>
		[OperationContract(Action = "http://tempuri.org/IDebuggerService/SendMessage", ReplyAction = "http://tempuri.org/IDebuggerService/SendMessageResponse")]
		Task<bool> SendMessageAsync(string MethodName, byte[] data);

		[OperationContract(Action = "http://tempuri.org/IDebuggerService/DebuggingAssignAction", ReplyAction = "http://tempuri.org/IDebuggerService/DebuggingAssignActionResponse")]
		bool DebuggingAssignAction(string assignActionId, int position, int length);
	}

	/// <summary>
	/// ClientCreate and ClientOpen both return an IDebuggerServiceClient, and CreateHost has an
	/// overload that takes a port number.
	/// </summary>
	public interface IPlatformRPC
	{
		IDebuggerServiceClient ClientCreate();

		IDebuggerServiceClient ClientOpen();

		bool Connected { get; }

		bool IsClientOpened();

		void Disconnect();

		void CreateHost();

		void CreateHost(int portNumber);

		void Close();
	}
}
