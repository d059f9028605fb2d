extern alias androidrfid;
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Alnotor.Compact.Hardware.DorvaTor;
using Com.Rscja.Deviceapi;
using Com.Rscja.Deviceapi.Entity;
using Xunit;
using RfidCommand = androidrfid::MelleVia.RfidCommand;
using RfidReadCommand = androidrfid::MelleVia.RfidReadCommand;
using RfidWriteCommand = androidrfid::MelleVia.RfidWriteCommand;
using RfidTag = androidrfid::MelleVia.RfidTag;

namespace Enterprise.Tests
{
    /// <summary>
    /// 014's Dorvator (Chainway) UART reader on 140's Android reader base (MelleVia.Android), over the Chainway UHF
    /// module stand-in (Com.Rscja): once initialized and turned on, a read of the field reports its tag (SuccessfulRead);
    /// without an RFID licence the licence check says no. A write filtered by the tag's EPC writes the new EPC
    /// (SuccessfulWrite); an unfiltered write is refused (FailedWrite).
    /// </summary>
    public class AndroidRfidReaderTests
    {
        const string Epc = "3034257BF7194E4000000001";

        [Fact]
        public void DorvatorReader_ReadsTheFieldsTag_WithoutLicence() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Read(); }

        [Fact]
        public void DorvatorReader_WritesTheFilteredTag_RefusesAnUnfilteredWrite() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").Write(); }

        [Fact]
        public void DorvatorReader_ReadsAFractionalRssi_UnderACommaCulture() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").ReadFractionalRssi(); }

        /// <summary>Runs in the client's domain (ClientDriverDomain).</summary>
        public class Runner : MarshalByRefObject
        {
            static DorvatorRfidReaderUART Start(UHFTAGInfo tag)
            {
                lock (RFIDWithUHFUART.Field) { RFIDWithUHFUART.Field.Clear(); RFIDWithUHFUART.Field.Add(tag); }
                var reader = new DorvatorRfidReaderUART();
                reader.Initialize();
                reader.TurnOn();
                Assert.True(reader.IsTurnedOn);
                return reader;
            }

            public void Read()
            {
                var reader = Start(new UHFTAGInfo { EPC = Epc, Tid = "E2801130200020A1B2C30000", Pc = "3000" });
                var read = new ManualResetEvent(false);
                RfidTag tag = null;
                reader.SuccessfulRead += (sender, e) => { tag = e.Tags[0]; read.Set(); };
                reader.ReadTags((RfidReadCommand)RfidCommand.Parse("READ tagid"));
                reader.StartReading();
                Assert.True(read.WaitOne(5000));
                reader.StopReading();
                Assert.Equal(Epc, tag.TagId);
                Assert.False(reader.CheckRfidLicense(null));
                reader.Dispose();
            }

            public void ReadFractionalRssi()
            {
                var reader = Start(new UHFTAGInfo { EPC = Epc, Tid = "E2801130200020A1B2C30000", Pc = "3000", Rssi = "60.5" });
                var culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
                try
                {
                    var command = (RfidReadCommand)RfidCommand.Parse("READ tagid");
                    reader.ReadTags(command);
                    RFIDWithUHFUART.Instance.StartInventoryTag(0, 0, 0);
                    var read = typeof(DorvatorRfidReaderUART).GetMethod("ReadTagFromBufferInternal", BindingFlags.NonPublic | BindingFlags.Instance);
                    var tag = (RfidTag)read.Invoke(reader, new object[] { command, false });
                    RFIDWithUHFUART.Instance.StopInventory();
                    Assert.Equal(Epc, tag.TagId);
                    Assert.Equal(-60, tag.PeakRSSI);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                    reader.Dispose();
                }
            }

            public void Write()
            {
                var tag = new UHFTAGInfo { EPC = Epc, Tid = "E2801130200020A1B2C30000", Pc = "3000" };
                var reader = Start(tag);
                const string written = "3034257BF7194E4000001A86";
                var done = new ManualResetEvent(false);
                Exception error = null;
                reader.SuccessfulWrite += (sender, e) => done.Set();
                reader.FailedWrite += (sender, e) => { error = e.Error; done.Set(); };
                reader.WriteTags((RfidWriteCommand)RfidCommand.Parse("write epc(4,12) = (hex)\"" + written + "\" where (hex) epc(4,12) == \"" + Epc + "\""), true);
                Assert.True(done.WaitOne(5000));
                Assert.Null(error);
                Assert.Equal(written, tag.EPC);

                done.Reset();
                reader.WriteTags((RfidWriteCommand)RfidCommand.Parse("write epc(4,12) = (hex)\"" + Epc + "\""), true);
                Assert.True(done.WaitOne(5000));
                Assert.NotNull(error);
                Assert.Equal(written, tag.EPC);
                reader.Dispose();
            }
        }
    }
}
