using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// MelleVia.Api as a COM client uses it (Mono has no COM activation): the class found by its ProgId, created, and
    /// called only late-bound. Its static set-up loads the reader plug-ins (MelleVia.*.dll beside it in out/).
    /// </summary>
    public class MelleViaApiTests
    {
        static object _api;

        /// <summary>
        /// The one Api object of the test run, as a COM client holds its own.
        /// </summary>
        internal static object Api()
        {
            if (_api == null)
            {
                Assembly asm = Assembly.LoadFrom(System.IO.Path.Combine(ProgramRunner.OutDir, "MelleVia.Api.dll"));
                Type apiType = asm.GetTypes().Single(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false)
                    .Cast<ProgIdAttribute>().Any(p => p.Value == "MelleVia.Api"));
                _api = Activator.CreateInstance(apiType);
            }
            return _api;
        }

        internal static object Call(object target, string name, params object[] args)
        {
            return target.GetType().InvokeMember(name, BindingFlags.InvokeMethod, null, target, args);
        }

        internal static object Get(object target, string name)
        {
            return target.GetType().InvokeMember(name, BindingFlags.GetProperty, null, target, null);
        }

        [Fact]
        public void UnknownReaderUrlTakesTheErrorPath()
        {
            object api = Api();

            var e = Assert.Throws<TargetInvocationException>(() => Call(api, "ConnectToReader", "nosuch:xx:COM9"));
            var inner = Assert.IsType<ArgumentException>(e.InnerException);
            Assert.Equal("url", inner.ParamName);
        }

        [Fact]
        public void StandInReaderFoundBesideTheDllInventoriesItsTagsAsSgtinAndSscc()
        {
            // 037's driver (MelleVia.ISBC.dll) over the GRreader stand-in, which holds an SGTIN-96 and an SSCC-96 tag.
            lock (GRreader.UHFreader.Field)
            {
                GRreader.UHFreader.Field.Clear();
                GRreader.UHFreader.Field.Add(new GRreader.FieldTag("30351930644B50C0000003E9", "E2801105200074AB12340000"));
                GRreader.UHFreader.Field.Add(new GRreader.FieldTag("311519306400000001000000", "E2801105200074AB12350000") { Antenna = 2 });
            }
            object api = Api();
            object reader = Call(api, "ConnectToReader", "ISBC:SLR1104:COM3");
            Assert.Equal("ISBC SLR1104", Get(reader, "DisplayName"));
            Assert.Equal("SLR1104-000001", Get(reader, "Id"));
            // No reader licence: the library reports it unlicensed.
            Assert.Equal(false, Call(api, "IsReaderLicensed", "SLR1104-000001"));

            var tags = ((System.Collections.IEnumerable)Call(reader, "LookupTags", 600, 0, false, false, false, int.MaxValue, 0))
                .Cast<object>().ToDictionary(t => Get(t, "TagId"), t => Get(t, "Identity"));
            Assert.Equal(2, tags.Count);
            Assert.Equal("Sgtin", tags["30351930644B50C0000003E9"].GetType().Name);
            Assert.Equal("urn:epc:id:sgtin:4607001.077123.1001", Get(tags["30351930644B50C0000003E9"], "URI"));
            Assert.Equal("Sscc", tags["311519306400000001000000"].GetType().Name);
            Assert.Equal("urn:epc:id:sscc:4607001.0000000001", Get(tags["311519306400000001000000"], "URI"));
            Call(reader, "Disconnect");
        }
    
        [Fact]
        public void WriteWithoutReaderLicenceIsRefused()
        {
            // 040's Nordic driver (MelleVia.Nordic.dll) checks the reader licence before it writes; there is none.
            const string tagId = "30351930644B50C0000003E9";
            var tag = new NurApiDotNet.NurApi.FieldTag(tagId, "E2801105200074AB12340000");
            lock (NurApiDotNet.NurApi.Field)
            {
                NurApiDotNet.NurApi.Field.Clear();
                NurApiDotNet.NurApi.Field.Add(tag);
            }
            object api = Api();
            object reader = Call(api, "ConnectToReader", "NORDICID:usb");
            object sscc = Call(api, "EPCfromSSCC", "4607001", "0000000002", (byte)0);

            var e = Assert.Throws<TargetInvocationException>(() => Call(reader, "WriteEPCUII", tagId, sscc, 0));
            Assert.Equal("RfidException", e.InnerException.GetType().Name);
            Assert.StartsWith("Попытка записи, без открытия лицензии RFID библиотеки", e.InnerException.Message);
            Assert.Equal(tagId, BitConverter.ToString(tag.Epc).Replace("-", ""));
        }

        /// <summary>Another Api object that a client creates and releases leaves the readers connected through this one
        /// when the collector finalizes it.</summary>
        [Fact]
        public void ReleasedSecondApiLeavesTheReadersConnected()
        {
            object api = Api();
            object reader = Call(api, "ConnectToReader", "ISBC:SLR1104:COM3");
            try
            {
                // Created on a thread of its own, so no stack slot keeps it alive.
                var thread = new System.Threading.Thread(() => Activator.CreateInstance(api.GetType()));
                thread.Start();
                thread.Join();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.Equal(true, Get(reader, "IsConnected"));
            }
            finally
            {
                Call(reader, "Disconnect");
            }
        }

        /// <summary>Each COM interface and class of MelleVia.Api has its own Guid, so registering it gives each its own
        /// IID or CLSID (the reader collection's and the reader settings collection's among them).</summary>
        [Fact]
        public void ComTypesOfTheApiEachHaveTheirOwnGuid()
        {
            Assembly asm = Api().GetType().Assembly;
            var shared = asm.GetTypes()
                .Where(t => t.IsPublic && t.GetCustomAttributes(typeof(GuidAttribute), false).Length > 0)
                .GroupBy(t => t.GUID).Where(g => g.Count() > 1)
                .Select(g => string.Join(", ", g.Select(t => t.FullName))).ToList();
            Assert.Empty(shared);
        }
    }
}
