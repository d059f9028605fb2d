using DevExpress.XtraTreeList;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The base of the designer's hosts (EnvironmentHost for the configuration tree, DocumentTypesHost for a
	/// document type's editor): the tree list the host shows its objects in. Written from its callers; so far the
	/// members the built files call.
	/// </summary>
	public abstract class DesignHost
	{
		private TreeList treeList;

		protected DesignHost(TreeList treeList)
		{
			this.treeList = treeList;
		}

		public TreeList TreeList
		{
			get { return treeList; }
		}
	}
}
