/*
 * Defines a DataTable with three text columns and one decimal column. Each column gets spreadsheet
 * layout hints stored in its ExtendedProperties under keys from Spreadsheet.
 */
using System.Data;
using System.Windows;
using Alnotor.Reporting;
using Alnotor.Windows.Controls;

namespace Alnotor.StockTaking
{
	public class InventoryItemTable : DataTable
	{
		public InventoryItemTable()
		{
			TableName = "Номенклатура";
			
			Columns.Add("Артикул", typeof(string));
			Columns.Add("Наименование", typeof(string));
			Columns.Add("Штрихкоды", typeof(string));
			Columns.Add("Цена", typeof(decimal));

			// Each key goes on a column only once, because ExtendedProperties.Add throws if that
			// column already has the key.
			Columns["Наименование"].ExtendedProperties.Add(Spreadsheet.ColumnAlignmentProperty, TextAlignment.Left);
			Columns["Наименование"].ExtendedProperties.Add(Spreadsheet.ColumnWidthProperty, 270.0d);
			Columns["Артикул"].ExtendedProperties.Add(Spreadsheet.ColumnWidthProperty, 150.0d);
			Columns["Штрихкоды"].ExtendedProperties.Add(Spreadsheet.ColumnWidthProperty, 130.0d);
			// N3 shows three decimal places, so 12.5 is displayed as 12.500, with separators set
			// by the culture.
			Columns["Цена"].ExtendedProperties.Add(Spreadsheet.ColumnFormatProperty, "N3");
			Columns["Цена"].ExtendedProperties.Add(Spreadsheet.ColumnAlignmentProperty, TextAlignment.Right);
			Columns["Цена"].ExtendedProperties.Add(Spreadsheet.ColumnWidthProperty, 80.0d);
		}
	}
}
