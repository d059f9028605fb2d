extern alias client;
extern alias cerfid;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Intermec.DataCollection.RFID;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using DocumentType = client::Alnotor.Warehouse.DocumentType;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MainForm = client::Alnotor.Warehouse.Compact.MainForm;
using RfidReader = cerfid::MelleVia.RfidReader;
using RfidReaderState = cerfid::MelleVia.RfidReaderState;
using RfidReadCommand = cerfid::MelleVia.RfidReadCommand;

namespace Enterprise.Tests
{
	/// <summary>
	/// 122's BRI RFID reader of Intermec CN terminals (Alnotor.Compact.Core.Intermec.dll) beside the client, over the
	/// Intermec BRI stand-in: the client's RfidReader finds it; it connects on its own thread and reports through the host
	/// window's Invoke; without an RFID licence the check answers no; while the centre trigger is held its read thread
	/// reads the field's tag.
	/// </summary>
	public class IntermecRfidDriverTests
	{
		[Fact]
		public void IntermecBri_ConnectsOnItsThread_AndTheTriggerReadsTheFieldsTag_WithoutLicence() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Intermec").IntermecBri_ConnectsOnItsThread_AndTheTriggerReadsTheFieldsTag_WithoutLicence(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void IntermecBri_ConnectsOnItsThread_AndTheTriggerReadsTheFieldsTag_WithoutLicence()
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				// The reader's threads report through its host's Invoke: the host's window is made here, and this thread pumps.
				var host = new MainForm();
				System.IntPtr window = host.Handle;
				lock (BRIReader.Field)
					BRIReader.Field.Add("3034257BF7194E4000001A85");

				RfidReader.InitReader();
				var reader = (RfidReader)CommonDevice.Current.Rfid;
				Assert.Equal("Alnotor.Compact.Core.Intermec.IntermecRfidReader", reader.GetType().FullName);
				reader.TurnOn(host);
				for (int i = 0; i < 100 && reader.State != RfidReaderState.Ready; i++)
				{
					Application.DoEvents();
					Thread.Sleep(50);
				}
				Assert.Equal(RfidReaderState.Ready, reader.State);
				Assert.False(reader.CheckRfidLicense(new DocumentType()));

				var read = new List<string>();
				var done = new ManualResetEvent(false);
				reader.SuccessfulRead += (s, e) => { lock (read) { foreach (var tag in e.Tags) read.Add(tag.TagId); done.Set(); } };
				reader.ReadTags(new RfidReadCommand());
				BRIReader.PressCenterTrigger(EVTADV_CenterTrigger_EventArgs.STATE.ON);
				Assert.Equal(RfidReaderState.Reading, reader.State);
				for (int i = 0; i < 100 && !done.WaitOne(50); i++)
					Application.DoEvents();
				BRIReader.PressCenterTrigger(EVTADV_CenterTrigger_EventArgs.STATE.OFF);
				reader.TurnOff();
				lock (read)
					Assert.Contains("3034257BF7194E4000001A85", read);
			}
		}
	}
}
