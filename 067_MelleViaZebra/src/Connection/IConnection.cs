/*
 * Contract for a disposable connection that connects with a password, sends raw bytes or text
 * lines, and raises OnReceivedData with a ReciviedArgs that carries the message.
 */
using System;

namespace MelleVia.Zebra.Connection
{
    public delegate void OnRecivied(ReciviedArgs message);

    /// <summary>
    /// Интерфейс соеденения.
    /// </summary>
    public interface IConnection : IDisposable
    {
        int Timeout { get; set; }

        bool IsConnected { get; }

        void ConnectWithPassword(string password);

        void Send(byte[] bytes);

        void SendStringLine(string command);

        event OnRecivied OnReceivedData;
    }
}
