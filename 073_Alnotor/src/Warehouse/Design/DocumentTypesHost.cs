namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The host of the document types, operations and their algorithms in the configuration tree of an
	/// EnvironmentHost (DcmtObjectManager's host). Written from its callers; so far the members they call.
	/// </summary>
	public partial class DocumentTypesHost : DesignHost
	{
		private EnvironmentHost environmentHost;

		public DocumentTypesHost(EnvironmentHost environmentHost)
			: base(environmentHost.TreeList)
		{
			this.environmentHost = environmentHost;
			ShareViews(environmentHost);
		}

		public EnvironmentHost EnvironmentHost
		{
			get { return environmentHost; }
		}

		/// <summary>The configuration's document types, operations and test operations (null without a configuration).</summary>
		public DocumentTypeCollection DocumentTypes
		{
			get { return environmentHost.Environment == null ? null : environmentHost.Environment.DocumentTypes; }
		}

		public OperationCollection Operations
		{
			get { return environmentHost.Environment == null ? null : environmentHost.Environment.Operations; }
		}

		public OperationCollection TestOperations
		{
			get { return environmentHost.Environment == null ? null : environmentHost.Environment.TestOperations; }
		}

		/// <summary>A change to a document type or an operation is a change to the configuration.</summary>
		protected override void OnChanged()
		{
			base.OnChanged();
			environmentHost.NotifyChanged(null);
		}

		/// <summary>The document type or operation whose algorithm holds the action, at any depth of its groups.</summary>
		public IActivity GetActivityByAction(Action action)
		{
			foreach (System.Collections.IEnumerable activities in new System.Collections.IEnumerable[] { DocumentTypes, Operations, TestOperations })
				if (activities != null)
					foreach (IActivity activity in activities)
						if (Holds(activity.Actions, action))
							return activity;
			return null;
		}

		private static bool Holds(ActionCollection actions, Action action)
		{
			foreach (Action item in actions)
				if (item == action || item is GroupAction && Holds(((GroupAction)item).Actions, action))
					return true;
			return false;
		}

		/// <summary>The connectors of the server's events the designer edits.</summary>
		public Alnotor.Connectivity.ConnectorCollection GetConnectors()
		{
			return environmentHost.ServerEvents.ConnectivityManager.Connectors;
		}
	}
}
