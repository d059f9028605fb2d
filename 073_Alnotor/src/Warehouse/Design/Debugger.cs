namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The designer's side of the handheld's debugger: one per designer (Instance), called back by the
	/// handheld through DebuggerService. Written from its callers; so far what the declarations need.
	/// </summary>
	public partial class Debugger
	{
		private static readonly Debugger instance = new Debugger();

		public static Debugger Instance
		{
			get { return instance; }
		}

		/// <summary>A handheld is being debugged (Connect sets it, Disconnect clears it).</summary>
		public bool Connected { get; private set; }

		/// <summary>The configuration the handheld runs (EnvironmentSet); its actions are found by id.</summary>
		public Environment DebugEnvironment { get; private set; }

		/// <summary>The document the handheld works on (DocumentSet, DocumentChanged).</summary>
		public Document DebugDocument { get; private set; }

		/// <summary>The action the handheld runs now (ActionBegin, Flow); none when the work ends.</summary>
		public Action CurrentAction { get; private set; }

		private readonly System.Collections.Generic.Dictionary<string, string> session = new System.Collections.Generic.Dictionary<string, string>();

		/// <summary>The handheld's session values as it sends them (serialized), by name.</summary>
		public System.Collections.Generic.IDictionary<string, string> Session
		{
			get { return session; }
		}

		private LogForm logForm;

		/// <summary>The debugger's log panel (EditorMainForm docks it).</summary>
		internal LogForm LogForm
		{
			get { return logForm ?? (logForm = new LogForm(this)); }
		}

		// The handheld's calls (DebuggerService): each records what the handheld reports.

		public bool Disconnect()
		{
			Connected = false;
			CurrentAction = null;
			return true;
		}

		public bool ActionBegin(string strActionId)
		{
			assignLength = 0;
			CurrentAction = FindAction(strActionId);
			return true;
		}

		public bool DocumentChanged(string strDocument)
		{
			DebugDocument = DataUtil.LoadObjectFromString(strDocument) as Document;
			return true;
		}

		public bool DocumentSet(string strDocument)
		{
			return DocumentChanged(strDocument);
		}

		public bool EnvironmentSet(string strEnvironment)
		{
			DebugEnvironment = DataUtil.LoadObjectFromString(strEnvironment) as Environment;
			return true;
		}

		public bool Flow(string strCurrentActionId, string strNextActionId, string strDocumentId)
		{
			assignLength = 0;
			CurrentAction = FindAction(strNextActionId);
			return true;
		}

		public bool Log(string strLog)
		{
			LogForm.WriteMessage(null, strLog);
			return true;
		}

		public bool ActionSessionSet(string strKey, string strValue)
		{
			session[strKey] = strValue;
			return true;
		}

		public bool ActionSessionRemove(string strKey)
		{
			return session.Remove(strKey);
		}

		public bool ActionSessionChanged(System.Collections.Generic.Dictionary<string, string> dictSession)
		{
			session.Clear();
			foreach (var pair in dictSession)
				session[pair.Key] = pair.Value;
			return true;
		}

		public bool ActionSessionClear()
		{
			session.Clear();
			return true;
		}

		public bool WorkflowFinished(int nApplicationState)
		{
			assignLength = 0;
			CurrentAction = null;
			return true;
		}

		/// <summary>The handheld stops in an assignment of the action (its text from position, length long).</summary>
		public bool DebuggingAssignAction(string assignActionId, int position, int length)
		{
			CurrentAction = FindAction(assignActionId);
			assignPosition = position;
			assignLength = length;
			return true;
		}

		// The part of the assignment the handheld stops in (the tree marks it, RtfSelector); none between actions.
		private int assignPosition;
		private int assignLength;

		/// <summary>The action of that id in the debugged configuration's document types and operations, at any depth of their groups.</summary>
		private Action FindAction(string id)
		{
			if (DebugEnvironment == null || string.IsNullOrEmpty(id))
				return null;
			foreach (System.Collections.IEnumerable activities in new System.Collections.IEnumerable[] { DebugEnvironment.DocumentTypes, DebugEnvironment.Operations, DebugEnvironment.TestOperations })
				foreach (IActivity activity in activities)
				{
					Action action = FindAction(activity.Actions, id);
					if (action != null)
						return action;
				}
			return null;
		}

		private static Action FindAction(ActionCollection actions, string id)
		{
			foreach (Action action in actions)
			{
				if (action.Id == id)
					return action;
				Action inGroup = action is GroupAction ? FindAction(((GroupAction)action).Actions, id) : null;
				if (inGroup != null)
					return inGroup;
			}
			return null;
		}

		/// <summary>What Evaluate computes; the values are the handheld debugger's.</summary>
		public enum EvaluateType
		{
			Expression,
			Template,
			TemplateToFormattedString
		}
	}
}
