using System;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using ServerRPC;

namespace ClientRPC
{
    /// <summary>
    /// Base of the generated client invokers (DebuggerServiceClientClientInvoker): calls a member of the host's
    /// target by name over the connector; the out values the host returns are written back into the argument array.
    /// A call that fails on the connection closes it and reports false. Written from its callers (055's and 073's
    /// invokers, AsyncMessager).
    /// </summary>
    public class BaseClient
    {
        public BaseClient(TCPClientConnector Connector)
        {
            this.Connector = Connector;
        }

        public TCPClientConnector Connector { get; private set; }

        public void Close()
        {
            Connector.Close();
        }

        /// <summary>
        /// typeCall is the kind of member (0, a function, the only kind called here).
        /// </summary>
        public static bool TryInvokeMember(int typeCall, string name, object[] args, out object result, TCPClientConnector connector)
        {
            result = null;
            var call = new MemoryStream();
            var writer = new BinaryWriter(call);
            writer.Write((byte)CallMethod.CallFunc);
            WorkWhithVariant.WriteObject(name, writer);
            WorkWhithVariant.WriteArray(args ?? new object[0], writer);

            MemoryStream answer;
            try
            {
                answer = connector.Call(call.ToArray());
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException)
            {
                Alnotor.Log.Write("RPC call " + name + " failed", ex);
                connector.Close();
                return false;
            }

            var reader = new BinaryReader(answer);
            bool success = reader.ReadBoolean();
            result = WorkWhithVariant.GetObject(reader);
            string error = (string)WorkWhithVariant.GetObject(reader);
            for (int count = reader.ReadInt32(); count > 0; count--)
            {
                int index = reader.ReadInt32();
                args[index] = WorkWhithVariant.GetObject(reader);
            }
            if (error != null)
                Alnotor.Log.Write("RPC call " + name + ": " + error);
            return success;
        }

        /// <summary>
        /// The arguments packed as a call writes them (WorkWhithVariant's array), for the panel's SendMessage.
        /// </summary>
        public static byte[] GetArgsData(object[] args)
        {
            var writer = new BinaryWriter(new MemoryStream());
            WorkWhithVariant.WriteArray(args ?? new object[0], writer);
            return ((MemoryStream)writer.BaseStream).ToArray();
        }

        public static Task<bool> TryInvokeMemberAsync(int typeCall, string name, object[] args, TCPClientConnector connector)
        {
            return Task.Run(() =>
            {
                object result;
                return TryInvokeMember(typeCall, name, args, out result, connector);
            });
        }
    }
}
