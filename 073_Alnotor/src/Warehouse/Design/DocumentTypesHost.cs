namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// The host of the document types, operations and their algorithms in the configuration tree of an
	/// EnvironmentHost (DcmtObjectManager's host). Written from its callers; so far the members they call.
	/// </summary>
	public class DocumentTypesHost : DesignHost
	{
		private EnvironmentHost environmentHost;

		public DocumentTypesHost(EnvironmentHost environmentHost)
			: base(environmentHost.TreeList)
		{
			this.environmentHost = environmentHost;
		}

		public EnvironmentHost EnvironmentHost
		{
			get { return environmentHost; }
		}
	}
}
