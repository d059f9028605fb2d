extern alias client;
extern alias cerfid;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using DocumentType = client::Alnotor.Warehouse.DocumentType;
using FormControl = client::Alnotor.CompactForms.FormControl;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MainForm = client::Alnotor.Warehouse.Compact.MainForm;
using RfidReader = cerfid::MelleVia.RfidReader;
using RfidReaderState = cerfid::MelleVia.RfidReaderState;
using RfidReadCommand = cerfid::MelleVia.RfidReadCommand;

namespace Enterprise.Tests
{
	/// <summary>
	/// 074's CE RFID plug-in (Alnotor.Compact.Core.Ralsano.dll) beside the client, over the rfid.reader.api and
	/// DS_CommonAPI stand-ins: the client's RfidReader finds it, it powers the radio and opens the module, and a read the
	/// terminal's trigger key starts reports the tag of the module's field; without an RFID licence the check answers no.
	/// </summary>
	public class RalsanoRfidDriverTests
	{
		[Fact]
		public void Ralsano_IsFound_AndTheTriggerReadsTheFieldsTag_WithoutLicence() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Ralsano").Ralsano_IsFound_AndTheTriggerReadsTheFieldsTag_WithoutLicence(); }

		/// <summary>Runs in the client's domain with the plug-in beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void Ralsano_IsFound_AndTheTriggerReadsTheFieldsTag_WithoutLicence()
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				new MainForm();
				// The module's settings file, which the driver wants beside it.
				System.IO.File.WriteAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "RFIDcomm.cfg"), "");
				lock (rfid.reader.api.Reader.Field)
					rfid.reader.api.Reader.Field.Add("3034257BF7194E4000001A85");

				RfidReader.InitReader();
				var reader = (RfidReader)CommonDevice.Current.Rfid;
				Assert.Equal("MelleVia.RalsanoRfidReader", reader.GetType().FullName);
				Assert.Equal(RfidReaderState.Idle, reader.State);
				Assert.False(reader.CheckRfidLicense(new DocumentType()));

				var read = new List<string>();
				var done = new ManualResetEvent(false);
				reader.SuccessfulRead += (s, e) => { lock (read) { foreach (var tag in e.Tags) read.Add(tag.TagId); done.Set(); } };
				reader.TurnOn(null);
				reader.ReadTags(new RfidReadCommand());
				var trigger = new KeyEventArgs(Keys.F2 | Keys.F17);
				FormControl.RaiseGlobalKeyDown(null, trigger);
				// The reader's thread hands the read to the client's window thread (this one): it is pumped while waiting.
				for (int i = 0; i < 100 && !done.WaitOne(50); i++)
					Application.DoEvents();
				Assert.True(done.WaitOne(0));
				FormControl.RaiseGlobalKeyUp(null, trigger);
				reader.TurnOff();
				Assert.Equal(new[] { "3034257BF7194E4000001A85" }, read);
			}
		}
	}
}
