/*
 * Exposes a channel's name and listening port as read-only properties.
 */
namespace Alnotor.DataCollection.Remoting
{
	public interface IChannel
	{
		string Name
		{
			get;
		}
		int Port
		{
			get;
		}
	}
}
