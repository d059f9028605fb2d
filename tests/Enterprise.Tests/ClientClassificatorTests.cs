extern alias client;
using System.IO;
using System.Linq;
using Xunit;
using Jobs = Enterprise.Tests.ClientJobsTests.Runner;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using ClassificatorsBook = client::Alnotor.Warehouse.ClassificatorsBook;
using Document = client::Alnotor.Warehouse.Document;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The client's classificator step (140's SetClassificatorAction): an operation of the main menu, run as ClientJobsTests
	/// runs one, gives the scanned product a classificator of the classificators book, kept in the saved document.
	/// </summary>
	public class ClientClassificatorTests
	{
		[Fact]
		public void SetClassificatorAction_GivesTheScannedProductTheClassificator_InTheSavedDocument() { ClientDomain.Get<Runner>().SetClassificatorAction_GivesTheScannedProductTheClassificator_InTheSavedDocument(); }

		[Fact]
		public void SetClassificatorAction_OfAClassificatorNotInTheBook_StopsTheOperation() { ClientDomain.Get<Runner>().SetClassificatorAction_OfAClassificatorNotInTheBook_StopsTheOperation(); }

		[Fact]
		public void SetClassificatorAction_OfAnExclusiveType_KeepsTheProductsClassificatorOfAnotherType() { ClientDomain.Get<Runner>().SetClassificatorAction_OfAnExclusiveType_KeepsTheProductsClassificatorOfAnotherType(); }

		public class Runner : System.MarshalByRefObject
		{
			/// <summary> A scan, then the classificator for the scanned product, and the scan again. </summary>
			static ActionWorkflow StartMarking(out System.Windows.Forms.Form splash, string classificatorId)
			{
				ActionWorkflow workflow = Jobs.StartReceipt(out splash, "<DocumentType name=\"Marking\" alias=\"Marking\" cyclic=\"True\"><Actions>" +
					"<ScanAction id=\"scan\" name=\"scan\"><KeyJumps><KeyToAction key=\"Escape\" action=\"return\" /></KeyJumps></ScanAction>" +
					"<SetClassificatorAction id=\"mark\" target=\"{SelectedProduct}\" classificatorId=\"" + classificatorId + "\" />" +
					"</Actions><Columns /></DocumentType>", "Marking");
				// The classificators book of the configuration, read again as the exchange does after loading it.
				File.WriteAllText(Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.ClassificatorsBook.xml"),
					"<Alnotor.Warehouse.ClassificatorsBook><Classificators><Classificator id=\"C1\" name=\"Fragile\" typeId=\"T1\" /></Classificators>" +
					"<Types><ClassificatorType id=\"T1\" name=\"Handling\" /></Types></Alnotor.Warehouse.ClassificatorsBook>");
				ClassificatorsBook.Update();
				return workflow;
			}

			public void SetClassificatorAction_GivesTheScannedProductTheClassificator_InTheSavedDocument()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = StartMarking(out splash, "C1");
					Document document = workflow.GetDocument();
					workflow.Form.SendBarcodeEvent(new ScanEventArgs("4600000000028", true));
					Jobs.WaitFor(() => document.ClassificatorUsings.Count > 0 || !workflow.Working);
					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);

					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					bool finished;
					Jobs.SavedDocument(document, out finished);
					Assert.True(finished);
					Assert.Equal(new[] { "2:C1" }, System.Xml.Linq.XElement.Load(Path.Combine(PathConfiguration.DocumentsPath, document.GetDocumentFileNameByDocumentType()))
						.Element("ClassificatorUsings").Elements().Select(u => (string)u.Attribute("objectId") + ":" + (string)u.Attribute("classificatorId")));
				}
				finally
				{
					Jobs.Cleanup(splash);
				}
			}

			/// <summary>
			/// A classificator of a plain type, then one of an exclusive type, for the same scanned product: the exclusive
			/// one replaces only a classificator of its own type, so both are kept in the saved document.
			/// </summary>
			public void SetClassificatorAction_OfAnExclusiveType_KeepsTheProductsClassificatorOfAnotherType()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = Jobs.StartReceipt(out splash, "<DocumentType name=\"Marking\" alias=\"Marking\" cyclic=\"True\"><Actions>" +
						"<ScanAction id=\"scan\" name=\"scan\"><KeyJumps><KeyToAction key=\"Escape\" action=\"return\" /></KeyJumps></ScanAction>" +
						"<SetClassificatorAction id=\"mark\" target=\"{SelectedProduct}\" classificatorId=\"C1\" />" +
						"<SetClassificatorAction id=\"state\" target=\"{SelectedProduct}\" classificatorId=\"S1\" />" +
						"</Actions><Columns /></DocumentType>", "Marking");
					File.WriteAllText(Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.ClassificatorsBook.xml"),
						"<Alnotor.Warehouse.ClassificatorsBook><Classificators><Classificator id=\"C1\" name=\"Fragile\" typeId=\"T1\" />" +
						"<Classificator id=\"S1\" name=\"Checked\" typeId=\"T2\" /></Classificators>" +
						"<Types><ClassificatorType id=\"T1\" name=\"Handling\" /><ClassificatorType id=\"T2\" name=\"State\" exclusive=\"True\" /></Types></Alnotor.Warehouse.ClassificatorsBook>");
					ClassificatorsBook.Update();
					Document document = workflow.GetDocument();
					workflow.Form.SendBarcodeEvent(new ScanEventArgs("4600000000028", true));
					Jobs.WaitFor(() => document.ClassificatorUsings.Count > 1 || !workflow.Working);
					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);

					workflow.AcceptKeyDown(new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Escape));
					bool finished;
					Jobs.SavedDocument(document, out finished);
					Assert.True(finished);
					Assert.Equal(new[] { "2:C1", "2:S1" }, System.Xml.Linq.XElement.Load(Path.Combine(PathConfiguration.DocumentsPath, document.GetDocumentFileNameByDocumentType()))
						.Element("ClassificatorUsings").Elements().Select(u => (string)u.Attribute("objectId") + ":" + (string)u.Attribute("classificatorId")));
				}
				finally
				{
					Jobs.Cleanup(splash);
				}
			}

			public void SetClassificatorAction_OfAClassificatorNotInTheBook_StopsTheOperation()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = StartMarking(out splash, "C9");
					Document document = workflow.GetDocument();
					workflow.Form.SendBarcodeEvent(new ScanEventArgs("4600000000028", true));
					Jobs.WaitFor(() => !workflow.Working);
					Assert.False(workflow.Working);
					// The stopped operation's document is saved as it stands (the workflow's end), with no classificator.
					string saved = Path.Combine(PathConfiguration.DocumentsPath, document.GetDocumentFileNameByDocumentType());
					Jobs.WaitFor(() => File.Exists(saved));
					var written = System.DateTime.Now;
					Jobs.WaitFor(() => (System.DateTime.Now - written).TotalMilliseconds > 500);
					bool finished;
					Jobs.SavedDocument(document, out finished);
					Assert.False(finished);
					Assert.Null(System.Xml.Linq.XElement.Load(saved).Element("ClassificatorUsings"));
				}
				finally
				{
					Jobs.Cleanup(splash);
				}
			}
		}
	}
}
