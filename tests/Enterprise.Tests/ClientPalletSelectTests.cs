extern alias client;
using System.IO;
using System.Linq;
using Xunit;
using Jobs = Enterprise.Tests.ClientJobsTests.Runner;
using ActionWorkflow = client::Alnotor.Warehouse.Compact.ActionWorkflow;
using Document = client::Alnotor.Warehouse.Document;
using PalletsBook = client::Alnotor.Warehouse.PalletsBook;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The client's pallet step (140's PalletSelectAction over the storage step CellSelectAction): an operation of the
	/// main menu, run as ClientJobsTests runs one, takes a pallet of the pallets book, and the line accepted after it
	/// is the pallet's.
	/// </summary>
	public class ClientPalletSelectTests
	{
		[Fact]
		public void PalletSelectAction_RefusesACodeNotInTheBook_ThenTheLineIsOnTheScannedPallet() { ClientDomain.Get<Runner>().PalletSelectAction_RefusesACodeNotInTheBook_ThenTheLineIsOnTheScannedPallet(); }

		public class Runner : System.MarshalByRefObject
		{
			public void PalletSelectAction_RefusesACodeNotInTheBook_ThenTheLineIsOnTheScannedPallet()
			{
				System.Windows.Forms.Form splash = null;
				try
				{
					ActionWorkflow workflow = Jobs.StartReceipt(out splash, "<DocumentType name=\"Palletizing\" alias=\"Palletizing\"><Actions>" +
						"<PalletSelectAction id=\"pallet\" /><ScanAction id=\"scan\" /><SimpleQuantityAction id=\"quantity\" />" +
						"<AcceptInDocumentAction id=\"accept\" checkDocumentInfill=\"False\" checkQuantity=\"False\" onlyInCurrentItems=\"True\" />" +
						"</Actions><Columns /></DocumentType>", "Palletizing");
					// The pallets book of the configuration, read again as the exchange does after loading it.
					File.WriteAllText(Path.Combine(PathConfiguration.DocumentsPath, "Alnotor.Warehouse.PalletsBook.xml"),
						"<Alnotor.Warehouse.PalletsBook><Pallets><Pallet barcode=\"P100\" /></Pallets></Alnotor.Warehouse.PalletsBook>");
					PalletsBook.Update();
					Document document = workflow.GetDocument();
					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.PalletSelectAction>(workflow);

					workflow.Form.SendBarcodeEvent(new ScanEventArgs("P999", true));
					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.PalletSelectAction>(workflow);
					Assert.IsType<client::Alnotor.Warehouse.Compact.PalletSelectAction>(client::Alnotor.Warehouse.Compact.ActionsApplication.GlobalCurrentAction);

					workflow.Form.SendBarcodeEvent(new ScanEventArgs("P100", true));
					Jobs.WaitForStep<client::Alnotor.Warehouse.Compact.ScanAction>(workflow);
					// The pallet step's prompt is gone from the workspace the scan step now fills.
					Assert.DoesNotContain(workflow.Form.Workspace.Controls.OfType<client::Alnotor.CompactForms.Label>(),
						l => l.Visible && l.Text == Alnotor.LR.Get("Scan the barcode of the pallet:"));
					Jobs.ScanWithQuantity(workflow, "4600000000011", "3");
					Jobs.WaitFor(() => !workflow.Working);

					bool finished;
					Assert.Equal(new[] { "1:3" }, Jobs.SavedDocument(document, out finished));
					Assert.Equal(new[] { "P100" }, System.Xml.Linq.XElement.Load(Path.Combine(PathConfiguration.DocumentsPath, document.GetDocumentFileNameByDocumentType()))
						.Element("CurrentItems").Elements("DocumentItem").Select(i => (string)i.Attribute("firstStorageId")));
				}
				finally
				{
					Jobs.Cleanup(splash);
				}
			}
		}
	}
}
