using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace Enterprise.Tests
{
    [Collection("UHFAPP reader")] // the UHFAPP stand-in's one reader and field, shared with MelleViaDriverTests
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

        /// <summary>
        /// 1C's driver on a Dorvator reader (035's driver over the UHFAPP stand-in), TID reading on as the parameters table has
        /// it: each of three tags reaches 1C with its own TID. Unlicensed, a tag may come as a demo tag (without id or TID) for
        /// a whole reading session, so sessions are opened until each tag has come as itself.
        /// </summary>
        [Fact]
        public void DorvatorReaderGivesOneCEachTagWithItsTid()
        {
            var placed = new Dictionary<string, string> {
                { "3035A7F21C0E4D8000000B22", "E2801105200074AB12340000" },
                { "3035A7F21C0E4D8000000B23", "E2801105200074AB12350000" },
                { "3035A7F21C0E4D8000000B24", "E2801105200074AB12360000" } };
            var read = new Dictionary<string, string>();
            var host = new OneCHost();
            var driver = (_1C.ILanguageExtender)OneCHost.CreateAddIn("AddIn.Alnotor.RfidDriver_Impl.dll", "AddIn.Alnotor.RfidDriver_Impl");
            ((_1C.IInitDone)driver).Init(host);
            lock (UHFAPP.UHFAPIInterop.Field)
            {
                UHFAPP.UHFAPIInterop.Field.Clear();
                UHFAPP.UHFAPIInterop.Field.AddRange(placed.Select(t => new UHFAPP.UHFAPIInterop.FieldTag(t.Key, t.Value)));
            }
            try
            {
                var parameters = new object[] { "" };
                Assert.Equal(true, Call(driver, "GetParameters", parameters));
                XElement url = XDocument.Parse((string)parameters[0]).Descendants("Parameter").First(p => ((string)p.Attribute("Name")).StartsWith("Url_"));
                Assert.Equal(true, Call(driver, "SetParameter", new object[] { (string)url.Attribute("Name"), "DORVATOR:UR4:COM7" }));
                var open = new object[] { "" };
                Assert.Equal(true, Call(driver, "Open", open));
                for (int session = 0; session < 20 && read.Count < placed.Count; session++)
                {
                    host.CleanBuffer();
                    Assert.Equal(true, Call(driver, "OpenSessionRFID", new object[] { open[0] }));
                    Thread.Sleep(1000);
                    Assert.Equal(true, Call(driver, "CloseSessionRFID", new object[] { open[0] }));
                    // 034's LookupTagsEnd ends the session's stop timer on a pool thread; a session opened before it has
                    // run is stopped by it ("CTS is in cancelled or null"), as a 1C user reopening at once would see.
                    Thread.Sleep(500);
                    string[][] packages;
                    lock (host.Events) packages = host.Events.Where(e => e[1] == "RFID").ToArray();
                    foreach (string[] package in packages)
                    {
                        var tags = new object[] { open[0], package[2], "" };
                        Assert.Equal(true, Call(driver, "GetDataTagsRFID", tags));
                        foreach (XElement tag in XDocument.Parse((string)tags[2]).Root.Elements("Tag").Where(t => placed.ContainsKey((string)t.Attribute("EPC"))))
                            read[(string)tag.Attribute("EPC")] = (string)tag.Attribute("TID");
                    }
                }
                Assert.Equal(placed, read);
                Assert.Equal(true, Call(driver, "Close", new object[] { open[0] }));
            }
            finally
            {
                ((_1C.IInitDone)driver).Done();
            }
        }
    }
}
