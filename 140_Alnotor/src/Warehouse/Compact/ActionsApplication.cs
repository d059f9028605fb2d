using System;
using System.Collections.Generic;
using System.Threading;
using Alnotor.Warehouse.SQLite;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Runs the actions of an activity on the handheld client, one after another, in the order the
	/// transitions give (the rules of the synchronous SimpleApplication): an action begins, and its
	/// Finished event picks the next one. "up:name" ends with LocalFinish and hands "name" to the
	/// caller; break, finishproc, endsub end with LocalFinish; cancel and back with BackFinish; abort,
	/// release and return with Abort, ReleaseDocument and Finish; continue starts again at the first
	/// action; another name is looked up in the actions, else the next action in order is taken, and
	/// past the last one a cyclic application starts again, another ends with Normal. A finish with
	/// BackWasPressed returns to the action before. Applications nest: Current is the innermost
	/// running one, GlobalCurrentAction its current action.
	/// </summary>
	public class ActionsApplication : IDisposable
	{
		private static readonly object _sync = new object();
		private static readonly List<ActionsApplication> _running = new List<ActionsApplication>();
		private static Guid _flowGuid = Guid.NewGuid();
		private static Guid _flowVisualGuid = Guid.NewGuid();

		private readonly ActionCollection _actions;
		private readonly Stack<Action> _history = new Stack<Action>();
		private Thread _thread;
		private bool _transactionRegistered;
		private ActionsApplicationState _state = ActionsApplicationState.None;

		public ActionsApplication(string name, ActionCollection actions, ActionSession session, bool cyclic)
			: this(name, actions, session, (ActionsApplication)null)
		{
			Cyclic = cyclic;
		}

		/// <summary> A child of the running application parentApp; Current follows the nesting by itself. </summary>
		public ActionsApplication(string name, ActionCollection actions, ActionSession session, ActionsApplication parentApp)
		{
			if (actions == null)
				throw new ArgumentException("Actions cannot be null", "actions");
			if (session == null)
				throw new ArgumentException("Session cannot be null", "session");
			Name = name;
			_actions = actions;
			Session = session;
			IsAsync = true;
		}

		/// <summary> The innermost running application, or null. </summary>
		public static ActionsApplication Current
		{
			get
			{
				lock (_sync)
					return _running.Count == 0 ? null : _running[_running.Count - 1];
			}
		}

		/// <summary> The current action of the innermost running application, or null. </summary>
		public static Action GlobalCurrentAction
		{
			get
			{
				var app = Current;
				return app == null ? null : app.CurrentAction;
			}
		}

		/// <summary> Changes at every step of any application, so values cached for one step are known stale. </summary>
		public static Guid FlowGuid
		{
			get { return _flowGuid; }
		}

		/// <summary> Changes at every step that shows a screen (a VisualAction), so values cached for one screen are known stale. </summary>
		public static Guid FlowVisualGuid
		{
			get { return _flowVisualGuid; }
		}

		/// <summary> The operation that the activity belongs to, going up through the actions that hold it. </summary>
		public static Operation GetParentOperation(IActivity activity)
		{
			while (activity != null)
			{
				var operation = activity as Operation;
				if (operation != null)
					return operation;
				var action = activity as Action;
				activity = action == null ? null : action.ParentActivity;
			}
			return null;
		}

		/// <summary> The running application whose actions hold the action, the innermost first. </summary>
		public static ActionsApplication FindActionApplication(Action action)
		{
			return FindActionApplication(null, action);
		}

		/// <summary> The running application over these actions, or else the one whose actions hold the action. </summary>
		public static ActionsApplication FindActionApplication(ActionCollection actions, Action action)
		{
			lock (_sync)
			{
				for (int i = _running.Count - 1; i >= 0; i--)
					if (actions != null && _running[i]._actions == actions)
						return _running[i];
				for (int i = _running.Count - 1; i >= 0; i--)
					if (action != null && _running[i]._actions.Contains(action))
						return _running[i];
			}
			return null;
		}

		public string Name { get; private set; }

		public bool Cyclic { get; set; }

		public ActionSession Session { get; private set; }

		/// <summary> The action (an OperationAction, say) that started this application inside its own one. </summary>
		public Action ParentApplicationAction { get; set; }

		/// <summary> The run is one database transaction on its thread, committed when it ends well, else rolled back. </summary>
		public bool IsNeedPushTransactionStack { get; set; }

		public bool IsTestProcess { get; set; }

		/// <summary> The next action begins on the thread pool instead of inside the finished action's event. </summary>
		public bool IsAsync { get; set; }

		/// <summary> The current action was reached by going back. </summary>
		public bool WasBackStepped { get; private set; }

		public Action CurrentAction { get; private set; }

		public ActionsApplicationState State
		{
			get { return _state; }
		}

		public bool Working
		{
			get { return _state == ActionsApplicationState.Working; }
		}

		/// <summary> Raised before each action begins; a handler may break the application. </summary>
		public event ActionFlowEventHandler Flow;

		public event ActionEventHandler Finished;

		/// <summary> Begins the first action. The thread is the one the run belongs to (its transaction). </summary>
		public void Start(Thread thread)
		{
			if (_actions.Count == 0)
			{
				OnAppFinished(new ActionEventArgs("", ApplicationState.Normal));
				return;
			}
			_thread = thread ?? Thread.CurrentThread;
			_state = ActionsApplicationState.Working;
			lock (_sync)
				_running.Add(this);
			if (IsNeedPushTransactionStack && _thread == Thread.CurrentThread)
			{
				SQLiteTransactionManager.Instance.RegisterTransactionContext(_thread.ManagedThreadId, true);
				SQLiteTransactionManager.Instance.BeginActionsApplicationTransaction(Guid.NewGuid().ToString());
				_transactionRegistered = true;
			}
			if (MainApp.IsDebug)
				MainApp.Debugger.OnApplicationStarted(this);
			GoTo(null, _actions[0]);
		}

		/// <summary> Ends the application with the state; the current action is left. </summary>
		public void Stop(ApplicationState state)
		{
			if (!Working)
				return;
			LeaveCurrent();
			OnAppFinished(new ActionEventArgs("", state));
		}

		/// <summary> Ends the application without raising Finished. </summary>
		public void StopSilent()
		{
			if (!Working)
				return;
			LeaveCurrent();
			EndRun(false);
		}

		public void AddAction(Action action, int index)
		{
			if (_actions.Contains(action))
				return;
			if (index < 0 || index > _actions.Count)
				index = _actions.Count;
			_actions.Insert(index, action);
		}

		/// <summary> Puts the new action in the old one's place; with restart a current old action is left and the new one begins. </summary>
		public void ReplaceAction(Action oldAction, Action newAction, bool restart)
		{
			int index = _actions.IndexOf(oldAction);
			if (index < 0)
				return;
			_actions[index] = newAction;
			if (CurrentAction != null && CurrentAction.Id == oldAction.Id && Working)
			{
				CurrentAction.Finished -= Action_Finished;
				if (restart)
				{
					oldAction.BeforeLeave();
					GoTo(CurrentAction, newAction);
				}
				else
				{
					CurrentAction = newAction;
					newAction.Finished += Action_Finished;
				}
			}
		}

		public void RemoveAction(Action action)
		{
			if (_actions.Contains(action))
				_actions.Remove(action);
		}

		private void GoTo(Action previous, Action next)
		{
			if (Flow != null)
			{
				var e = new ActionFlowEventArgs(previous, next, this);
				Flow(this, e);
				if (e.BreakApp)
				{
					OnAppFinished(new ActionEventArgs("", ApplicationState.LocalFinish));
					return;
				}
			}
			if (MainApp.IsDebug)
				MainApp.Debugger.OnFlow(Session, previous, next);
			if (!Working)
				return;
			_flowGuid = Guid.NewGuid();
			if (next is VisualAction)
				_flowVisualGuid = Guid.NewGuid();
			CurrentAction = next;
			Session["CurrentAction"] = next;
			next.Finished += Action_Finished;
			try
			{
				// A step's screen is built on the forms' thread (the steps go on on pool threads): under Mono a control made on
				// another thread gets its typed characters in that thread's message queue, which nothing reads.
				if (next is VisualAction)
					Alnotor.CompactForms.FormStack.Invoke(new ThreadStart(next.Begin));
				else
					next.Begin();
			}
			catch (Exception ex)
			{
				next.Finished -= Action_Finished;
				Log.Write(string.Format("Application '{0}', action '{1}'", Name, next), ex);
				OnAppFinished(new ActionEventArgs("", ApplicationState.InternalError));
			}
		}

		private void Action_Finished(object sender, ActionEventArgs e)
		{
			var action = sender as Action;
			if (action == null || !Working || action != CurrentAction)
				return;
			// A temporary finish lets the action go on working while the next one runs; else the action is left.
			if (!e.TemporaryFinish)
				LeaveCurrent();

			Action next;
			ApplicationState state = e.RequestingState;
			string nextName = e.NextActionName;
			bool back = e.BackWasPressed;
			if (state == ApplicationState.Normal && !back)
				next = FindNextAction(action, ref nextName, ref state);
			else
				next = null;

			if (back && state == ApplicationState.Normal)
			{
				if (_history.Count > 0)
				{
					next = _history.Pop();
					WasBackStepped = true;
				}
				else
					state = ApplicationState.BackFinish;
			}
			else if (next != null)
			{
				_history.Push(action);
				WasBackStepped = false;
			}

			if (next == null)
			{
				OnAppFinished(state == e.RequestingState ? e : new ActionEventArgs(nextName, state));
				return;
			}
			if (IsAsync)
				ThreadPool.QueueUserWorkItem(o => GoTo(action, next));
			else
				GoTo(action, next);
		}

		private Action FindNextAction(Action current, ref string name, ref ApplicationState state)
		{
			Action next = null;
			if (!string.IsNullOrEmpty(name))
			{
				if (name.StartsWith("up:"))
				{
					name = name.Substring(3);
					state = ApplicationState.LocalFinish;
					return null;
				}
				string keyword = name;
				name = "";
				if (string.Compare(keyword, "break", true) == 0 || string.Compare(keyword, "finishproc", true) == 0 || string.Compare(keyword, "endsub", true) == 0)
				{
					state = ApplicationState.LocalFinish;
					return null;
				}
				if (string.Compare(keyword, "cancel", true) == 0 || string.Compare(keyword, "back", true) == 0)
				{
					state = ApplicationState.BackFinish;
					return null;
				}
				if (string.Compare(keyword, "abort", true) == 0)
				{
					state = ApplicationState.Abort;
					return null;
				}
				if (string.Compare(keyword, "release", true) == 0)
				{
					state = ApplicationState.ReleaseDocument;
					return null;
				}
				if (string.Compare(keyword, "return", true) == 0)
				{
					state = ApplicationState.Finish;
					return null;
				}
				if (string.Compare(keyword, "continue", true) == 0)
					next = _actions[0];
				else
					next = _actions.FindByName(keyword);
			}
			if (next != null)
				return next;

			int index = _actions.IndexOf(current);
			if (index >= _actions.Count - 1)
				return Cyclic ? _actions[0] : null;
			return _actions[index + 1];
		}

		private void LeaveCurrent()
		{
			var action = CurrentAction;
			if (action == null)
				return;
			action.Finished -= Action_Finished;
			try
			{
				action.BeforeLeave();
			}
			catch (Exception ex)
			{
				Log.Write(string.Format("Application '{0}', leaving '{1}'", Name, action), ex);
			}
		}

		private void OnAppFinished(ActionEventArgs e)
		{
			var state = e.RequestingState;
			EndRun(!(state == ApplicationState.Normal || state == ApplicationState.LocalFinish || state == ApplicationState.BackFinish
				|| state == ApplicationState.DocumentFinish || state == ApplicationState.Finish));
			if (MainApp.IsDebug)
				MainApp.Debugger.OnApplicationFinished(this, e);
			if (Finished != null)
				Finished(this, e);
		}

		private void EndRun(bool rollback)
		{
			_state = ActionsApplicationState.Finished;
			lock (_sync)
				_running.Remove(this);
			if (_transactionRegistered)
			{
				_transactionRegistered = false;
				SQLiteTransactionManager.Instance.UnregisterTransactionContext(_thread.ManagedThreadId, true, rollback);
			}
		}

		public void Dispose()
		{
			if (Working)
				StopSilent();
			CurrentAction = null;
			_history.Clear();
			_state = ActionsApplicationState.Disposed;
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary> Renews FlowGuid, so the values cached for this step are read again (VisualUserAction, before it lays its screen out anew). </summary>
		public static void RefreshFlowGuid()
		{
			_flowGuid = Guid.NewGuid();
		}
	}
}
