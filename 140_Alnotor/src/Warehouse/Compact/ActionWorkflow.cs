using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.Execution.Compact;
using Control = System.Windows.Forms.Control;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// One run of an activity on the client: an operation from the menu, or a document's type with
	/// the document. Start opens the activity's form (ActionForm), makes the session over the
	/// document and runs the activity's actions in an ActionsApplication (a cyclic document type
	/// goes round until an action leaves); when the application ends, the form closes (unless
	/// NeedCloseFormAfterFinished is cleared) and Ended, then the static WorkflowEnded, are raised
	/// with the end state. Scans and keys reach the current action. The controls that a group of
	/// actions builds are kept here per group, so the group's next run reuses them.
	/// </summary>
	public class ActionWorkflow : IActionWorkflow, IDisposable
	{
		private readonly IActivity _activity;
		private Document _document;
		private readonly DocumentDescription _description;
		private readonly Dictionary<ActionCollection, List<Control>> _controlsForActions = new Dictionary<ActionCollection, List<Control>>();
		private ActionsApplication _app;
		private ActionForm _form;

		private ActionWorkflow(IActivity activity, Document document, DocumentDescription description)
		{
			_activity = activity;
			_document = document;
			_description = description;
			NeedCloseFormAfterFinished = true;
		}

		/// <summary> Raised when a workflow starts. </summary>
		public static event EventHandler<WorkflowEventArgs> NewWorkflow;

		/// <summary> Raised when any workflow ends, after its own Ended. </summary>
		public static event EventHandler<WorkflowEventArgs> WorkflowEnded;

		public static ActionWorkflow Create(IActivity activity)
		{
			return new ActionWorkflow(activity, null, null);
		}

		/// <summary> The activity runs on behalf of a document still to be made from the description. </summary>
		public static ActionWorkflow Create(IActivity activity, DocumentDescription description)
		{
			return new ActionWorkflow(activity, null, description);
		}

		/// <summary> The document's type runs with the document. </summary>
		public static ActionWorkflow Create(Document document)
		{
			return new ActionWorkflow(document.DocumentType, document, null);
		}

		public event EventHandler<WorkflowEventArgs> Ended;

		/// <summary> The form closes when the workflow ends; true unless cleared. </summary>
		public bool NeedCloseFormAfterFinished { get; set; }

		public IActivity Activity
		{
			get { return _activity; }
		}

		public ActionSession Session { get; private set; }

		public ActionForm Form
		{
			get { return _form; }
		}

		public bool Working
		{
			get { return _app != null && _app.Working; }
		}

		public void Start()
		{
			var uiContext = new AppUIContext();
			FormStack.Invoke(new ThreadStart(() =>
			{
				_form = new ActionForm(this);
				uiContext.WorkspaceForm = _form;
				uiContext.Workspace = _form.Workspace;
				uiContext.HeaderControl = _form.HeaderTextLabel;
				uiContext.FooterControl = _form.FooterTextLabel;
			}));

			Session = new ActionSession(_document, this, uiContext);
			if (_description != null)
			{
				Session.SetDocumentDescription(_description);
				Session[SessionKeys.ActionDocumentDescription] = _description;
			}

			ActionCollection actions = _activity.GetActionsForActivity(this);
			foreach (Action action in actions)
			{
				action.StartupInitialize();
				action.SetSession(Session);
			}

			var documentType = _activity as DocumentType;
			_app = new ActionsApplication(_activity.Name, actions, Session, documentType != null && documentType.Cyclic);
			_app.Finished += App_Finished;
			_app.Flow += App_Flow;

			if (NewWorkflow != null)
				NewWorkflow(this, new WorkflowEventArgs(this));

			FormStack.Invoke(new ThreadStart(() => FormStack.Show(_form)));
			_app.Start(Thread.CurrentThread);
		}

		/// <summary> Ends the workflow with the state, as its application would. </summary>
		public void Stop(ApplicationState state)
		{
			if (_app != null && _app.Working)
				_app.Stop(state);
		}

		/// <summary>
		/// Before an interactive step shows, the screen takes its fullscreen mode, the type's info strings and the step's
		/// header and footer lines, as a nested operation's screen does (OperationAction).
		/// </summary>
		private void App_Flow(ActionsApplication sender, ActionFlowEventArgs e)
		{
			var action = e.NextAction as VisualAction;
			if (e.CheckStopOnly || action == null || !action.Interactive)
				return;
			FormStack.Invoke(new ThreadStart(() =>
			{
				_form.InitializeBeforeNewAction(action);
				_form.ProcessFooter(Session);
				Session.SetHeaderText(action.HeaderText);
				Session.SetFooterText(action.FooterText);
				_form.LocateControls(action);
			}));
		}

		private void App_Finished(object sender, ActionEventArgs e)
		{
			_app.Finished -= App_Finished;
			var args = new WorkflowEventArgs(this);
			args.State = e.RequestingState;
			FormStack.Invoke(new ThreadStart(() =>
			{
				if (NeedCloseFormAfterFinished && _form != null)
					_form.Close();
				if (Ended != null)
					Ended(this, args);
				if (WorkflowEnded != null)
					WorkflowEnded(this, args);
			}));
			if (MainApp.IsDebug)
				MainApp.Debugger.OnWorkflowFinished(this, args.State);
		}

		/// <summary> The controls kept for the group of actions, or null. </summary>
		public List<Control> FindControlsForActions(ActionCollection actions)
		{
			List<Control> controls;
			return _controlsForActions.TryGetValue(actions, out controls) ? controls : null;
		}

		public void SetControlsForActions(ActionCollection actions, List<Control> controls)
		{
			_controlsForActions[actions] = controls;
		}

		public void SetSession(SessionPairCollection sessionPairs)
		{
			if (Session == null || sessionPairs == null)
				return;
			foreach (SessionPair pair in sessionPairs)
				Session[pair.Key] = pair.Object;
		}

		public void SetDocument(Document document)
		{
			_document = document;
			if (Session != null)
				Session.SetDocument(document);
		}

		public Document GetDocument()
		{
			return Session != null ? Session.Document : _document;
		}

		/// <summary> Brings the workflow's form to the front for an action that needs the operator. </summary>
		public void RequestUIContext()
		{
			if (_form != null && FormStack.Current != _form)
				FormStack.Invoke(new ThreadStart(() => FormStack.Show(_form)));
		}

		private IActivityAcceptor CurrentAcceptor
		{
			get { return _app == null ? null : _app.CurrentAction as IActivityAcceptor; }
		}

		public void AcceptScannerScan(Alnotor.Barcoding.ScanEventArgs e)
		{
			var acceptor = CurrentAcceptor;
			if (acceptor != null)
				acceptor.AcceptScannerScan(e);
		}

		public void AcceptKeyDown(KeyEventArgs e)
		{
			var acceptor = CurrentAcceptor;
			if (acceptor != null)
				acceptor.AcceptKeyDown(e);
		}

		public void AcceptKeyUp(KeyEventArgs e)
		{
			var acceptor = CurrentAcceptor;
			if (acceptor != null)
				acceptor.AcceptKeyUp(e);
		}

		public void AcceptKeyPress(KeyPressEventArgs e)
		{
			var acceptor = CurrentAcceptor;
			if (acceptor != null)
				acceptor.AcceptKeyPress(e);
		}

		public void Dispose()
		{
			if (_app != null)
			{
				_app.Finished -= App_Finished;
				_app.Dispose();
				_app = null;
			}
			foreach (List<Control> controls in _controlsForActions.Values)
				foreach (Control control in controls)
					control.Dispose();
			_controlsForActions.Clear();
			if (Session != null)
			{
				Session.Dispose();
				Session = null;
			}
		}
	}
}
