extern alias client;
extern alias cerfid;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Intermec.DataCollection.RFID;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using DocumentType = client::Alnotor.Warehouse.DocumentType;
using MainApp = client::Alnotor.Warehouse.Compact.MainApp;
using MainForm = client::Alnotor.Warehouse.Compact.MainForm;
using MessageBox = client::Alnotor.CompactForms.MessageBox;
using RfidReader = cerfid::MelleVia.RfidReader;
using RfidReaderState = cerfid::MelleVia.RfidReaderState;
using RfidReadCommand = cerfid::MelleVia.RfidReadCommand;

namespace Enterprise.Tests
{
	/// <summary>
	/// 122's BRI RFID reader of Intermec CN terminals (Alnotor.Compact.Core.Intermec.dll) beside the client, over the
	/// Intermec BRI stand-in: the client's RfidReader finds it; it connects on its own thread and reports through the host
	/// window's Invoke; without an RFID licence the check answers no; while the centre trigger is held its read thread
	/// reads the field's tag, and (demo) some reads are dropped with a notice.
	/// </summary>
	public class IntermecRfidDriverTests
	{
		[Fact]
		public void IntermecBri_ConnectsOnItsThread_AndTheTriggerReadsTheFieldsTag_WithoutLicence() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Intermec", "BriReader").IntermecBri_ConnectsOnItsThread_AndTheTriggerReadsTheFieldsTag_WithoutLicence(); }

		[Fact]
		public void IntermecBri_TurnedOnForAnotherHost_ConnectsAgainAndReads() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Intermec", "BriReaderHost").IntermecBri_TurnedOnForAnotherHost_ConnectsAgainAndReads(); }

		/// <summary>Runs in a client domain of its own with the driver beside it (ClientDriverDomain), so the terminal test of
		/// ClientRfidDriverTests makes its device first in its own.</summary>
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
				// Without a licence some reads are dropped with a (modal) demo notice: it is noted and closed.
				bool refused = false;
				var closer = new System.Windows.Forms.Timer { Interval = 100 };
				closer.Tick += (sender, e) =>
				{
					foreach (var box in Application.OpenForms.OfType<MessageBox>().ToArray())
					{
						refused = true;
						box.Close();
					}
				};
				closer.Start();
				reader.ReadTags(new RfidReadCommand());
				BRIReader.PressCenterTrigger(EVTADV_CenterTrigger_EventArgs.STATE.ON);
				Assert.Equal(RfidReaderState.Reading, reader.State);
				// The read thread polls while the trigger is held; its reports come through this (the host's) thread.
				for (int i = 0; i < 400 && !(done.WaitOne(0) && refused); i++)
				{
					Application.DoEvents();
					Thread.Sleep(25);
				}
				BRIReader.PressCenterTrigger(EVTADV_CenterTrigger_EventArgs.STATE.OFF);
				closer.Stop();
				Assert.True(refused);
				reader.TurnOff();
				lock (read)
					Assert.Contains("3034257BF7194E4000001A85", read);
			}

			/// <summary>Each RFID screen turns the reader on for its own form: for a second host the reader connects again,
			/// and its trigger still reads.</summary>
			public void IntermecBri_TurnedOnForAnotherHost_ConnectsAgainAndReads()
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				var host = new MainForm();
				var other = new Form();
				System.IntPtr window = host.Handle;
				window = other.Handle;
				lock (BRIReader.Field)
					BRIReader.Field.Add("3034257BF7194E4000001A85");

				RfidReader.InitReader();
				var reader = (RfidReader)CommonDevice.Current.Rfid;
				foreach (Control control in new Control[] { host, other })
				{
					reader.TurnOn(control);
					for (int i = 0; i < 100 && reader.State != RfidReaderState.Ready; i++)
					{
						Application.DoEvents();
						Thread.Sleep(50);
					}
					Assert.Equal(RfidReaderState.Ready, reader.State);
				}

				var read = new List<string>();
				var done = new ManualResetEvent(false);
				reader.SuccessfulRead += (s, e) => { lock (read) { foreach (var tag in e.Tags) read.Add(tag.TagId); done.Set(); } };
				// Demo notices (no licence) are closed.
				var closer = new System.Windows.Forms.Timer { Interval = 100 };
				closer.Tick += (sender, e) =>
				{
					foreach (var box in Application.OpenForms.OfType<MessageBox>().ToArray())
						box.Close();
				};
				closer.Start();
				BRIReader.PressCenterTrigger(EVTADV_CenterTrigger_EventArgs.STATE.ON);
				reader.ReadTags(new RfidReadCommand());
				for (int i = 0; i < 400 && !done.WaitOne(0); i++)
				{
					Application.DoEvents();
					Thread.Sleep(25);
				}
				BRIReader.PressCenterTrigger(EVTADV_CenterTrigger_EventArgs.STATE.OFF);
				closer.Stop();
				reader.TurnOff();
				lock (read)
					Assert.Contains("3034257BF7194E4000001A85", read);
			}
		}
	}
}
