using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ServerRPC
{
    /// <summary>
    /// The host side of the debugger's RPC (the handheld's DebuggerService on its port, the panel's callbacks on
    /// its own): listens on a TCP port and answers each call of a connected client with its Target. A message is a
    /// TCPHeader and its payload (TCPData). A call's payload: the CallMethod byte, the method name and the argument array
    /// (WorkWhithVariant); the answer's: the target's success flag, result and error text, then the indexes and
    /// values of the out arguments. A connection stays open for further calls while the header asks to keep it.
    /// Written from its callers (055's and 073's SocketRPC).
    /// </summary>
    public class TCPConnector
    {
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private volatile bool closed;

        public ITargetServer Target { get; set; }

        /// <summary>
        /// The address of the client connected last (the panel, which the handheld then calls back).
        /// </summary>
        public string CurrentClientIpAdress { get; private set; }

        public void Open(int port, int backlog)
        {
            listener = new TcpListener(IPAddress.Any, port);
            listener.Start(backlog);
            new Thread(Accept) { IsBackground = true, Name = "TCPConnector " + port }.Start();
        }

        public void Close()
        {
            closed = true;
            if (listener != null)
                listener.Stop();
            lock (clients)
            {
                foreach (TcpClient client in clients)
                    client.Close();
                clients.Clear();
            }
        }

        private void Accept()
        {
            while (!closed)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                    clients.Add(client);
                CurrentClientIpAdress = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                new Thread(() => Serve(client)) { IsBackground = true, Name = "TCPConnector client" }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                while (!closed)
                {
                    TCPData data = TcpUtils.ReadData(stream);
                    if (!data.Header.Valid)
                        break;
                    byte[] answer = Answer(data.Payload);
                    if (answer == null)
                        break;
                    new TCPHeader(data.Header.KeepConnection, answer.Length).Write(stream);
                    stream.Write(answer, 0, answer.Length);
                    if (!data.Header.KeepConnection)
                        break;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
            {
            }
            finally
            {
                lock (clients)
                    clients.Remove(client);
                client.Close();
            }
        }

        /// <summary>
        /// Null for a client that closes the connection (CloseServer).
        /// </summary>
        private byte[] Answer(MemoryStream call)
        {
            var reader = new BinaryReader(call);
            if ((CallMethod)reader.ReadByte() != CallMethod.CallFunc)
                return null;
            string name = (string)WorkWhithVariant.GetObject(reader);
            object[] args = (object[])WorkWhithVariant.ReadArray(reader);

            object result = null;
            string error;
            var outParams = new List<int>();
            bool success;
            try
            {
                success = Target.TryInvokeMember(name, args, out result, outParams, out error);
            }
            catch (Exception ex)
            {
                success = false;
                error = ex.ToString();
            }

            var answer = new MemoryStream();
            var writer = new BinaryWriter(answer);
            writer.Write(success);
            WorkWhithVariant.WriteObject(result, writer);
            WorkWhithVariant.WriteObject(error, writer);
            writer.Write(outParams.Count);
            foreach (int index in outParams)
            {
                writer.Write(index);
                WorkWhithVariant.WriteObject(args[index], writer);
            }
            return answer.ToArray();
        }
    }
}
