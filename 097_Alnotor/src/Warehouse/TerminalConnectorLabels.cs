// Written from its caller (097's InventoryChecking/TerminalConnector, AddIn.Inv.TerminalConnector): the members it calls on
// its base, the label editor and label printing, over 126's Alnotor.Printing.PrintUtility (templates in the driver's folder).
using System;
using System.Collections.Generic;
using Alnotor.Printing;

namespace Alnotor.Warehouse
{
	public partial class TerminalConnector
	{
		protected StorageConnector StorageConnector { get { return storageConnector; } }

		public bool OpenLabelEditor(string templateName)
		{
			try
			{
				new PrintUtility(GetDriverAppDataFolder()).OpenLabelEditor(templateName);
				return true;
			}
			catch (Exception e)
			{
				SetLastError(e);
				return false;
			}
		}

		/// <summary>Prints one label a row (its fields by name); printerName gets the printer the labels went to.</summary>
		public bool PrintLabelsFromRows(string templateName, RowCollection rows, bool preview, ref string printerName)
		{
			try
			{
				var records = new List<Dictionary<string, object>>();
				foreach (Row row in rows)
				{
					var record = new Dictionary<string, object>();
					foreach (FieldValue field in row.Fields)
						record[field.FieldName] = field.Value;
					records.Add(record);
				}
				printerName = new PrintUtility(GetDriverAppDataFolder()).PrintLabels(templateName, records, preview);
				return true;
			}
			catch (Exception e)
			{
				SetLastError(e);
				return false;
			}
		}
	}
}
