using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraTreeList.Nodes;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's commands to the handheld (IDebuggerServiceClient over CreatorPlatformRPC's transport) and what
	/// the tree shows of the debugging; they name the tree's managers, so they are compiled with the designer core.
	/// Written from their callers and the handheld's side of the contract.
	/// </summary>
	public partial class Debugger
	{
		/// <summary>The current action's background in the tree.</summary>
		public static readonly Brush BRUSH_CURRENT_ACTION = Brushes.Yellow;

		private IPlatformRPC platform;

		private IDebuggerServiceClient Client
		{
			get { return platform.ClientOpen(); }
		}

		/// <summary>The part of the current assignment the handheld stops in.</summary>
		public RtfSelector RtfSelector
		{
			get { return assignLength > 0 ? new RtfSelector(assignPosition, assignLength) : null; }
		}

		/// <summary>
		/// Connects to the handheld: the panel's host is opened for its calls back, and the handheld answers
		/// with the document it works on.
		/// </summary>
		public bool ClientConnect()
		{
			platform = CreatorPlatformRPC.Create();
			platform.CreateHost();
			string strDocument, strAppInstanceId, strEnvironmentLastUpdate, strClientType;
			bool fFolderBasedExchange;
			Connected = Client.Connect(out strDocument, out fFolderBasedExchange, out strAppInstanceId, out strEnvironmentLastUpdate, out strClientType);
			if (Connected)
				DebugDocument = DataUtil.LoadObjectFromString(strDocument) as Document;
			return Connected;
		}

		public bool Break()
		{
			return Client.Break();
		}

		public bool Stop()
		{
			bool result = Client.Stop();
			Disconnect();
			platform.Close();
			return result;
		}

		public bool StepInto()
		{
			return Client.StepInto();
		}

		public bool StepOver()
		{
			return Client.StepOver();
		}

		public bool StepOut()
		{
			return Client.StepOut();
		}

		/// <summary>The debugger commands of the tree's context menu.</summary>
		public static bool SendCommand(Command command)
		{
			if (command == Commands.DebuggerConnect)
				return Instance.ClientConnect();
			if (command == Commands.DebuggerBreak)
				return Instance.Break();
			if (command == Commands.DebuggerDisconnect)
				return Instance.Stop();
			if (command == Commands.DebuggerStepInto)
				return Instance.StepInto();
			if (command == Commands.DebuggerStepOver)
				return Instance.StepOver();
			if (command == Commands.DebuggerStepOut)
				return Instance.StepOut();
			return false;
		}

		// The designer's edits, repeated on the handheld's copy of the configuration.

		public bool DocumentTypeAdd(int index, DocumentTypeManager manager)
		{
			return Client.DocumentTypeAdd(index, manager.DocumentType.Alias, manager.DocumentType.Name);
		}

		public bool OperationAdd(int index, OperationManager manager)
		{
			return Client.OperationAdd(index, manager.Operation.Name);
		}

		/// <summary>The action goes into its group (named by its id) or its document type or operation (by name).</summary>
		internal bool ActionAdd(int index, ActionManager manager)
		{
			TreeListNode parent = manager.ObjectNode.ParentNode;
			GroupActionManager group = parent == null ? null : manager.Host.GetManager(parent) as GroupActionManager;
			string container = group != null
				? ((Action)group.Object).Id
				: ((DocumentTypesHost)manager.Host).GetActivityByAction(manager.Action).Name;
			return Client.ActionAdd(index, container, manager.Action.Id, manager.Action.GetType().Name);
		}

		internal bool ActionRemove(ActionManager manager)
		{
			return Client.ActionRemove(manager.Action.Id);
		}

		private readonly HashSet<string> breakpoints = new HashSet<string>();

		public bool IsBreakpoint(Action action)
		{
			return breakpoints.Contains(action.Id);
		}

		public void AddBreakpoint(Action action)
		{
			breakpoints.Add(action.Id);
			if (Connected)
				Client.BreakpointSet(action.Id);
		}

		public void RemoveBreakpoint(Action action)
		{
			breakpoints.Remove(action.Id);
			if (Connected)
				Client.BreakpointRemove(action.Id);
		}

		/// <summary>The types of the handheld's session values, for the intellisense.</summary>
		public string GetCurrentSessionTypes()
		{
			return Client.GetCurrentSessionTypes();
		}

		public object Evaluate(string strExpression, EvaluateType type)
		{
			return Client.Evaluate(strExpression, (int)type);
		}

		public object EvaluateExpression(string strExpression)
		{
			return Evaluate(strExpression, EvaluateType.Expression);
		}
	}
}
