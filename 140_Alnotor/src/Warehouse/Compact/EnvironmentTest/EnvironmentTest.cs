using System;
using System.Collections.Generic;
using System.IO;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.EnvironmentTest
{
	/// <summary>
	/// The configuration's self-test on the device, written from its callers (in no part): the actions write the
	/// steps of a macro to its recorder while one is recorded, and an operation run as a test marks its begin and end.
	/// </summary>
	public class EnvironmentTest
	{
		public static readonly EnvironmentTest Instance = new EnvironmentTest();

		public IEnvironmentTestMacrosRecorder MacrosRecorder { get; } = new MacrosRecorder();

		public void BeginTestOperation(ActionsApplication app)
		{
			Log.Write("Test operation begins: " + app.Name);
		}

		public void EndTestOperation(ActionsApplication app)
		{
			Log.Write("Test operation ends: " + app.Name);
		}

		/// <summary>The product choice shown last (ProductSelectForm.ShowAsDialog registers itself), which a test answers.</summary>
		public ProductSelectForm LastProductSelectForm { get; private set; }

		public void RegisterLastProductSelectForm(ProductSelectForm form)
		{
			LastProductSelectForm = form;
		}
	}

	/// <summary>
	/// Records the steps between Start and Stop as lines "Step(arguments)"; SaveToFile writes them beside the
	/// documents (macros.txt).
	/// </summary>
	internal class MacrosRecorder : IEnvironmentTestMacrosRecorder
	{
		private readonly List<string> steps = new List<string>();

		public bool IsStarted { get; private set; }

		private void Add(string step, params object[] args)
		{
			if (IsStarted)
				steps.Add(step + "(" + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a))) + ")");
		}

		public void AddTO(string functionName, params object[] args) { Add(functionName, args); }
		public void Start() { steps.Clear(); IsStarted = true; }
		public void Stop() { IsStarted = false; }
		public void AddWaitForMainForm() { Add("WaitForMainForm"); }
		public void AddWaitForDocumentSelectionForm() { Add("WaitForDocumentSelectionForm"); }
		public void AddWaitForAction(Action action) { Add("WaitForAction", action); }
		public void AddSleep(int sleepTimeoutMsek) { Add("Sleep", sleepTimeoutMsek); }
		public void AddSelectProductFormResult(bool canceled, string scannedBarcode, KeyToAction kta, PackedProduct selectedProduct) { Add("SelectProductFormResult", canceled, scannedBarcode, kta, selectedProduct); }
		public void AddPerformScan(ScanEventArgs sea) { Add("PerformScan", sea.BarcodeData.BarcodeRaw); }
		public void AddPerformScan(string barcode) { Add("PerformScan", barcode); }
		public void AddPerformScan(BarcodeData barcode) { Add("PerformScan", barcode.BarcodeRaw); }
		public void AddGoTo(string direction) { Add("GoTo", direction); }
		public void AddCreateAndStartDocument(string documentTypeName) { Add("CreateAndStartDocument", documentTypeName); }
		public void AddOpenDocument(string documentType, string documentId) { Add("OpenDocument", documentType, documentId); }

		public void SaveToFile()
		{
			File.WriteAllLines(Path.Combine(PathConfiguration.DocumentsPath, "macros.txt"), steps.ToArray());
		}
	}

	/// <summary>The session a test runs an operation in: a session of its own over the document.</summary>
	public class ActionSessionTestProxy : ActionSession
	{
		public ActionSessionTestProxy(Document document, IActionWorkflow workflow, Alnotor.Execution.Compact.AppUIContext uiContext)
			: base(document, workflow, uiContext)
		{
		}
	}

	/// <summary>The test's helpers as scripts reach them ("_to"); the scripts' calls are in no part.</summary>
	public class EnvironmentTestUtils
	{
		public static readonly EnvironmentTestUtils Instance = new EnvironmentTestUtils();
	}
}
