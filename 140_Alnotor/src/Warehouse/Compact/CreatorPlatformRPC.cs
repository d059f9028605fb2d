/*
 * Picks the RPC transport: Create returns a new SocketRPC when the shared static UseSocketPlatform
 * flag is true, otherwise a new WpfRpc.
 */
namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Класс прослойка для создания WpfRpc или SocketRPC
    /// </summary>
    public class CreatorPlatformRPC
    {
        public static bool UseSocketPlatform=false;
        public static IPlatformRPC Create()
        {
            if (UseSocketPlatform)
            {
                return new SocketRPC();
            }
            else
            {
                return new WpfRpc();
            }
        }
    }
}
