extern alias client;
using System.Linq;
using Xunit;
using Jobs = Enterprise.Tests.ClientJobsTests.Runner;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using Document = client::Alnotor.Warehouse.Document;

namespace Enterprise.Tests
{
	/// <summary>
	/// The client's user screen (140's VisualUserAction): an operation of the main menu, run as ClientJobsTests runs one,
	/// shows the configuration's text on its screen, and its key jump leaves it.
	/// </summary>
	public class ClientVisualUserActionTests
	{
		[Fact]
		public void VisualUserAction_ShowsItsText_AndItsKeyJumpFinishesTheOperation() { ClientDomain.Get<Runner>().VisualUserAction_ShowsItsText_AndItsKeyJumpFinishesTheOperation(); }

		public class Runner : System.MarshalByRefObject
		{
			static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control)
			{
				return control.Controls.OfType<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
			}

			public void VisualUserAction_ShowsItsText_AndItsKeyJumpFinishesTheOperation()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = Jobs.StartReceipt(out splash, "<DocumentType name=\"Weighing\" alias=\"Weighing\"><Actions>" +
						"<VisualUserAction id=\"info\" mainText=\"Put the box on the scale\"><KeyJumps><KeyToAction key=\"Escape\" action=\"return\" /></KeyJumps></VisualUserAction>" +
						"</Actions><Columns /></DocumentType>", "Weighing");
					Document document = workflow.GetDocument();
					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.VisualUserAction>(workflow);
					Assert.Single(Descendants(workflow.Form).OfType<client::Alnotor.CompactForms.Label>(), l => l.Text == "Put the box on the scale");

					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					Jobs.WaitFor(() => !workflow.Working);
					Assert.False(workflow.Working);
					bool finished;
					Jobs.WaitFor(() => System.IO.File.Exists(System.IO.Path.Combine(client::Alnotor.Warehouse.PathConfiguration.DocumentsPath, document.GetDocumentFileNameByDocumentType())));
					var written = System.DateTime.Now;
					Jobs.WaitFor(() => (System.DateTime.Now - written).TotalMilliseconds > 500);
					Assert.Empty(Jobs.SavedDocument(document, out finished));
					Assert.True(finished);
				}
				finally
				{
					Jobs.Cleanup(splash);
				}
			}
		}
	}
}
