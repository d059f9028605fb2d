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
using NurApi = NurApiDotNet.NurApi;
using MHL = NordicId.MHL;
using BarcodeReader = Intermec.DataCollection.BarcodeReader;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's Windows CE RFID plug-ins: with a plug-in beside the client (ClientDriverDomain), the
	/// client's RfidReader (135, MelleVia.Compact) finds its reader among the Alnotor.Compact.Core.*.dll, a read the
	/// terminal's trigger starts reports the tags in the reader's field (the SDK stand-in), and without an RFID licence
	/// the licence check answers no (the readers' demo behaviour).
	/// </summary>
	public class ClientRfidDriverTests
	{
		[Fact]
		public void NordicIDTerminal_IsTheDevice_ItsScannerAndReaderAnswerTheTrigger() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.NordicIDTerminal").NordicIDTerminal_IsTheDevice_ItsScannerAndReaderAnswerTheTrigger(); }

		[Fact]
		public void IntermecTerminal_IsTheDevice_WithTheSdksId_AndItsScanArrives()
		{
			Assert.Equal("Intermec-CN500000000001", ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Intermec").IntermecTerminal_IsTheDevice_WithTheSdksId_AndItsScanArrives());
		}

		[Fact]
		public void NordicID_TriggerReadsTheFieldsTags_WithoutLicence() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.NordicIDRfid").NordicID_TriggerReadsTheFieldsTags_WithoutLicence(); }

		/// <summary>Runs in the client's domain with one plug-in beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public string IntermecTerminal_IsTheDevice_WithTheSdksId_AndItsScanArrives()
			{
				Assert.Equal("Alnotor.Compact.Core.Intermec.IntermecMobileComputer", CommonDevice.Current.GetType().FullName);

				string scanned = null;
				var scanner = CommonDevice.Current.Scanner;
				scanner.Scan += (s, e) => scanned = e.Barcode;
				BarcodeReader.Fire("4600000000003");
				Assert.Null(scanned);
				scanner.TurnOn();
				BarcodeReader.Fire("4600000000003");
				Assert.Equal("4600000000003", scanned);
				Assert.False(scanner.IsTurnedOn);
				return CommonDevice.Current.GetDeviceId();
			}

			public void NordicIDTerminal_IsTheDevice_ItsScannerAndReaderAnswerTheTrigger()
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				new MainForm();
				Assert.Equal("Alnotor.Compact.Core.NordicID.NordicID_MobileComputer", CommonDevice.Current.GetType().FullName);
				var trigger = new KeyEventArgs((Keys)233);

				// The trigger starts the scanner's beam; the code in front of it arrives as the client's scan event.
				MHL.Barcode = "4600000000003";
				string scanned = null;
				var done = new ManualResetEvent(false);
				var scanner = CommonDevice.Current.Scanner;
				scanner.Scan += (s, e) => { scanned = e.Barcode; done.Set(); };
				scanner.TurnOn();
				FormControl.RaiseGlobalKeyDown(null, trigger);
				Assert.True(done.WaitOne(5000));
				FormControl.RaiseGlobalKeyUp(null, trigger);
				Assert.Equal("4600000000003", scanned);

				// With the reader on, the trigger reads the tags of its field instead.
				lock (MHL.Field)
					MHL.Field.Add("3034257BF7194E4000001A85");
				RfidReader.InitReader();
				var reader = (RfidReader)CommonDevice.Current.Rfid;
				var read = new List<string>();
				done.Reset();
				reader.SuccessfulRead += (s, e) => { lock (read) if (read.Count == 0) { foreach (var tag in e.Tags) read.Add(tag.TagId); done.Set(); } };
				reader.TurnOn(null);
				reader.ReadTags(new RfidReadCommand());
				FormControl.RaiseGlobalKeyDown(null, trigger);
				Assert.True(done.WaitOne(5000));
				FormControl.RaiseGlobalKeyUp(null, trigger);
				reader.TurnOff();
				Assert.Equal(new[] { "3034257BF7194E4000001A85" }, read);
			}

			public void NordicID_TriggerReadsTheFieldsTags_WithoutLicence()
			{
				MainApp.ParseArgs(new string[0]);
				Assert.True(MainApp.StartupInitialize());
				new MainForm();
				lock (NurApi.Field)
					NurApi.Field.Add(new NurApi.FieldTag("3034257BF7194E4000001A85", "E2801105200074B1"));

				RfidReader.InitReader();
				var reader = (RfidReader)CommonDevice.Current.Rfid;
				Assert.Equal("MelleVia.NordicIDRfidReader", reader.GetType().FullName);
				Assert.Equal(RfidReaderState.Off, reader.State);
				Assert.False(reader.CheckRfidLicense(new DocumentType()));

				var read = new List<string>();
				var done = new ManualResetEvent(false);
				reader.SuccessfulRead += (s, e) => { foreach (var tag in e.Tags) read.Add(tag.TagId); done.Set(); };
				reader.TurnOn(null);
				reader.ReadTags(new RfidReadCommand());
				FormControl.RaiseGlobalKeyDown(null, new KeyEventArgs(Keys.F12));
				Assert.True(done.WaitOne(5000));
				FormControl.RaiseGlobalKeyUp(null, new KeyEventArgs(Keys.F12));

				Assert.Equal(new[] { "3034257BF7194E4000001A85" }, read);
				Assert.Equal(RfidReaderState.Off, reader.State);
			}
		}
	}
}
