using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using Xunit;
using static Enterprise.Tests.MelleViaApiTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// The reader drivers (MelleVia.*.dll beside MelleVia.Api), each found by RfidReader.LoadSupportAssemblies and run
    /// over its SDK's stand-in, through the COM object late-bound. Without a reader licence the library shows about
    /// half of the tags an inventory reports as demo tags ("ДЕМО", the real id's hash kept).
    /// </summary>
    [Collection("UHFAPP reader")] // the UHFAPP stand-in's one reader and field, shared with RfidDriver1CTests
    public class MelleViaDriverTests
    {
        [System.Runtime.InteropServices.DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        /// <summary>The tags that a reader's TagAppeared event reports.</summary>
        static List<object> CollectAppearedTags(object reader)
        {
            var tags = new List<object>();
            var ev = reader.GetType().GetEvent("TagAppeared");
            var ps = ev.EventHandlerType.GetMethod("Invoke").GetParameters().Select(p => Expression.Parameter(p.ParameterType)).ToArray();
            Action<object> add = args => { lock (tags) tags.AddRange(((System.Collections.IEnumerable)Get(args, "Tags")).Cast<object>()); };
            var body = Expression.Invoke(Expression.Constant(add), Expression.Convert(ps[1], typeof(object)));
            ev.AddEventHandler(reader, Expression.Lambda(ev.EventHandlerType, body, ps).Compile());
            return tags;
        }

        /// <summary>Runs an inventory of readTime ms and gives the real ids of the tags it reported, demo tags by their hash.</summary>
        static string[] InventoryIds(object reader, params string[] placed)
        {
            var tags = CollectAppearedTags(reader);
            Call(reader, "LookupTagsBegin", 500);
            Thread.Sleep(1200);
            lock (tags)
                return tags.Select(t => placed.Single(id => id == (string)Get(t, "TagId") ||
                        ((string)Get(t, "TagId") == "ДЕМО" && (int)Get(t, "Hash") == id.GetHashCode())))
                    .OrderBy(id => id).ToArray();
        }

        [Fact]
        public void NordicDriverInventoriesItsStandInsTags()
        {
            lock (NurApiDotNet.NurApi.Field)
            {
                NurApiDotNet.NurApi.Field.Clear();
                NurApiDotNet.NurApi.Field.Add(new NurApiDotNet.NurApi.FieldTag("30351930644B50C0000003E9", "E2801105200074AB12340000"));
                NurApiDotNet.NurApi.Field.Add(new NurApiDotNet.NurApi.FieldTag("311519306400000001000000", "E2801105200074AB12350000"));
            }
            object reader = Call(Api(), "ConnectToReader", "NORDICID:usb");
            Assert.Equal("RFIDNORDICID-NUR-05WL2-NUR0500001", Get(reader, "Id"));

            Assert.Equal(new[] { "30351930644B50C0000003E9", "311519306400000001000000" },
                InventoryIds(reader, "30351930644B50C0000003E9", "311519306400000001000000"));
            // The one-call inventory returns the tags read from its begin to its collect, each tag once.
            Assert.Equal(new[] { "30351930644B50C0000003E9", "311519306400000001000000" },
                ((System.Collections.IEnumerable)Call(reader, "LookupTags", 600, 0, false, false, false, int.MaxValue, 0))
                    .Cast<object>().Select(t => (string)Get(t, "TagId")).OrderBy(id => id).ToArray());
        }
    
        [Fact]
        public void ImpinjDriverInventoriesItsStandInsTags()
        {
            lock (Impinj.OctaneSdk.ImpinjReader.Field)
            {
                Impinj.OctaneSdk.ImpinjReader.Field.Clear();
                Impinj.OctaneSdk.ImpinjReader.Field.Add(new Impinj.OctaneSdk.FieldTag("30351930644B50C0000003E9", "E2801105200074AB12340000"));
                Impinj.OctaneSdk.ImpinjReader.Field.Add(new Impinj.OctaneSdk.FieldTag("311519306400000001000000", "E2801105200074AB12350000") { Antenna = 3 });
            }
            object reader = Call(Api(), "ConnectToReader", "Impinj:SpeedwayR420:llrp://127.0.0.1:5084");
            Assert.Equal("ImpinjSpeedwayR420-37017090613", Get(reader, "Id"));

            Assert.Equal(new[] { "30351930644B50C0000003E9", "311519306400000001000000" },
                InventoryIds(reader, "30351930644B50C0000003E9", "311519306400000001000000"));
            Call(reader, "Disconnect");
        }

        /// <summary>071's reader wrapper: a call the reader refuses for good (deleting an op sequence it does not hold)
        /// fails to its caller after its reconnects instead of reconnecting for ever.</summary>
        [Fact]
        public void ImpinjWrapperCallRefusedForGoodReachesTheCaller()
        {
            var wrapper = new MelleVia.ImpinjReaderWrapper();
            wrapper.Connect("127.0.0.1", 5084);
            var call = System.Threading.Tasks.Task.Run(() => wrapper.DeleteOpSequence(4711));

            Assert.Equal(0, System.Threading.Tasks.Task.WaitAny(new[] { call }, 30000));
            Assert.IsType<Impinj.OctaneSdk.OctaneSdkException>(call.Exception.InnerException);
        }
    
        [Fact]
        public void MotorolaDriverInventoriesItsStandInsTags()
        {
            lock (Symbol.RFID3.RFIDReader.Field)
            {
                Symbol.RFID3.RFIDReader.Field.Clear();
                Symbol.RFID3.RFIDReader.Field.Add(new Symbol.RFID3.FieldTag("30351930644B50C0000003E9", "E2801105200074AB12340000"));
                Symbol.RFID3.RFIDReader.Field.Add(new Symbol.RFID3.FieldTag("311519306400000001000000", "E2801105200074AB12350000") { Antenna = 2 });
            }
            object reader = Call(Api(), "ConnectToReader", "Motorola:FX7400:llrp://127.0.0.1:5084");
            Assert.Equal("MotorolaFX7400-00-23-68-11-22-33", Get(reader, "Id"));

            Assert.Equal(new[] { "30351930644B50C0000003E9", "311519306400000001000000" },
                InventoryIds(reader, "30351930644B50C0000003E9", "311519306400000001000000"));
            Call(reader, "Disconnect");
        }
    
        [Fact]
        public void DorvatorDriverInventoriesItsStandInsTags()
        {
            lock (UHFAPP.UHFAPIInterop.Field)
            {
                UHFAPP.UHFAPIInterop.Field.Clear();
                UHFAPP.UHFAPIInterop.Field.Add(new UHFAPP.UHFAPIInterop.FieldTag("30351930644B50C0000003E9", "E2801105200074AB12340000"));
                UHFAPP.UHFAPIInterop.Field.Add(new UHFAPP.UHFAPIInterop.FieldTag("311519306400000001000000", "E2801105200074AB12350000"));
            }
            object reader = Call(Api(), "ConnectToReader", "DORVATOR:UR4:COM3");
            Assert.Equal("4711", Get(reader, "Id"));

            Assert.Equal(new[] { "30351930644B50C0000003E9", "311519306400000001000000" },
                InventoryIds(reader, "30351930644B50C0000003E9", "311519306400000001000000"));
            Call(reader, "Disconnect");
        }

        [Fact]
        public void JalsaRiaDriverInventoriesItsStandInsTags()
        {
            // The test runner's shadow copy of the driver has no native stand-ins beside it: they are loaded first, from out/.
            foreach (string lib in new[] { "libRRU9809.so", "libCP210xManufacturing.so" })
                Assert.NotEqual(IntPtr.Zero, dlopen(System.IO.Path.Combine(ProgramRunner.OutDir, lib), 0x102));
            // The RRU9809.dll stand-in reads its field when the port opens.
            Environment.SetEnvironmentVariable("JALSARIA_FIELD", "30351930644B50C0000003E9:E2801105200074AB12340000;311519306400000001000000:E2801105200074AB12350000");
            object reader = Call(Api(), "ConnectToReader", "JalsaRia:RRU9809USB-L:COM3");
            Assert.Matches("^RRU9809USBL-[0-9A-F]{32}$", (string)Get(reader, "Id"));

            Assert.Equal(new[] { "30351930644B50C0000003E9", "311519306400000001000000" },
                InventoryIds(reader, "30351930644B50C0000003E9", "311519306400000001000000"));
            Call(reader, "Disconnect");
        }

        /// <summary>With two tags in its field, the JalsaRia driver reads the TID of the tag asked for, not of the first that answers.</summary>
        [Fact]
        public void JalsaRiaDriverReadsTheTidOfTheTagAskedFor()
        {
            foreach (string lib in new[] { "libRRU9809.so", "libCP210xManufacturing.so" })
                Assert.NotEqual(IntPtr.Zero, dlopen(System.IO.Path.Combine(ProgramRunner.OutDir, lib), 0x102));
            Environment.SetEnvironmentVariable("JALSARIA_FIELD", "30351930644B50C0000003E9:E2801105200074AB12340000;311519306400000001000000:E2801105200074AB12350000");
            object reader = Call(Api(), "ConnectToReader", "JalsaRia:RRU9809USB-L:COM3");
            Assert.Equal("E2801105200074AB12350000", Get(Call(reader, "ReadTID", "311519306400000001000000", 0), "BinaryString"));
            Call(reader, "Disconnect");
        }
    }
}
