/*
 * Delegate signatures for connect, disconnect and receive notifications, each returning bool.
 */
namespace Alnotor.Communication
{
    public delegate bool OnConnectCallback();
    public delegate bool OnDisconnectCallback();
    public delegate bool OnReceiveCallback(object obj);
}
