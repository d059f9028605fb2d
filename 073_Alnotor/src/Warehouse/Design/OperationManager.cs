namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The manager of an operation's node in the configuration tree. Written from its callers; so far the
	/// members they call.
	/// </summary>
	public class OperationManager : ActivityManager
	{
		private readonly string loadedName;

		public OperationManager(Operation operation, DocumentTypesHost host)
			: base(operation, host)
		{
			loadedName = operation.Name;
		}

		public Operation Operation
		{
			get { return (Operation)Object; }
		}

		public override string GetDisplayText()
		{
			return Operation.Name;
		}

		public override bool IsNameChanged
		{
			get { return Operation.Name != loadedName; }
		}

		/// <summary>An operation's branches: its parameters, its return values and its algorithm.</summary>
		public override IObjectManager[] CreateChildManagers()
		{
			return new IObjectManager[]
			{
				new ParametersManager(Operation.Parameters, Host),
				new ReturnsManager(Operation.Returns, Host),
				new ActionMainManager(Operation.Actions, Host)
			};
		}

		/// <summary>The operations the handheld starts by their names (FinderUnusedOperation's list).</summary>
		public static bool IsPredefinedOperation(string name)
		{
			return FinderUnusedOperation.IsPredefinedOperation(new Operation { Name = name });
		}

		public bool IsPredefined
		{
			get { return FinderUnusedOperation.IsPredefinedOperation(Operation); }
		}
	}
}
