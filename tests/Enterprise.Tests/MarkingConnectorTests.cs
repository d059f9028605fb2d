using System;
using System.Diagnostics;
using System.Threading;
using Alnotor.Collections;
using Alnotor.Connectivity;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.ISMP;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.ISMP.ISMPModel.Documents;
using Alnotor.Warehouse;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The marking connector add-in (017) read from the server's connectors book and called through its connectivity
    /// manager, against the marking-services stand-in: a document's status is asked for and parsed into a row; a
    /// participant the services cannot sign in gets the error back; a job that needs the licence is refused while no
    /// licence names the marking system.
    /// </summary>
    public class MarkingConnectorTests : IClassFixture<MarkingServerFixture>
    {
        readonly MarkingServerFixture _server;

        public MarkingConnectorTests(MarkingServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void DocumentStatusComesBackThroughTheConnector_AndAnUnlicensedDocumentIsRefused()
        {
            // A participant's document, sent with 078's client; its code was never issued, so the check refuses it.
            var ismp = new ISMPServiceBase { BaseUrl = _server.Url, CertificateThumb = _server.Thumbprint, DefaultPG = ProductGroup.shoes };
            string id = ismp.SendDocument(new DocumentCirculationIn
            {
                ParticipantInn = "7700000001", OwnerInn = "7700000001", ProducerInn = "7700000001",
                ProductionDate = new DateTime(2024, 5, 1), ProductionType = ProductionType.OWN_PRODUCTION,
                Products = new[] { new DocumentCirculationInProduct { UitCode = "0104601234567893215NotIssued", TNvedCode = "6403" } }
            });

            var connectors = (ConnectorCollection)SqlServerConnectorTests.ServerSerializerWithAddIns().Deserialize(
                "<ConnectorCollection count=\"2\"><MarcyroniaConnector id=\"marking\" enabled=\"True\" emulator=\"False\" " +
                "iSMPConnectionUrl=\"" + _server.Url + "\" iSMPCertificateThumb=\"" + _server.Thumbprint + "\" productGroup=\"shoes\" />" +
                "<MarcyroniaConnector id=\"stranger\" enabled=\"True\" emulator=\"False\" iSMPConnectionUrl=\"" + _server.Url + "\" " +
                "iSMPCertificateThumb=\"00112233445566778899AABBCCDDEEFF00112233\" productGroup=\"shoes\" /></ConnectorCollection>");
            var manager = new ConnectivityManager();
            manager.Connectors.Add(connectors.FindById("marking"));
            manager.Connectors.Add(connectors.FindById("stranger"));
            manager.InitializeAllConnectors(true);
            for (int i = 0; i < 100 && manager.Initializing; i++) Thread.Sleep(50);

            Func<InvokeResult> status = () => (InvokeResult)manager.InvokeMethod("marking:ПолучитьСтатусДокумента", new object[] { new InvokeArgs { ["DocId"] = id } });
            var sw = Stopwatch.StartNew();
            InvokeResult result = status();
            while ((string)((Row)result["DocInfo"])["DocumentStatus"] == "IN_PROGRESS" && sw.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(100);
                result = status();
            }
            Assert.True((bool)result.Result);
            var row = (Row)result["DocInfo"];
            Assert.Equal(id, row["Number"]);
            Assert.Equal("LP_INTRODUCE_GOODS", row["DocumentType"]);
            Assert.Equal("CHECKED_NOT_OK", row["DocumentStatus"]);

            // A participant whose certificate is not in the store cannot sign in: the signer's error comes back in the result.
            var stranger = (InvokeResult)manager.InvokeMethod("stranger:ПолучитьСтатусДокумента", new object[] { new InvokeArgs { ["DocId"] = id } });
            Assert.False((bool)stranger.Result);
            Assert.Equal("Сертификат с отпечатком 00112233445566778899AABBCCDDEEFF00112233 не найден среди личных сертификатов.", (string)stranger["Error"]);

            var refused = (InvokeResult)manager.InvokeMethod("marking:ВвестиВОборот", new object[] { new InvokeArgs { ["INN"] = "7700000001" } });
            Assert.False((bool)refused.Result);
            Assert.True(refused.IsDemo);

            // Releasing the temporary lines needs no licence: the core's success comes back to the caller.
            var released = (InvokeResult)manager.InvokeMethod("marking:УдалитьВременныеСтроки", new object[] { new InvokeArgs() });
            Assert.True((bool)released.Result);
            Assert.Null(released["Error"]);
        }
    }
}

