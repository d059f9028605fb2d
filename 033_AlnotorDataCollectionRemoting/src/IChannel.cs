namespace Alnotor.DataCollection.Remoting
{
	/// <summary>
	/// Provides the basic functionality for creating a remoting channel.
	/// </summary>
	public interface IChannel
	{
		/// <summary>
		/// Gets the name of created channel.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets the port number where incoming requests are pointing to.
		/// </summary>
		int Port { get; }

	}


}
