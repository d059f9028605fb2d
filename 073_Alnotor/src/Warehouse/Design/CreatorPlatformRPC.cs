/*
 * Picks the debugger transport: the socket implementation when UseSocketPlatform is set, otherwise
 * the named-pipe WCF implementation.
 */
using Alnotor.Warehouse.Compact;
namespace Alnotor.Warehouse.Design
{
	public class CreatorPlatformRPC
	{
		public static bool UseSocketPlatform = false;
		public static bool MSSrerver = false;
		
		public static IPlatformRPC Create()
		{
            if (UseSocketPlatform)
            {
                return new SocketRPC();
            }
            return new WpfRpc();
		}

	}
}
