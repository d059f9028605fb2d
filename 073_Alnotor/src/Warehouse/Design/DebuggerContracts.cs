using System.ServiceModel;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's version of the handheld debugger's contracts, named from the designer's side: the
	/// handheld's service, which the designer calls, is its "client" (on the wire the handheld's
	/// IDebuggerService), and the service the designer hosts for the handheld's calls is its "service".
	/// Written from the classes that implement them (DebuggerServiceClientClientInvoker, DebuggerServiceClient,
	/// DebuggerService).
	/// </summary>
	[ServiceContract(Name = "IDebuggerService")]
	public interface IDebuggerServiceClient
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

		[OperationContract]
		bool BeginPerformanceMeasurement(string strEnvironmentLastUpdate);

		[OperationContract]
		string EndPerformanceMeasurement();
	}

	[ServiceContract]
	public interface IDebuggerService
	{
		[OperationContract]
		bool Disconnect();

		[OperationContract]
		bool ActionBegin(string strActionId);

		[OperationContract]
		bool DocumentChanged(string strDocument);

		[OperationContract]
		bool DocumentSet(string strDocument);

		[OperationContract]
		bool EnvironmentSet(string strEnvironment);

		[OperationContract]
		bool Flow(string strCurrentActionId, string strNextActionId, string strDocumentId);

		[OperationContract]
		bool Log(string strLog);

		[OperationContract]
		bool ActionSessionSet(string strKey, string strValue);

		[OperationContract]
		bool ActionSessionRemove(string strKey);

		[OperationContract]
		bool ActionSessionChanged(byte[] dictSessionData);

		[OperationContract]
		bool ActionSessionClear();

		[OperationContract]
		bool WorkflowFinished(int nApplicationState);

		[OperationContract]
		Task<bool> SendMessageAsync(string MethodName, byte[] data);

		[OperationContract]
		bool DebuggingAssignAction(string assignActionId, int position, int length);
	}

	/// <summary>The debugger's transport, by socket (SocketRPC, a handheld) or by WCF (WpfRpc, a desktop client).</summary>
	public interface IPlatformRPC
	{
		IDebuggerServiceClient ClientCreate();
		IDebuggerServiceClient ClientOpen();
		bool Connected { get; }
		bool IsClientOpened();
		void Disconnect();
		void DisconnectLocal();
		void CreateHost();
		void Close();
	}
}
