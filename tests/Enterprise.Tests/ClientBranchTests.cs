extern alias client;
using Xunit;
using Jobs = Enterprise.Tests.ClientJobsTests.Runner;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using Document = client::Alnotor.Warehouse.Document;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The client's branch by a condition (140's IfAction): an operation whose workflow goes on from the scan by the
	/// scanned product (to the quantity, or to ErrorAddAction's error line of the document), run from the main menu as
	/// ClientJobsTests runs one.
	/// </summary>
	public class ClientBranchTests
	{
		[Fact]
		public void IfAction_TakesTheQuantityBranchForMilk_AndTheErrorBranchForOtherProducts() { ClientDomain.Get<Runner>().IfAction_TakesTheQuantityBranchForMilk_AndTheErrorBranchForOtherProducts(); }

		[Fact]
		public void IfAction_WhoseConditionCanNotBeEvaluated_StopsTheOperation() { ClientDomain.Get<Runner>().IfAction_WhoseConditionCanNotBeEvaluated_StopsTheOperation(); }

		public class Runner : System.MarshalByRefObject
		{
			/// <summary> A scan, then the IfAction's branch: the quantity and the line (milk), or the error E1 and the scan again. </summary>
			static string Sorting(string condition)
			{
				return "<DocumentType name=\"Sorting\" alias=\"Sorting\" cyclic=\"True\"><Actions>" +
					"<ScanAction id=\"scan\" name=\"scan\"><KeyJumps><KeyToAction key=\"Escape\" action=\"return\" /></KeyJumps></ScanAction>" +
					"<IfAction id=\"if\" condition=\"" + System.Security.SecurityElement.Escape(condition) + "\"><ThenBlock name=\"quantity\" /><ElseBlock name=\"error\" /></IfAction>" +
					"<ErrorAddAction id=\"error\" name=\"error\" automatic=\"True\" autoErrorId=\"E1\" nextDirection=\"scan\" />" +
					"<SimpleQuantityAction id=\"quantity\" name=\"quantity\" /><AcceptInDocumentAction id=\"accept\" checkDocumentInfill=\"False\" checkQuantity=\"False\" onlyInCurrentItems=\"True\" />" +
					"</Actions><Columns /><Errors><Error id=\"E1\" name=\"Not for sorting\" /></Errors></DocumentType>";
			}

			public void IfAction_TakesTheQuantityBranchForMilk_AndTheErrorBranchForOtherProducts()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = Jobs.StartReceipt(out splash, Sorting("SelectedProduct.ProductId == \"1\""), "Sorting");
					Document document = workflow.GetDocument();
					Jobs.ScanWithQuantity(workflow, "4600000000011", "3");
					// Bread takes the else branch: the document's error E1, back to the scan, no quantity, no line.
					workflow.Form.SendBarcodeEvent(new ScanEventArgs("4600000000028", true));
					// The scan step is current before the branch too: first the error, then the scan again.
					Jobs.WaitFor(() => document.Errors != null && document.Errors.Count > 0);
					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					Jobs.ScanWithQuantity(workflow, "4600000000011", "2");

					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					bool finished;
					Assert.Equal(new[] { "1:3", "1:2" }, Jobs.SavedDocument(document, out finished));
					Assert.True(finished);
					Assert.Equal(new[] { "E1" }, System.Linq.Enumerable.Select(System.Xml.Linq.XElement.Load(System.IO.Path.Combine(client::Alnotor.Warehouse.PathConfiguration.DocumentsPath,
						document.GetDocumentFileNameByDocumentType())).Element("Errors").Elements(), e => (string)e.Attribute("id")));
				}
				finally
				{
					Jobs.Cleanup(splash);
				}
			}

			public void IfAction_WhoseConditionCanNotBeEvaluated_StopsTheOperation()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = Jobs.StartReceipt(out splash, Sorting("SelectedProduct.ProductId =="), "Sorting");
					Document document = workflow.GetDocument();
					workflow.Form.SendBarcodeEvent(new ScanEventArgs("4600000000011", true));
					Jobs.WaitFor(() => !workflow.Working);
					Assert.False(workflow.Working);
					Assert.Equal(0, document.CurrentItems.Count);
				}
				finally
				{
					Jobs.Cleanup(splash);
				}
			}
		}
	}
}
