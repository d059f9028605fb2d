using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static Enterprise.Tests.MelleViaApiTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// 041's RFID label printing as the print processor drives it: the COM class found by its ProgId is called through
    /// PPInterface.ProcessJob with the job's ZPL. The printer is a spooler printer of the winspool stand-in (its driver
    /// names the model) whose settings, saved as the management tool saves them, point at a loopback TCP listener.
    /// The print processor runs in its own application domain: the library's plug-in lookup (MEF over its folder, out/)
    /// loads every assembly there, which must not reach the other tests. The printed label lands in the label base
    /// RFIDPrinterDB.db, which RFIDPrintingApi, the 1C add-in's reader, lists in the test's domain.
    /// </summary>
    public class RfidPrintingTests : IDisposable
    {
        readonly string store = Path.Combine(Path.GetTempPath(), "winspool-" + Guid.NewGuid().ToString("N"));
        readonly string printerName = "ZT411-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // One print processor domain for the run, not unloaded: Mono's unload of it crashed the test host now and then
        // (free(): invalid pointer in mono_domain_free).
        static readonly Lazy<PrintProcessorHost> PrintProcessor = new Lazy<PrintProcessorHost>(() => (PrintProcessorHost)AppDomain
            .CreateDomain("print processor", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory })
            .CreateInstanceAndUnwrap(typeof(PrintProcessorHost).Assembly.FullName, typeof(PrintProcessorHost).FullName));
        readonly PrintProcessorHost host = PrintProcessor.Value;

        public RfidPrintingTests()
        {
            Environment.SetEnvironmentVariable("WINSPOOL_STORE", store);
            Directory.CreateDirectory(Path.Combine(store, "printers"));
            File.WriteAllText(Path.Combine(store, "printers", printerName), "ZDesigner ZT411R-203dpi ZPL\nIP_127.0.0.1\n");
        }

        public void Dispose()
        {
            host.DeleteSettings(printerName);
            Directory.Delete(store, true);
        }

        /// <summary>Plays the print processor and the management tool in their application domain.</summary>
        public class PrintProcessorHost : MarshalByRefObject
        {
            readonly Assembly asm = Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, "MelleVia.Printing.dll"));

            public PrintProcessorHost()
            {
                // The spooler calls are 158's RawPrinterApi; its dllmap finds the winspool stand-in beside it, as in out/.
                Assembly spoolerApi = Assembly.Load(asm.GetReferencedAssemblies().Single(a => a.Name == "MelleVia.PrintProcessor.Util"));
                string spooler = Path.Combine(Path.GetDirectoryName(spoolerApi.Location), "libwinspool.so");
                var built = new FileInfo(Path.Combine(ProgramRunner.OutDir, "libwinspool.so"));
                if (!File.Exists(spooler) || File.GetLastWriteTimeUtc(spooler) < built.LastWriteTimeUtc)
                {
                    File.Delete(spooler);
                    built.CopyTo(spooler);
                }
            }

            public override object InitializeLifetimeService() => null;

            object New(string type) => Activator.CreateInstance(asm.GetType("MelleVia.Printing." + type));

            static void Set(object o, string name, object value) => o.GetType().GetProperty(name).SetValue(o, value);

            /// <summary>The printer's administrator settings: network address and the current label type.</summary>
            public void SaveSettings(string printerName, int port, string encodingSchemeId)
            {
                object labelType = New("LabelType");
                Set(labelType, "Id", "58x40");
                Set(labelType, "EncodingSchemeId", encodingSchemeId);
                object settings = New("RFIDPrinterSettings");
                Set(settings, "PrinterId", printerName);
                Set(settings, "IsNetwork", true);
                Set(settings, "Host", "127.0.0.1");
                Set(settings, "Port", port);
                ((IList)settings.GetType().GetProperty("LabelTypes").GetValue(settings)).Add(labelType);
                Set(settings, "CurrentLabelTypeId", "58x40");
                settings.GetType().GetMethod("SaveAdminSettings").Invoke(settings, new object[] { true });
            }

            public void DeleteSettings(string printerName)
            {
                File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "Alnotor", "RFIDPrinting", "printers", printerName + ".xml"));
            }

            /// <summary>As the print processor: creates the ProgId's class and calls it through PPInterface.</summary>
            public string ProcessJob(string zpl, string printerName)
            {
                Type helperType = asm.GetTypes().Single(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                    .Cast<ProgIdAttribute>().Any(p => p.Value == "MelleVia.Printing.PrintProcessorHelper"));
                object helper = Activator.CreateInstance(helperType);
                asm.GetType("MelleVia.Printing.PPInterface").GetMethod("ProcessJob")
                    .Invoke(helper, new object[] { zpl, "PC1", printerName, "user", "label.prn", 7L });
                return helperType.GetProperty("LastError").GetValue(helper).ToString();
            }
        }

        [Fact]
        public void ZplJobForZt411GoesToTheNetworkPrinter()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The label base's reader (the 1C add-in's RFIDPrintingApi) waits for the print side's announcement.
            WarehouseModelTests.PlaceSQLiteEngineBesideProvider();
            object api = Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, "MelleVia.Printing.dll"))
                .GetType("MelleVia.Printing.DataAccess.RFIDPrintingApi"));
            var announced = new ManualResetEvent(false);
            EventInfo ev = api.GetType().GetEvent("LabelsPrinted");
            Action set = () => announced.Set();
            ev.AddEventHandler(api, Expression.Lambda(ev.EventHandlerType, Expression.Invoke(Expression.Constant(set))).Compile());
            try
            {
                Task<string> received = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream(), Encoding.GetEncoding(1252)))
                        return reader.ReadToEnd();
                });
                host.SaveSettings(printerName, ((IPEndPoint)listener.LocalEndpoint).Port, "NOENCODING");

                const string zpl = "^XA^FO50,50^A0N,30^FDRFID 0001^FS^PQ1,0,1,Y^XZ";
                string error = host.ProcessJob(zpl, printerName);

                Assert.True(received.Wait(10000));
                Assert.Contains(zpl, received.Result);
                Assert.Equal("NoError", error);
                // The printed label's row is in the label base, its reader is told, lists it and marks it loaded.
                Assert.True(announced.WaitOne(5000));
                object[] notLoaded = { printerName, "label.prn", DateTime.MinValue, DateTime.MinValue, true };
                Call(api, "GetLabelsEx", notLoaded);
                Assert.Equal(1, Get(api, "LabelCount"));
                Call(api, "SetLabelLoadedToERP", Call(api, "GetLabelUid", 0));
                Call(api, "GetLabelsEx", notLoaded);
                Assert.Equal(0, Get(api, "LabelCount"));
            }
            finally
            {
                listener.Stop();
                Call(api, "Dispose");
            }
        }

        /// <summary>The printer model factory takes a Postek printer by its driver's name: a PPLE job goes to it.</summary>
        [Fact]
        public void PpleJobForPostekTx3rGoesToTheNetworkPrinter()
        {
            string postek = "TX3r-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            File.WriteAllText(Path.Combine(store, "printers", postek), "POSTEK TX3r\nIP_127.0.0.1\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Task<string> received = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream(), Encoding.GetEncoding(1252)))
                        return reader.ReadToEnd();
                });
                host.SaveSettings(postek, ((IPEndPoint)listener.LocalEndpoint).Port, "NOENCODING");

                const string pple = "N\r\nq464\r\nA50,50,0,3,1,1,N,\"RFID 0001\"\r\nW1\r\n";
                string error = host.ProcessJob(pple, postek);

                Assert.True(received.Wait(10000));
                Assert.Contains(pple, received.Result);
                Assert.Equal("NoError", error);
            }
            finally
            {
                listener.Stop();
                host.DeleteSettings(postek);
            }
        }

        /// <summary>
        /// The model factory takes a SATO printer by its printer name (the Zebra and Postek models go by their driver's):
        /// its SBPL job goes to the printer as the bytes it is, with no line end added.
        /// </summary>
        [Fact]
        public void SbplJobForSatoCl4nxGoesToTheNetworkPrinterAsItIs()
        {
            string sato = "SATO CL4NX " + Guid.NewGuid().ToString("N").Substring(0, 8);
            File.WriteAllText(Path.Combine(store, "printers", sato), "SATO CL4NX 305dpi\nIP_127.0.0.1\n");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Task<string> received = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream(), Encoding.GetEncoding(1252)))
                        return reader.ReadToEnd();
                });
                host.SaveSettings(sato, ((IPEndPoint)listener.LocalEndpoint).Port, "NOENCODING");

                const string sbpl = "\u001bA\u001bH0100\u001bV0100\u001bL0202\u001bSRFID 0001\u001bQ1\u001bZ";
                string error = host.ProcessJob(sbpl, sato);

                Assert.True(received.Wait(10000));
                Assert.Equal(sbpl, received.Result);
                Assert.Equal("NoError", error);
            }
            finally
            {
                listener.Stop();
                host.DeleteSettings(sato);
            }
        }

        /// <summary>RFID encoding needs the printer's licence with the scheme's keys: without one nothing reaches the printer.</summary>
        [Fact]
        public void RfidEncodingWithoutLicenceIsRefused()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                host.SaveSettings(printerName, ((IPEndPoint)listener.LocalEndpoint).Port, "HEXSTRING");

                string error = host.ProcessJob("^XA^FO50,50^BCN,80^FD0123456789^FS^PQ1,0,1,Y^XZ", printerName);

                Assert.Equal("EncodingError", error);
                Assert.False(listener.Pending());
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>A label's compressed graphic (^GF with :Z64: and its base64 data) gives the label image to encode from.</summary>
        [Fact]
        public void Z64GraphicGivesTheLabelImage()
        {
            MethodInfo encode = Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, "MelleVia.Printing.dll"))
                .GetType("ZPL_Parser.Utils").GetMethod("EncodeZ64");
            var image = (System.Drawing.Bitmap)encode.Invoke(null, new object[] { "^XA^PW16\r\n^LL2\r\n^FO0,0^GFA,4,4,2,:Z64:eJz7z8DwHwAE/wH/:1A2B\r\n^XZ" });

            Assert.NotNull(image);
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), image.GetPixel(0, 0).ToArgb());
            Assert.Equal(System.Drawing.Color.White.ToArgb(), image.GetPixel(0, 1).ToArgb());
        }

        /// <summary>A network printer set by its host name, not a numeric address, is reached.</summary>
        [Fact]
        public void RequestReachesPrinterSetByHostName()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                Task<string> received = Task.Run(() =>
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                        return reader.ReadToEnd();
                });
                object communicator = Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, "MelleVia.Printing.dll"))
                    .GetType("MelleVia.Printing.PrinterCommunicator"), "TX3r", null, true, "localhost", ((IPEndPoint)listener.LocalEndpoint).Port);

                communicator.GetType().GetMethod("SendRequestToPrinter").Invoke(communicator, new object[] { "~S,CHECK", false, (byte)1, 3000 });

                Assert.True(received.Wait(10000));
                Assert.Equal("~S,CHECK", received.Result);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