namespace Enterprise.Tests
{
    /// <summary>
    /// The marking connector's signing-server address (uriSignService "Renvitix|" + address): the connector signs in
    /// to the True API through the signing server (the stand-in's --signer, holding a certificate that is in no local
    /// store), while the same connector without the address signs with the store's signer, which lacks it.
    /// </summary>
    public class MarkingSignServerTests
    {
        [Fact]
        public void ConnectorWithASigningServer_SignsInThroughIt()
        {
            // As the hosts do (and MarkingServerFixture): the client writes its HTTP trace beside the second log file.
            string logDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "marking-tests");
            System.IO.Directory.CreateDirectory(logDir);
            Alnotor.Log.SecondFilePath = System.IO.Path.Combine(logDir, "errors.log");
            string pfx = System.IO.Path.GetFullPath(System.IO.Path.Combine("Data", "marking", "marking-signer.pfx"));
            string thumbprint = new System.Security.Cryptography.X509Certificates.X509Certificate2(System.IO.File.ReadAllBytes(pfx), "test").Thumbprint;
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            var psi = new ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(ProgramRunner.OutDir, "MarkingServer.exe") + "\" --port " + port +
                " --participant " + thumbprint + " --signer \"" + pfx + "\" --signer-password test")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            using (var process = Process.Start(psi))
            {
                try
                {
                    string line = process.StandardOutput.ReadLine();
                    if (line == null || !line.StartsWith("listening "))
                        throw new InvalidOperationException("MarkingServer did not start: " + line + process.StandardError.ReadToEnd());
                    string url = "http://127.0.0.1:" + port;

                    var connectors = (ConnectorCollection)SqlServerConnectorTests.ServerSerializerWithAddIns().Deserialize(
                        "<ConnectorCollection count=\"2\"><MarcyroniaConnector id=\"remote\" enabled=\"True\" emulator=\"False\" " +
                        "iSMPConnectionUrl=\"" + url + "\" iSMPCertificateThumb=\"" + thumbprint + "\" uriSignService=\"Renvitix|" + url + "\" productGroup=\"shoes\" />" +
                        "<MarcyroniaConnector id=\"local\" enabled=\"True\" emulator=\"False\" iSMPConnectionUrl=\"" + url + "\" " +
                        "iSMPCertificateThumb=\"" + thumbprint + "\" productGroup=\"shoes\" /></ConnectorCollection>");
                    var manager = new ConnectivityManager();
                    manager.Connectors.Add(connectors.FindById("remote"));
                    manager.Connectors.Add(connectors.FindById("local"));
                    manager.InitializeAllConnectors(true);
                    // the sign-in goes through the signing server: a generous wait (30 s) for the initialization to end
                    for (int i = 0; i < 600 && manager.Initializing; i++) Thread.Sleep(50);

                    // Signed in: the True API answers on the document itself.
                    var remote = (InvokeResult)manager.InvokeMethod("remote:ПолучитьСтатусДокумента", new object[] { new InvokeArgs { ["DocId"] = "no-such-document" } });
                    Assert.False((bool)remote.Result);
                    Assert.Contains("Document not found: no-such-document", (string)remote["Error"]);

                    var local = (InvokeResult)manager.InvokeMethod("local:ПолучитьСтатусДокумента", new object[] { new InvokeArgs { ["DocId"] = "no-such-document" } });
                    Assert.False((bool)local.Result);
                    Assert.Equal("Сертификат с отпечатком " + thumbprint + " не найден среди личных сертификатов.", (string)local["Error"]);
                }
                finally
                {
                    process.StandardInput.Close();
                    if (!process.WaitForExit(10000))
                        process.Kill();
                }
            }
        }
    }
}
