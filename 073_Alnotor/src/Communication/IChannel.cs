/*
 * Contract for a connectable chain node that sends objects, raises connect and disconnect events,
 * and binds message commands to callbacks.
 */
using System;

using Alnotor.Network;

namespace Alnotor.Communication
{
	public interface IChannel: INode, IEquatable<INode>
	{
    event Alnotor.Communication.OnConnectCallback OnConnect;
    event Alnotor.Communication.OnDisconnectCallback OnDisconnect;
    
    bool IsConnected { get; }
		bool Send(object obj);
		bool Activate(bool fAsync);
		bool Deactivate();

		bool RegisterMessage(MessageCommand msgCmd, MessageCallback msgCallback);
		bool UnregisterMessage(MessageCommand msgCmd, MessageCallback msgCallback);
	}
}
