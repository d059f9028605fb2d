using System;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Enterprise.Tests
{
    public class RfidDriver1CTests
    {
        /// <summary>1C's call of an equipment driver method: the number by FindMethod, then CallAsFunc with the parameters.</summary>
        static object Call(_1C.ILanguageExtender driver, string method, object[] parameters)
        {
            int number = -1;
            driver.FindMethod(method, ref number);
            Assert.True(number >= 0, method);
            object result = null;
            Array args = parameters;
            driver.CallAsFunc(number, ref result, ref args);
            return result;
        }

        /// <summary>
        /// 1C's equipment library with the driver AddIn.Alnotor.RfidDriver_Impl (the reader plugged in is the library's virtual
        /// one): it looks for the local reader and takes its URL into the parameters table, tests it (the settings dialog's check), opens it, opens a reading
        /// session, receives the "RFID" event with a package id and reads that package as a tags table. Closing a reader that
        /// is not open fails, and GetLastError tells why.
        /// </summary>
        [Fact]
        public void FindsOpensAndReadsTheReaderForOneC()
        {
            var host = new OneCHost();
            var driver = (_1C.ILanguageExtender)OneCHost.CreateAddIn("AddIn.Alnotor.RfidDriver_Impl.dll", "AddIn.Alnotor.RfidDriver_Impl");
            ((_1C.IInitDone)driver).Init(host);
            ((AddIn.ICSharpComDriver1C)driver).SetLocale("eng");
            MelleVia.RfidReader.VirtualMode.Enabled = true;
            try
            {
                Assert.Equal(true, Call(driver, "DoAdditionalAction", new object[] { "SearchLocalReader" }));
                var parameters = new object[] { "" };
                Assert.Equal(true, Call(driver, "GetParameters", parameters));
                XElement url = XDocument.Parse((string)parameters[0]).Descendants("Parameter").First(p => ((string)p.Attribute("Name")).StartsWith("Url_"));
                Assert.Equal("virtual", (string)url.Attribute("DefaultValue"));

                var test = new object[] { "", "" };
                Assert.Equal(true, Call(driver, "DeviceTest", test));
                Assert.Contains("is ready for use", (string)test[0]);

                var open = new object[] { "" };
                Assert.Equal(true, Call(driver, "Open", open));
                string deviceId = (string)open[0];

                Assert.Equal(true, Call(driver, "OpenSessionRFID", new object[] { deviceId }));
                string[] package = null;
                for (int i = 0; i < 100 && package == null; i++)
                {
                    Thread.Sleep(100);
                    lock (host.Events) package = host.Events.FirstOrDefault(e => e[1] == "RFID");
                }
                Assert.NotNull(package);
                var tags = new object[] { deviceId, package[2], "" };
                Assert.Equal(true, Call(driver, "GetDataTagsRFID", tags));
                Assert.NotEmpty(XDocument.Parse((string)tags[2]).Root.Elements("Tag").Select(t => (string)t.Attribute("EPC")));
                Assert.Equal(true, Call(driver, "CloseSessionRFID", new object[] { deviceId }));
                Assert.Equal(true, Call(driver, "Close", new object[] { deviceId }));

                Assert.Equal(false, Call(driver, "Close", new object[] { deviceId }));
                var error = new object[] { "" };
                Assert.Equal(1, Call(driver, "GetLastError", error));
                Assert.Equal("Reader with ID = " + deviceId + " is not opened.", error[0]);
            }
            finally
            {
                MelleVia.RfidReader.VirtualMode.Enabled = false;
                ((_1C.IInitDone)driver).Done();
            }
        }
    }
}
