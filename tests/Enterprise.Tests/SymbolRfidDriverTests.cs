extern alias client;
extern alias cerfid;
extern alias cerfid3;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Symbol.ResourceCoordination;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using DocumentType = client::Alnotor.Warehouse.DocumentType;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MainForm = client::Alnotor.Warehouse.Compact.MainForm;
using RfidReader = cerfid::MelleVia.RfidReader;
using RfidReaderState = cerfid::MelleVia.RfidReaderState;
using RfidReadCommand = cerfid::MelleVia.RfidReadCommand;
using RfidCommand = cerfid::MelleVia.RfidCommand;
using RfidWriteCommand = cerfid::MelleVia.RfidWriteCommand;
using RFIDReader = cerfid3::Symbol.RFID3.RFIDReader;
using FieldTag = cerfid3::Symbol.RFID3.FieldTag;

namespace Enterprise.Tests
{
	/// <summary>
	/// 144's CE RFID plug-in of the MC319Z (Alnotor.Compact.Core.Symbol.RFID.dll) beside the client, over the CE EMDK's
	/// RFID3 and ResourceCoordination stand-ins: the client's RfidReader finds it; while the reader service is stopped its
	/// turning on fails and leaves no reader (no power to read), and the next turning on connects; without an RFID licence
	/// the check answers no; a trigger pull reads the field's tag, and the release stops the read. A write filtered by a
	/// tag's EPC writes that tag's EPC bank alone and is reported written; one whose filter matches no tag is not. A trigger
	/// release while writing stops the write and reports it once.
	/// </summary>
	public class SymbolRfidDriverTests
	{
		[Fact]
		public void SymbolRfid_IsFound_RetriesAfterAFailedConnect_AndTheTriggerReadsTheFieldsTag_WithoutLicence() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Symbol.RFID").SymbolRfid_IsFound_RetriesAfterAFailedConnect_AndTheTriggerReadsTheFieldsTag_WithoutLicence(); }

		[Fact]
		public void SymbolRfid_ATriggerReleaseWhileWriting_ReportsTheWriteOnce() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Symbol.RFID", "WriteRelease").SymbolRfid_ATriggerReleaseWhileWriting_ReportsTheWriteOnce(); }

		/// <summary>Runs in the client's domain with the plug-in beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void SymbolRfid_IsFound_RetriesAfterAFailedConnect_AndTheTriggerReadsTheFieldsTag_WithoutLicence()
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				// The reader connects on the client's window thread (MainForm.Invoke): the window is made here.
				System.IntPtr window = new MainForm().Handle;
				var tag = new FieldTag("3034257BF7194E4000001A85", "E2801105200074AB12340000");
				lock (RFIDReader.Field)
					RFIDReader.Field.Add(tag);

				RfidReader.InitReader();
				var reader = (RfidReader)CommonDevice.Current.Rfid;
				Assert.Equal("Alnotor.Compact.Core.Symbol.RFID.SymbolRfidReader", reader.GetType().FullName);

				RFIDReader.Running = false;
				reader.TurnOn(null);
				Assert.Equal(0u, reader.TxPower);
				RFIDReader.Running = true;
				reader.TurnOn(null);
				Assert.Equal(RfidReaderState.On, reader.State);
				Assert.Equal(100u, reader.TxPower);
				Assert.False(reader.CheckRfidLicense(new DocumentType()));

				var read = new List<string>();
				var done = new ManualResetEvent(false);
				reader.SuccessfulRead += (s, e) => { lock (read) { foreach (var tag in e.Tags) read.Add(tag.TagId); done.Set(); } };
				reader.ReadTags(new RfidReadCommand());
				// The pulled state the reader waits for.
				Trigger.Press((TriggerState)0xFF00);
				Assert.Equal(RfidReaderState.ReadStarted, reader.State);
				// The reader's timer hands the read to the client's window thread (this one): it is pumped while waiting.
				for (int i = 0; i < 100 && !done.WaitOne(50); i++)
					Application.DoEvents();
				Assert.True(done.WaitOne(0));
				Trigger.Press(TriggerState.OFF);
				Assert.Equal(RfidReaderState.On, reader.State);
				Assert.Equal(new[] { "3034257BF7194E4000001A85" }, read);

				var other = new FieldTag("3034257BF7194E4000001A99", "E2801105200074AB12350000");
				lock (RFIDReader.Field)
					RFIDReader.Field.Add(other);
				int written = 0;
				reader.SuccessfulWrite += (s, e) => Interlocked.Increment(ref written);
				reader.WriteTags((RfidWriteCommand)RfidCommand.Parse("write epc(4,12) = (hex)\"3034257BF7194E4000001A86\" where (hex) epc(4,12) == \"3034257BF7194E4000001A85\""), true);
				for (int i = 0; i < 100 && written == 0; i++) { Application.DoEvents(); Thread.Sleep(50); }
				Assert.Equal(1, written);
				Assert.Equal("3034257BF7194E4000001A86", System.BitConverter.ToString(tag.Epc).Replace("-", ""));
				Assert.Equal("3034257BF7194E4000001A99", System.BitConverter.ToString(other.Epc).Replace("-", ""));
				// No tag has this EPC: nothing is written, and the reader's write timer sees no success.
				reader.WriteTags((RfidWriteCommand)RfidCommand.Parse("write epc(4,12) = (hex)\"3034257BF7194E4000001A87\" where (hex) epc(4,12) == \"3034257BF7194E4000001A85\""), true);
				for (int i = 0; i < 30; i++) { Application.DoEvents(); Thread.Sleep(50); }
				Assert.Equal(1, written);
				Assert.Equal("3034257BF7194E4000001A86", System.BitConverter.ToString(tag.Epc).Replace("-", ""));
				reader.TurnOff();
				lock (RFIDReader.Field)
					RFIDReader.Field.Clear();
			}

			public void SymbolRfid_ATriggerReleaseWhileWriting_ReportsTheWriteOnce()
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				System.IntPtr window = new MainForm().Handle;
				var tag = new FieldTag("3034257BF7194E4000001A85", "E2801105200074AB12340000");
				lock (RFIDReader.Field)
					RFIDReader.Field.Add(tag);
				RfidReader.InitReader();
				var reader = (RfidReader)CommonDevice.Current.Rfid;
				RFIDReader.Running = true;
				reader.TurnOn(null);
				Assert.Equal(RfidReaderState.On, reader.State);

				int written = 0;
				reader.SuccessfulWrite += (s, e) => Interlocked.Increment(ref written);
				reader.WriteTags((RfidWriteCommand)RfidCommand.Parse("write epc(4,12) = (hex)\"3034257BF7194E4000001A86\" where (hex) epc(4,12) == \"3034257BF7194E4000001A85\""), true);
				// The release, before the write timer's first round, stops the sequence: its access-stop event reports the write.
				Trigger.Press(TriggerState.OFF);
				for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(50); }
				Assert.Equal(RfidReaderState.On, reader.State);
				Assert.Equal(1, written);
				reader.TurnOff();
				lock (RFIDReader.Field)
					RFIDReader.Field.Clear();
			}
		}
	}
}
