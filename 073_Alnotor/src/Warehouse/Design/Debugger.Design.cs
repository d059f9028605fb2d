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

		/// <summary>The host of the tree that shows the debugging (a tab of an algorithm takes it over).</summary>
		public EnvironmentHost Host { get; set; }

		/// <summary>A server event the designer calls while debugging (the documents' window); a step cancels it.</summary>
		internal EventCaller eventCaller;

		internal readonly DebuggerToolTipController debuggerToolTipController = new DebuggerToolTipController();

		// The debugger's panels of the main window.
		private StackControl stackControl;
		private SessionControl sessionControl;
		private EvaluateControl evaluateControl;

		internal StackControl StackControl
		{
			get
			{
				if (stackControl == null)
				{
					stackControl = new StackControl();
					stackControl.Initialize(this);
				}
				return stackControl;
			}
		}

		internal SessionControl SessionControl
		{
			get { return sessionControl ?? (sessionControl = new SessionControl(this)); }
		}

		internal EvaluateControl EvaluateControl
		{
			get { return evaluateControl ?? (evaluateControl = new EvaluateControl()); }
		}

		/// <summary>The actions the handheld is inside (a group's action above its inner ones), for the stack panel.</summary>
		internal readonly System.Collections.Generic.List<Action> ActionStack = new System.Collections.Generic.List<Action>();

		public event System.EventHandler BeginAction;
		public event System.EventHandler FinishAction;

		/// <summary>The handheld stopped on an action (a breakpoint or a step) and waits for a command.</summary>
		public bool IsByStep
		{
			get { return Connected && CurrentAction != null; }
		}

		/// <summary>The handheld stopped on an action's error (the error's message is in the log).</summary>
		public bool WaitingInError { get; private set; }

		public bool IsIdle()
		{
			return IsByStep;
		}

		/// <summary>A command the handheld refused: the log panel shows what it reported.</summary>
		public void ShowErrorMessage()
		{
			LogForm.Show();
		}

		/// <summary>The node's ancestors are opened so that the node shows.</summary>
		public static void ExpandParent(TreeListNode node)
		{
			for (TreeListNode parent = node == null ? null : node.ParentNode; parent != null; parent = parent.ParentNode)
				parent.Expanded = true;
		}

		// The tree's managers of the actions by id (the handheld names them so).
		private readonly Dictionary<string, ActionManager> actionManagers = new Dictionary<string, ActionManager>();

		/// <summary>The actions' managers of the host's tree are indexed by their actions' ids again.</summary>
		public void AssignActionIds()
		{
			actionManagers.Clear();
			if (Host == null)
				return;
			AssignActionIds(Host.DocumentTypesHost, Host.TreeList.Nodes);
		}

		private void AssignActionIds(DesignHost host, DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
		{
			foreach (TreeListNode node in nodes)
			{
				ActionManager manager = host.GetManager(node) as ActionManager;
				if (manager == null)
					manager = Host.GetManager(node) as ActionManager;
				if (manager != null && manager.Action.Id != null)
					actionManagers[manager.Action.Id] = manager;
				AssignActionIds(host, node.Nodes);
			}
		}

		internal ActionManager GetActionManager(string id)
		{
			ActionManager manager;
			return id != null && actionManagers.TryGetValue(id, out manager) ? manager : null;
		}

		/// <summary>The stack panel's action is selected in the tree.</summary>
		public void GotoAction(string id)
		{
			AssignActionIds();
			ActionManager manager = GetActionManager(id);
			if (manager != null)
				Host.ShowObjectNode(manager.Action);
		}

		/// <summary>The algorithm's manager above the action's node.</summary>
		internal ActionMainManager GetMainManager(ActionManager manager)
		{
			for (TreeListNode node = manager.ObjectNode; node != null; node = node.ParentNode)
				if (node.Tag is ActionMainManager)
					return (ActionMainManager)node.Tag;
			return null;
		}

		/// <summary>A document type or operation edited while debugging goes to the handheld's copy.</summary>
		internal void OnDocumentObjectChanged(DcmtObjectManager manager)
		{
			if (!Connected)
				return;
			if (manager.Object is DocumentType)
				Client.DocumentTypeSet(DataUtil.SaveObjectToString(manager.Object));
			else if (manager.Object is Operation)
				Client.OperationSet(DataUtil.SaveObjectToString(manager.Object));
		}

		/// <summary>The handheld counts its actions' times from now (its configuration must be this one).</summary>
		public bool BeginPerformanceMeasurement()
		{
			platform = CreatorPlatformRPC.Create();
			platform.CreateHost();
			return Client.BeginPerformanceMeasurement(Host == null || Host.Environment == null ? null : Host.Environment.LastUpdate.ToString());
		}

		/// <summary>The handheld's counters, as the diagnostics' window reads them.</summary>
		public string EndPerformanceMeasurement()
		{
			string result = Client.EndPerformanceMeasurement();
			platform.Close();
			return result;
		}
	}
}
