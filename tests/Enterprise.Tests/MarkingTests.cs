using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Alnotor.Marcyronia;
using Alnotor.Marcyronia.CryptoApiStandIn;
using Alnotor.Marcyronia.General.GeneralModel;
using Alnotor.Marcyronia.ISMP;
using Alnotor.Marcyronia.ISMP.ISMPModel;
using Alnotor.Marcyronia.ISMP.Security;
using Alnotor.Marcyronia.ISMP.ISMPModel.Documents;
using Alnotor.Marcyronia.SUZModelV2;
using Alnotor.Marcyronia.SUZModelV2.Order;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The marking-services stand-in, started as the README starts it: mono out/MarkingServer.exe --port N, knowing the
    /// participant (--participant, its certificate's thumbprint) and the tests' SUZ connections (--connection); and the
    /// participant's test certificate with its key in the personal store, where the client's signer finds it.
    /// </summary>
    public sealed class MarkingServerFixture : IDisposable
    {
        readonly Process _process;
        public readonly string Url;
        public readonly string Thumbprint;

        public MarkingServerFixture()
        {
            // As the hosts do: the client writes its HTTP trace beside the second log file.
            string logDir = Path.Combine(Path.GetTempPath(), "marking-tests");
            Directory.CreateDirectory(logDir);
            Alnotor.Log.SecondFilePath = Path.Combine(logDir, "errors.log");
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Thumbprint = TestCertificates.Register(File.ReadAllBytes(Path.Combine("Data", "marking", "marking-signer.pfx")), "test");
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutDir, "MarkingServer.exe") + "\" --port " + port +
                " --participant " + Thumbprint + " --connection order-conn --connection doc-conn --connection refused-conn")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            _process = Process.Start(psi);
            string line = _process.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("listening "))
                throw new InvalidOperationException("MarkingServer did not start: " + line + _process.StandardError.ReadToEnd());
            ProgramRunner.Drain(_process);
            Url = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            TestCertificates.Remove(Thumbprint);
            _process.StandardInput.Close();
            if (!_process.WaitForExit(10000))
                _process.Kill();
            _process.Dispose();
        }
    }

    public class MarkingTests : IClassFixture<MarkingServerFixture>
    {
        const string Gtin = "04601234567893";
        readonly MarkingServerFixture _server;
        static readonly ISMPCryptoAPISecurity Signer = new ISMPCryptoAPISecurity();

        public MarkingTests(MarkingServerFixture server)
        {
            _server = server;
        }

        ISMPServiceBase Ismp()
        {
            return new ISMPServiceBase { BaseUrl = _server.Url, CertificateThumb = _server.Thumbprint, SignService = Signer, DefaultPG = ProductGroup.shoes };
        }

        SUZServiceV2 Suz(string connectionId)
        {
            return new SUZServiceV2(_server.Url)
            {
                AuthUrl = _server.Url + "/api/v3",
                ConnectionId = connectionId,
                CertificateThumb = _server.Thumbprint,
                ProductGroup = "shoes",
                SignService = Signer
            };
        }

        static T WaitFor<T>(Func<T> read, Func<T, bool> done)
        {
            var sw = Stopwatch.StartNew();
            T value = read();
            while (!done(value) && sw.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(100);
                value = read();
            }
            return value;
        }

        // Orders codes in SUZ and takes them once the pool is ready.
        static (string OrderId, List<string> Codes) OrderCodes(SUZServiceV2 suz, int quantity, int take)
        {
            var order = new Order
            {
                Products = new List<OrderProduct>
                {
                    new OrderProduct { Gtin = Gtin, Quantity = quantity, SerialNumberType = SerialNumberTypeEnum.OPERATOR, TemplateId = 1 }
                }
            };
            string orderId = suz.SendOrder(order).OrderId;
            var status = WaitFor(() => suz.GetICArrayStatus(orderId, Gtin), s => s.Status != ICStatusEnum.NOT_APPROVED);
            Assert.Equal(ICStatusEnum.READY, status.Status);
            return (orderId, suz.GetICFromOrder(orderId, Gtin, take));
        }

        [Fact]
        public void SuzOrder_StatusAndIssuedCodes()
        {
            var suz = Suz("order-conn");
            var (orderId, codes) = OrderCodes(suz, 3, 2);

            Assert.Equal(2, codes.Count);
            Assert.All(codes, c => Assert.StartsWith("01" + Gtin + "21", c));
            Assert.Equal(2, codes.Distinct().Count());
            ICStatusResponse status = suz.GetICArrayStatus(orderId, Gtin);
            Assert.Equal(3, status.Quantity);
            Assert.Equal(1, status.Left);
        }

        [Fact]
        public void SendDocument_IsCheckedAndIntroducesTheCodes()
        {
            var codes = OrderCodes(Suz("doc-conn"), 2, 2).Codes;
            var ismp = Ismp();
            var doc = new DocumentCirculationIn
            {
                ParticipantInn = "7700000001",
                OwnerInn = "7700000001",
                ProducerInn = "7700000001",
                ProductionDate = new DateTime(2024, 5, 1),
                ProductionType = ProductionType.OWN_PRODUCTION,
                Products = codes.Select(c => new DocumentCirculationInProduct { UitCode = c, TNvedCode = "6403" }).ToArray()
            };

            string id = ismp.SendDocument(doc, ProductGroup.shoes);
            var result = WaitFor(() => ismp.GetDocument(id), d => d.DocumentStatus != DocumentStatus.IN_PROGRESS);

            Assert.Equal(DocumentStatus.CHECKED_OK, result.DocumentStatus);
            Assert.Equal(DocumentType.LP_INTRODUCE_GOODS, result.DocumentType);
            var cis = ismp.GetCIS(codes[1]);
            Assert.Equal(Alnotor.Marcyronia.ISMP.ISMPModel.CISStatus.INTRODUCED, cis.Status);
            Assert.Equal("7700000001", cis.OwnerInn);

            // A certificate of no participant the services know (in the store, as AddInCydaLixTests leaves it): refused.
            string stranger = TestCertificates.Register(File.ReadAllBytes(Path.Combine("Data", "kiz", "kiz-signer.pfx")), "test");
            var refused = Assert.Throws<MarcyroniaException>(() =>
                new ISMPServiceBase { BaseUrl = _server.Url, CertificateThumb = stranger, SignService = Signer, DefaultPG = ProductGroup.shoes }.GetCIS(codes[1]));
            Assert.Contains("Certificate doesn't exist", refused.Message);
        }

        [Fact]
        public void GetCIS_FindsACodeWhoseSerialHasReservedCharacters()
        {
            var suz = Suz("order-conn");
            var order = new Order
            {
                Products = new List<OrderProduct>
                {
                    new OrderProduct { Gtin = Gtin, Quantity = 1, SerialNumberType = SerialNumberTypeEnum.SELF_MADE, SerialNumbers = new List<string> { "Ab+c&d=e%f" }, TemplateId = 1 }
                }
            };
            string orderId = suz.SendOrder(order).OrderId;
            WaitFor(() => suz.GetICArrayStatus(orderId, Gtin), s => s.Status != ICStatusEnum.NOT_APPROVED);
            string code = suz.GetICFromOrder(orderId, Gtin, 1).Single();

            Assert.Equal(code, Ismp().GetCIS(code).CIS);
        }

        [Fact]
        public void RefusedToken_IsResetAndRenewed()
        {
            var suz = Suz("refused-conn");
            TokenStorage.SetTokenFor(suz.AuthUrl, suz.ConnectionId, "not-issued-by-the-server");

            var (orderId, codes) = OrderCodes(suz, 1, 1);

            Assert.Single(codes);
            string token = TokenStorage.GetToken(suz.AuthUrl, suz.ConnectionId);
            Assert.False(string.IsNullOrEmpty(token));
            Assert.NotEqual("not-issued-by-the-server", token);

            // A connection id the services never issued: the sign-in is refused.
            var unknown = Assert.Throws<SUZException>(() => OrderCodes(Suz("unknown-conn"), 1, 1));
            Assert.Contains("Connection unknown-conn is not registered", unknown.Message);
        }

        [Fact]
        public void SignInToken_KeepsItsUrlSafeTextAfterItsClaimsAreRead()
        {
            string Url64(string json) => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(json)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            long exp = (long)(DateTime.UtcNow.AddHours(10) - new DateTime(1970, 1, 1)).TotalSeconds;
            string token = Url64("{\"alg\":\"GOST3410\"}") + "." + Url64("{\"exp\":" + exp + ",\"full_name\":\"~~~???>>>\"}") + ".c2ln_bmF0dXJl-";
            Assert.True(token.IndexOf('-') >= 0 && token.IndexOf('_') >= 0);
            var response = Newtonsoft.Json.JsonConvert.DeserializeObject<Alnotor.Marcyronia.ISMP.ISMPModel.Auth.TokenResponse>("{\"token\":\"" + token + "\"}");

            Assert.True(response.IsEnable);
            Assert.Equal(exp, response.GetJwtToken().Expired);
            Assert.Equal(token, response.EncodedTokenBase64);
        }

        [Fact]
        public void GS1ProductCard_KeepsItsTnVedCode()
        {
            var product = Newtonsoft.Json.JsonConvert.DeserializeObject<Alnotor.Marcyronia.ISMP.ISMPModel.GS1Product.GS1Product>(
                "{\"id\":1,\"gtin\":\"" + Gtin + "\",\"tnVedCode\":\"6403990000\"}");

            Assert.Equal<object>("6403990000", product.TnVedCode);
        }
    }
}
