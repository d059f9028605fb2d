using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 041's RFID label printing as the print processor drives it: the COM class found by its ProgId is called through
    /// PPInterface.ProcessJob with the job's ZPL. The printer is a spooler printer of the winspool stand-in (its driver
    /// names the model) whose settings, saved as the management tool saves them, point at a loopback TCP listener.
    /// </summary>
    public class RfidPrintingTests : IDisposable
    {
        readonly string store = Path.Combine(Path.GetTempPath(), "winspool-" + Guid.NewGuid().ToString("N"));
        readonly string printerName = "ZT411-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly Assembly asm = Assembly.LoadFrom(Path.Combine(ProgramRunner.OutDir, "MelleVia.Printing.dll"));
        string settingsFile;

        public RfidPrintingTests()
        {
            // The spooler calls are 158's RawPrinterApi; the test host may run a shadow copy of it, and its dllmap finds
            // the winspool stand-in beside that copy, as it sits beside the programs in out/.
            Assembly spoolerApi = Assembly.Load(asm.GetReferencedAssemblies().Single(a => a.Name == "MelleVia.PrintProcessor.Util"));
            string spooler = Path.Combine(Path.GetDirectoryName(spoolerApi.Location), "libwinspool.so");
            if (!File.Exists(spooler)) File.Copy(Path.Combine(ProgramRunner.OutDir, "libwinspool.so"), spooler);
            Environment.SetEnvironmentVariable("WINSPOOL_STORE", store);
            Directory.CreateDirectory(Path.Combine(store, "printers"));
            File.WriteAllText(Path.Combine(store, "printers", printerName), "ZDesigner ZT411R-203dpi ZPL\nIP_127.0.0.1\n");
        }

        public void Dispose()
        {
            Directory.Delete(store, true);
            if (settingsFile != null && File.Exists(settingsFile)) File.Delete(settingsFile);
        }

        object New(string type) => Activator.CreateInstance(asm.GetType("MelleVia.Printing." + type));

        static void Set(object o, string name, object value) => o.GetType().GetProperty(name).SetValue(o, value);

        /// <summary>The printer's administrator settings: network address and the current label type.</summary>
        void SaveSettings(int port, string encodingSchemeId)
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
            settingsFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Alnotor", "RFIDPrinting", "printers", printerName + ".xml");
        }

        /// <summary>As the print processor: creates the ProgId's class and calls it through PPInterface.</summary>
        object ProcessJob(string zpl)
        {
            Type helperType = asm.GetTypes().Single(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                .Cast<ProgIdAttribute>().Any(p => p.Value == "MelleVia.Printing.PrintProcessorHelper"));
            object helper = Activator.CreateInstance(helperType);
            asm.GetType("MelleVia.Printing.PPInterface").GetMethod("ProcessJob")
                .Invoke(helper, new object[] { zpl, "PC1", printerName, "user", "label.prn", 7L });
            return helperType.GetProperty("LastError").GetValue(helper);
        }

        [Fact]
        public void ZplJobForZt411GoesToTheNetworkPrinter()
        {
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
                SaveSettings(((IPEndPoint)listener.LocalEndpoint).Port, "NOENCODING");

                const string zpl = "^XA^FO50,50^A0N,30^FDRFID 0001^FS^PQ1,0,1,Y^XZ";
                object error = ProcessJob(zpl);

                Assert.True(received.Wait(10000));
                Assert.Contains(zpl, received.Result);
                Assert.Equal("NoError", error.ToString());
            }
            finally
            {
                listener.Stop();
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
                SaveSettings(((IPEndPoint)listener.LocalEndpoint).Port, "HEXSTRING");

                object error = ProcessJob("^XA^FO50,50^BCN,80^FD0123456789^FS^PQ1,0,1,Y^XZ");

                Assert.Equal("EncodingError", error.ToString());
                Assert.False(listener.Pending());
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
