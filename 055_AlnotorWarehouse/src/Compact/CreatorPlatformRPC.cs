/*
 * Creates the platform RPC object, which is always a new SocketRPC.
 */
namespace Alnotor.Warehouse.Compact
{
    public class CreatorPlatformRPC
    {
        public static bool UseSocketPlatform = false;

        public static IPlatformRPC Create()
        {
            return new SocketRPC();
        }
    }
}
