using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Alnotor.Infrastructure;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Debugging;
using ClientRPC;
using ServerRPC;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The remote debugger of the model (055) over its TCP transport, as the designer's panel uses it: the handheld
    /// side (MainForDebugger.StartDebugger) hosts DebuggerService on its port; the panel connects and calls Connect,
    /// the handheld then calls the panel back on the panel's port (SocketRPC.PanelPort) with its notifications.
    /// </summary>
    public class DebuggerTests
    {
        // The panel's host: records the names of the calls the handheld makes (a GroupSend batch unpacked as the
        // panel unpacks it).
        class PanelRecorder : ITargetServer
        {
            public readonly List<string> Calls = new List<string>();

            public bool TryInvokeMember(string name, object[] argsOrig, out object result, List<int> OutParams, out string Error)
            {
                lock (Calls)
                {
                    if (name != "GroupSend")
                        Calls.Add(name);
                    else
                        using (var reader = new BinaryReader(new MemoryStream((byte[])argsOrig[0])))
                            while (reader.BaseStream.Position < reader.BaseStream.Length)
                            {
                                Calls.Add((string)WorkWhithVariant.GetObject(reader));
                                WorkWhithVariant.ReadArray(reader);
                            }
                }
                result = true;
                Error = null;
                return true;
            }
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        // A message whose sender closes the connection before its whole payload has come is an error, not a
        // payload padded with zeros.
        [Fact]
        public void MessageCutShortByItsSenderIsNotReadAsWhole()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var sender = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
                using (var receiver = listener.AcceptTcpClient())
                {
                    new TCPHeader(true, 10).Write(sender.GetStream());
                    sender.GetStream().Write(new byte[] { 1, 2, 3 }, 0, 3);
                    sender.Client.Shutdown(SocketShutdown.Send);
                    Assert.ThrowsAny<IOException>(() => TcpUtils.ReadData(receiver.GetStream()));
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void PanelConnectsToTheHandheldsDebuggerAndIsCalledBack()
        {
            var recorder = new PanelRecorder();
            var panel = new TCPConnector { Target = recorder };
            SocketRPC.PanelPort = FreePort();
            panel.Open(SocketRPC.PanelPort, 1);
            int handheldPort = FreePort();
            // The handheld has its database and configuration loaded.
            Main.AppInstance = new AppInstance { Name = "Debugger test" };
            if (Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader == null)
                Alnotor.DataCollection.DataAccess.SerializationContext.DefaultReader = new Alnotor.DataCollection.Xml.XmlSerializationReader(Path.GetTempPath());
            if (Alnotor.Warehouse.Environment.Instance == null)
                Alnotor.Warehouse.Environment.Instance = new Alnotor.Warehouse.Environment();
            MainForDebugger.StartDebugger(handheldPort, null);
            try
            {
                var handheld = new TCPClientConnector("127.0.0.1", handheldPort, true);
                // As the panel sends them: placeholders for the five out values.
                object[] connectArgs = { null, false, null, null, null };
                object result;
                Assert.True(BaseClient.TryInvokeMember(0, "Connect", connectArgs, out result, handheld));
                Assert.Equal(true, result);
                Assert.Equal(Main.AppInstance.Id, connectArgs[2]);
                Assert.Equal("Windows", connectArgs[4]);
                Assert.True(MainForDebugger.IsDebug);

                MainForDebugger.Debugger.OnWorkflowFinished();
                for (int i = 0; i < 100 && !recorder.Calls.Contains("WorkflowFinished"); i++)
                    Thread.Sleep(50);
                lock (recorder.Calls)
                    Assert.Contains("WorkflowFinished", recorder.Calls);

                Assert.True(BaseClient.TryInvokeMember(0, "Disconnect", new object[0], out result, handheld));
                Assert.Equal(true, result);
                Assert.False(MainForDebugger.Debugger.IsPanelConnected);
                handheld.Close();
            }
            finally
            {
                MainForDebugger.StopDebugger();
                panel.Close();
                Main.AppInstance = null;
            }
        }
    }
}
