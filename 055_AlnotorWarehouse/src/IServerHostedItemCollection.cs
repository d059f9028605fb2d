namespace Alnotor.Warehouse
{
	/// <summary>
	/// A collection whose items a server-hosted document looks up by their unique id.
	/// </summary>
	public interface IServerHostedItemCollection
	{
		IServerHostedItem FindByUid(string uid);
	}
}
