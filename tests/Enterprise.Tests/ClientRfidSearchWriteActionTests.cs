extern alias client;
extern alias cerfid;
using System.Linq;
using Xunit;
using ActionSession = client::Alnotor.Warehouse.Compact.ActionSession;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using ActionsApplication = client::Alnotor.Warehouse.Compact.ActionsApplication;
using FormControl = client::Alnotor.CompactForms.FormControl;
using RfidSearchAction = client::Alnotor.Warehouse.Compact.RfidSearchAction;
using RfidTag = cerfid::MelleVia.RfidTag;
using NurApi = NurApiDotNet.NurApi;
using Runner = Enterprise.Tests.ClientJobsTests.Runner;

namespace Enterprise.Tests
{
	/// <summary>
	/// The handheld client's RFID search and write steps (135's RfidSearchActionImpl and RfidWriteActionImpl, run by the
	/// client's RfidSearchAction and RfidWriteAction), in an operation with the Nordic ID reader beside the client (its
	/// NurApi stand-in's field).
	/// </summary>
	public class ClientRfidSearchWriteActionTests
	{
		[Fact]
		public void RfidSearchStep_WhileTheTriggerReads_ShowsTheFieldsTag_AndClearsItWhenReadingStops()
		{
			ClientDriverDomain.Get<StepsRunner>("Alnotor.Compact.Core.NordicIDRfid", "SearchWrite").Search();
		}

		[Fact]
		public void RfidWriteStep_WritesTheEpcToTheFilteredTag_AndGoesToOnWriteFailed_WhenNoTagMatches()
		{
			ClientDriverDomain.Get<StepsRunner>("Alnotor.Compact.Core.NordicIDRfid", "SearchWrite").Write();
		}

		public class StepsRunner : System.MarshalByRefObject
		{
			const string Epc = "3034257BF7194E4000001A85";

			static ActionWorkflow Start(out System.Windows.Forms.Form splash, string actions)
			{
				lock (NurApi.Field)
					NurApi.Field.Add(new NurApi.FieldTag(Epc, "E2801105200074B1"));
				return Runner.StartReceipt(out splash,
					"<DocumentType name=\"Rfid\" alias=\"RFID\" cyclic=\"True\"><Actions>" + actions + "</Actions><Columns /></DocumentType>", "Rfid");
			}

			static void End(ActionWorkflow workflow, System.Windows.Forms.Form splash)
			{
				if (workflow != null)
					workflow.Stop(client::Alnotor.Warehouse.Compact.ApplicationState.Normal);
				lock (NurApi.Field)
					NurApi.Field.Clear();
				Runner.Cleanup(splash);
			}

			public void Search()
			{
				System.Windows.Forms.Form splash = null;
				ActionWorkflow workflow = null;
				try
				{
					workflow = Start(out splash, "<RfidSearchAction id=\"search\" rfidCommand=\"READ tagid\" />");
					Runner.WaitForStep<RfidSearchAction>(workflow);
					Assert.Equal("", ((RfidTag)ActionSession.ActiveSession["ScannedTag"]).TagId);
					// The trigger (F12 on the Nordic ID terminal) reads while it is held: the tag found is the step's.
					FormControl.RaiseGlobalKeyDown(null, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.F12));
					Runner.WaitFor(() => ((RfidTag)ActionSession.ActiveSession["ScannedTag"]).TagId == Epc);
					Assert.Equal(Epc, ((RfidTag)ActionSession.ActiveSession["ScannedTag"]).TagId);
					// Released, the reader stops and the search starts again with no tag.
					FormControl.RaiseGlobalKeyUp(null, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.F12));
					Runner.WaitFor(() => ((RfidTag)ActionSession.ActiveSession["ScannedTag"]).TagId == "");
					Assert.Equal("", ((RfidTag)ActionSession.ActiveSession["ScannedTag"]).TagId);
				}
				finally
				{
					End(workflow, splash);
				}
			}

			public void Write()
			{
				System.Windows.Forms.Form splash = null;
				ActionWorkflow workflow = null;
				try
				{
					const string written = "3034257BF7194E4000001A86";
					string command = "write epc(4,12) = (hex)&quot;" + written + "&quot; where (hex) epc(4,12) == &quot;{0}&quot;";
					workflow = Start(out splash,
						"<RfidWriteAction id=\"write\" rfidCommand=\"" + string.Format(command, Epc) + "\" startImmediately=\"True\" onWriteSuccessed=\"written\" onWriteFailed=\"failed\" />" +
						"<ScanAction id=\"written\" /><ScanAction id=\"failed\" />" +
						"<RfidWriteAction id=\"again\" rfidCommand=\"" + string.Format(command, Epc) + "\" startImmediately=\"True\" onWriteSuccessed=\"written\" onWriteFailed=\"failed\" />");
					// The step writes at once (startImmediately) to the tag its filter finds, then goes to its onWriteSuccessed.
					Runner.WaitFor(() => ActionsApplication.GlobalCurrentAction != null && ActionsApplication.GlobalCurrentAction.Id == "written");
					Assert.Equal("written", ActionsApplication.GlobalCurrentAction.Id);
					lock (NurApi.Field)
						Assert.Equal(written, string.Concat(NurApi.Field[0].Epc.Select(b => b.ToString("X2"))));
					// The same write again (its filter is the EPC it replaced): no tag of the field matches, the step goes to
					// its onWriteFailed.
					((client::Alnotor.Warehouse.Compact.VisualAction)ActionsApplication.GlobalCurrentAction).ProcessDirection("again");
					Runner.WaitFor(() => ActionsApplication.GlobalCurrentAction.Id == "failed");
					Assert.Equal("failed", ActionsApplication.GlobalCurrentAction.Id);
				}
				finally
				{
					End(workflow, splash);
				}
			}
		}
	}
}
