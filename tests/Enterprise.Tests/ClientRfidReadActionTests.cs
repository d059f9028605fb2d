extern alias client;
extern alias cerfid;
using System.Linq;
using Xunit;
using ActionSession = client::Alnotor.Warehouse.Compact.ActionSession;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using FormControl = client::Alnotor.CompactForms.FormControl;
using Formatter = client::Alnotor.CompactForms.Formatter;
using MessageBox = client::Alnotor.CompactForms.MessageBox;
using RfidReadAction = client::Alnotor.Warehouse.Compact.RfidReadAction;
using RfidTagCollection = cerfid::MelleVia.RfidTagCollection;
using NurApi = NurApiDotNet.NurApi;
using Runner = Enterprise.Tests.ClientJobsTests.Runner;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's RFID read step (135's RfidReadActionImpl, run by the client's RfidReadAction): in an
	/// operation, with the Nordic ID reader beside the client (its NurApi stand-in's field), the step's command text
	/// parsed (RfidCommand.Parse), the trigger reads the field's tag into the operation's session; without an RFID
	/// licence the screen is in demo mode and says so when the read ends.
	/// </summary>
	public class ClientRfidReadActionTests
	{
		[Fact]
		public void RfidReadStep_InAnOperation_PutsTheFieldsTagsInTheSession_InDemoModeWithoutLicence()
		{
			// A domain of its own (the second name matches no file): the driver tests' reader stays as they leave it.
			ClientDriverDomain.Get<ReadRunner>("Alnotor.Compact.Core.NordicIDRfid", "ReadStep").RfidReadStep_InAnOperation_PutsTheFieldsTagsInTheSession_InDemoModeWithoutLicence();
		}

		public class ReadRunner : System.MarshalByRefObject
		{
			public void RfidReadStep_InAnOperation_PutsTheFieldsTagsInTheSession_InDemoModeWithoutLicence()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					lock (NurApi.Field)
						NurApi.Field.Add(new NurApi.FieldTag("3034257BF7194E4000001A85", "E2801105200074B1"));
					ActionWorkflow workflow = Runner.StartReceipt(out splash,
						"<DocumentType name=\"RfidReceipt\" alias=\"RFID receipt\" cyclic=\"True\"><Actions>" +
						"<RfidReadAction id=\"rfid\" rfidCommand=\"READ tagid\" startImmediately=\"True\" /></Actions><Columns /></DocumentType>",
						"RfidReceipt");
					Runner.WaitForStep<RfidReadAction>(workflow);
					Assert.True(workflow.Working);
					Assert.True(Formatter.IsDemoAnyway);

					// The licence message (modal) is noted and closed.
					bool refused = false;
					var closer = new System.Windows.Forms.Timer { Interval = 100 };
					closer.Tick += (sender, e) =>
					{
						foreach (var box in System.Windows.Forms.Application.OpenForms.OfType<MessageBox>().ToArray())
						{
							refused = true;
							box.Close();
						}
					};
					closer.Start();
					// The reader's trigger (F12 on the Nordic ID terminal) reads the field.
					FormControl.RaiseGlobalKeyDown(null, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.F12));
					RfidTagCollection tags = null;
					Runner.WaitFor(() => (tags = ActionSession.ActiveSession["ScannedTags"] as RfidTagCollection) != null && tags.Count > 0);
					FormControl.RaiseGlobalKeyUp(null, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.F12));
					Assert.Equal(new[] { "3034257BF7194E4000001A85" }, tags.Select(t => t.TagId).ToArray());
					Runner.WaitFor(() => refused);
					closer.Stop();
					Assert.True(refused);
					// The operation ends: the step leaves the reader (its handlers off, the reader turned off).
					workflow.Stop(client::Alnotor.Warehouse.Compact.ApplicationState.Normal);
				}
				finally
				{
					lock (NurApi.Field)
						NurApi.Field.Clear();
					Runner.Cleanup(splash);
				}
			}
		}
	}
}
