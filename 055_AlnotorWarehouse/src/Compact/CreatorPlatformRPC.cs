using System;
namespace Alnotor.Warehouse.Compact
{
    public class CreatorPlatformRPC
    {
        public static bool UseSocketPlatform = false;

        public static IPlatformRPC Create()
        {
            // The socket transport (SocketRPC over ServerRPC.TCPConnector and ClientRPC.TCPClientConnector)
            // is not in the code, so the remote debugger cannot be hosted.
            throw new NotSupportedException("The remote debugger's socket transport is not available.");
        }
    }
}
