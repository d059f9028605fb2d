// Written from its callers (the client's printers BluetoothPrinter, ServerPrinter, FilePrinter; PrinterCashe,
// PrinterSelectAction, PrintLabelAction, PrintingAccessObject); in no part.
using System;
using System.Collections;
using System.IO;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Printing
{
	/// <summary>
	/// A printer the client prints labels on: the raw label text goes to it, the label is made from the template
	/// that its model finds and the print action's keys and values.
	/// </summary>
	public interface IPrinterDevice : IStreamDevice, IDisposable
	{
		string PrinterModel { get; }

		void PrepareBeforePrinting();

		void Print(string labelBody);

		void Close();
	}

	/// <summary>
	/// The client's printers, which the printer cache keeps one of per address (Url).
	/// </summary>
	public abstract class PrinterBase : IPrinterDevice
	{
		public abstract string Name { get; }

		public abstract string PrinterModel { get; }

		public virtual string Url { get; set; }

		public abstract void Close();

		public abstract Stream Connect();

		public abstract void Dispose();

		public abstract void PrepareBeforePrinting();

		public abstract void Print(string labelBody);

		public abstract bool CompareUrl(string url);

		public abstract void SetPrinterModel(string model);

		/// <summary>
		/// Asks the printer itself for its model and command language (ModelSelector over its connection) and takes
		/// the model found; a printer that gives none keeps its model.
		/// </summary>
		public void CheckModelAndLanguage()
		{
			PrinterModelAndLanguage found = ModelSelector.GetModel(Connect());
			if (found != null && !string.IsNullOrEmpty(found.Model))
				SetPrinterModel(found.Model);
		}

		/// <summary>
		/// The same printer in the cache: the same object or the same address.
		/// </summary>
		public virtual bool ComparePrinter(PrinterBase printer)
		{
			return printer != null && (printer == this || CompareUrl(printer.Url));
		}

		public virtual bool Print(string labelName, int copiesCount, IPrintAction printAction)
		{
			return Print(this, labelName, copiesCount, printAction);
		}

		/// <summary>
		/// One label an item of data, its values read with the item as "Item" (as the server printer's multi-print).
		/// </summary>
		public virtual bool Print(string labelName, int copiesCount, IPrintAction printAction, IEnumerable data)
		{
			string[] templates;
			string[] keys = printAction.GetKeys(out templates);
			foreach (object item in data)
			{
				InvokeArgs args = ServerPrinter.GetArgsForItem(keys, templates, item, printAction);
				object[] values = new object[keys.Length];
				for (int i = 0; i < keys.Length; i++)
					values[i] = args[keys[i]];
				if (!Print(this, labelName, keys, values, copiesCount, printAction))
					return false;
			}
			return true;
		}

		public static bool Print(IPrinterDevice printer, string labelName, int copiesCount, IPrintAction printAction)
		{
			string[] keys;
			object[] values;
			printAction.GetKeysValues(out keys, out values, false);
			return Print(printer, labelName, keys, values, copiesCount, printAction);
		}

		/// <summary>
		/// The label from the printer model's template, its variables the keys' values, sent to the printer
		/// (PrintLabelAction's print on a printer of the device).
		/// </summary>
		static bool Print(IPrinterDevice printer, string labelName, string[] keys, object[] values, int copiesCount, IPrintAction printAction)
		{
			return ((PrintLabelAction)printAction).Print(printer, labelName, keys, values, copiesCount);
		}
	}
}
