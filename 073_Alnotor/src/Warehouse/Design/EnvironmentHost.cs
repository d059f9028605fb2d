using DevExpress.XtraTreeList;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The host of the configuration tree that EnvironmentControl creates over its tree list: the configuration
	/// (Environment) it edits. Written from its callers; so far the members the built files call (Clipboard
	/// checks the configuration a copy came from against Environment.Id unless AdvancedEditMode is on).
	/// </summary>
	public class EnvironmentHost : DesignHost
	{
		private Alnotor.Warehouse.Environment environment;

		public EnvironmentHost(TreeList treeList)
			: base(treeList)
		{
		}

		public Alnotor.Warehouse.Environment Environment
		{
			get { return environment; }
		}

		/// <summary>
		/// Nothing in the parts sets it: the designer edits in the ordinary mode.
		/// </summary>
		public bool AdvancedEditMode { get; set; }

		public void SetEnvironment(Alnotor.Warehouse.Environment environment)
		{
			this.environment = environment;
		}
	}
}
