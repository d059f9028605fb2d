namespace Alnotor.Warehouse.Compact
{
	using System.Threading;

	/// <summary>
	/// A group of the configuration's actions (written from its callers: IfAction's branches, the debugger's walk
	/// through nested actions and its current action, Action.IsTransactionNotch). Its actions run as a child
	/// application of the current one; the group then goes on to its direction, or to the action its actions named.
	/// </summary>
	public class GroupAction : Action, IActivity
	{
		private ActionCollection actions = new ActionCollection();
		private ActionsApplication app;

		public bool Cyclic { get; set; }

		public bool TransactionNotch { get; set; }

		public InheritableBool Fullscreen { get; set; }

		public ActionCollection Actions
		{
			get { return this.actions; }
		}

		/// <summary> The group's action that runs now (null when the group does not run). </summary>
		public Action CurrentAction
		{
			get { return this.app == null ? null : this.app.CurrentAction; }
		}

		public bool FullscreenValue
		{
			get { return this.Fullscreen == InheritableBool.True; }
		}

		ActionCollection IActivity.GetActionsForActivity(IActionWorkflow wf)
		{
			return this.actions;
		}

		public override void Begin()
		{
			base.Begin();
			if (this.actions.Count == 0)
			{
				OnFinished();
				return;
			}
			this.app = new ActionsApplication(ToString(), this.actions, Session, ActionsApplication.Current);
			this.app.ParentApplicationAction = this;
			this.app.Cyclic = this.Cyclic;
			this.app.Finished += app_Finished;
			this.app.Start(Thread.CurrentThread);
		}

		private void app_Finished(object sender, ActionEventArgs e)
		{
			this.app.Finished -= app_Finished;
			// Leaving the group normally goes on in the parent application; any other state is passed up.
			if (e.RequestingState == ApplicationState.Normal || e.RequestingState == ApplicationState.LocalFinish)
				OnFinished(string.IsNullOrEmpty(e.NextActionName) ? NextDirection : e.NextActionName);
			else
				OnFinished(e);
		}

		public override void BeforeLeave()
		{
			if (this.app != null)
				this.app.StopSilent();
			base.BeforeLeave();
		}

		protected override void DisposeInternalResources()
		{
			if (this.app != null)
				this.app.Dispose();
			this.app = null;
		}
	}
}
