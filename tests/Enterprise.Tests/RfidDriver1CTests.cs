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
        /// 1C's equipment library with the driver AddIn.Alnotor.RfidDriver_Impl and an ISBC reader (037's driver over the GRreader
        /// stand-in, no reader licence): the search for a local reader finds a stand-in's reader; the reader's URL set as
        /// the parameter the parameters table names, the settings dialog's test reports the reader working in DEMO mode; then
        /// 1C opens it, opens a reading session, receives the "RFID" event with a package id and reads that package as a tags
        /// table.
        /// </summary>
        [Fact]
        public void TestsOpensAndReadsAnUnlicensedReaderForOneC()
        {
            var host = new OneCHost();
            var driver = (_1C.ILanguageExtender)OneCHost.CreateAddIn("AddIn.Alnotor.RfidDriver_Impl.dll", "AddIn.Alnotor.RfidDriver_Impl");
            ((_1C.IInitDone)driver).Init(host);
            ((AddIn.ICSharpComDriver1C)driver).SetLocale("eng");
            lock (GRreader.UHFreader.Field)
            {
                GRreader.UHFreader.Field.Clear();
                GRreader.UHFreader.Field.Add(new GRreader.FieldTag("30351930644B50C0000003E9", "E2801105200074AB12340000"));
            }
            try
            {
                // The search for a local reader finds one of the reader plug-ins' stand-ins (a USB/network reader they play).
                Assert.Equal(true, Call(driver, "DoAdditionalAction", new object[] { "SearchLocalReader" }));

                // The user enters the reader's URL in the parameters table instead.
                var parameters = new object[] { "" };
                Assert.Equal(true, Call(driver, "GetParameters", parameters));
                XElement url = XDocument.Parse((string)parameters[0]).Descendants("Parameter").First(p => ((string)p.Attribute("Name")).StartsWith("Url_"));
                Assert.Equal(true, Call(driver, "SetParameter", new object[] { (string)url.Attribute("Name"), "ISBC:SLR1104:COM3" }));

                var test = new object[] { "", "" };
                Assert.Equal(true, Call(driver, "DeviceTest", test));
                Assert.Equal("Reader ISBC SLR1104 (code: SLR1104-000001) is ready for use. It hasn't lisence, work in DEMO mode.", test[0]);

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
            }
            finally
            {
                ((_1C.IInitDone)driver).Done();
            }
        }
    }
}
