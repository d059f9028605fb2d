/*
 * Provides a COM-registered inventory terminal connector built on the shared warehouse connector.
 * Document tables are pushed one by one into storage accessors, and global variables pass straight
 * through StorageConnector. Label editing and printing default to the InventoryLabel.xaml
 * template.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace Alnotor.InventoryChecking
{
	/// <summary>
	/// This class implements AddIn.Inv.TerminalConnector object, that allows to run main application on ZalvaVik or PocketConsole terminals.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[System.Runtime.InteropServices.Guid("04A539C6-D823-4adc-B34B-72137E617DAB")]
	[System.Runtime.InteropServices.ProgId("AddIn.Inv.TerminalConnector")]
	public class TerminalConnector : Warehouse.TerminalConnector
	{
		public TerminalConnector()
			: base()
		{ }

		public override bool UploadDocumentTables(Warehouse.DocumentTableCollection docTables)
		{
			bool r = false;
			// Every table is attempted even after a failure; the OR makes the result true if at
			// least one upload succeeds, and false for an empty collection.
			foreach (Warehouse.DocumentTable docTable in docTables)
			{
				r |= UploadDocumentTable(docTable);
			}
			return r;
		}

		public override bool UploadDocumentTable(Warehouse.DocumentTable docTable)
		{
			Warehouse.TableAccessor acc = null;
			try
			{
				acc = StorageConnector.GetTableAccessor(docTable.Name);
				if (acc == null)
					return false;
				// Once an accessor exists, the finally block calls EndUpload whether Upload
				// succeeds or throws; a missing accessor returns false without calling either.
				acc.BeginUpload(true);
				acc.Upload(docTable.Rows);
				return true;
			}
			catch (Exception e)
			{
				// Failures are logged with the table name and reported as false instead of
				// propagating.
				Log.Write("AddIn.Inv.TerminalConnector::UploadDocumentTable failed: Имя таблицы = " + docTable.Name, e);
				return false;
			}
			finally
			{
				if (acc != null)
					acc.EndUpload();
			}
		}

		protected override void RegisterExtensionInternal(ref string bstrExtensionName)
		{
			bstrExtensionName = "Inv.TerminalConnector";
		}

		public override Warehouse.GlobalVars GetTerminalGlobalVars()
		{
			return StorageConnector.GetGlobalVars();
		}

		public override bool SetTerminalGlobalVars(Warehouse.GlobalVars gvars)
		{
			// Always reports success; an exception from SetGlobalVars reaches the caller instead.
			StorageConnector.SetGlobalVars(gvars);
			return true;
		}

		public bool OpenLabelEditor()
		{
			return OpenLabelEditor("InventoryLabel.xaml");
		}

		/// <summary>
		/// Выполняет печать этикеток по набору строк
		/// </summary>
		public bool PrintLabelsFromRows(Warehouse.RowCollection InventoryTable, bool preview)
		{
			return PrintLabelsFromRowsExt("InventoryLabel.xaml", InventoryTable, preview);
		}

		public bool PrintLabelsFromRowsExt(string templateName, Warehouse.RowCollection InventoryTable, bool preview)
		{
			// The base call may fill pdfPath by reference, but that value is dropped and only the
			// boolean is returned.
			string pdfPath = string.Empty;
			return base.PrintLabelsFromRows(templateName, InventoryTable, preview, ref pdfPath);
		}
	}
}
