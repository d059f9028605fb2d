/*
 * Plain mutable holder pairing an action collection with a workflow and an in-use flag; each
 * setter stores its value as given, without checks.
 */
namespace Alnotor.Warehouse.Compact
{
	internal class ActionCollectionStorageNode
	{
		public ActionCollection Actions
		{
			get
			{
				return _actions;
			}
			set
			{
				_actions = value;
			}
		}

		public IActionWorkflow Workflow
		{
			get
			{
				return _workflow;
			}
			set
			{
				_workflow = value;
			}
		}

		/// <summary>
		/// Starts false, and only this setter changes it; setting it leaves Actions and Workflow
		/// untouched.
		/// </summary>
		public bool InUse
		{
			get
			{
				return _inUse;
			}
			set
			{
				_inUse = value;
			}
		}

		private ActionCollection _actions;
		private IActionWorkflow _workflow;
		private bool _inUse;
	}
}
