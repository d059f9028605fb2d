/*
 * Contract for the byte-level node of a chain: it connects, reports connection changes and sends
 * bytes.
 */
using System;

namespace Alnotor.Communication
{
	public interface ITransport : INode, IEquatable<INode>
	{
    event Alnotor.Communication.OnConnectCallback OnConnect;
    event Alnotor.Communication.OnDisconnectCallback OnDisconnect;

		bool IsConnected { get; }
		bool Activate(bool fAsync);
		/// <summary>
		/// index and count pick the slice of arr to send.
		/// </summary>
		bool Send(byte[] arr, int index, int count);
		bool Deactivate();
	}
}
