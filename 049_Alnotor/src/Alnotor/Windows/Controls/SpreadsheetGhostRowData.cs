using System.Windows;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// What a ghost row shows under one data adapter column: a fixed text, or SumAboveValue for the
	/// sum of the column's rows.
	/// </summary>
	public class SpreadsheetGhostRowData
	{
		public const string SumAboveValue = "{SumAbove}";

		public string ColumnName { get; set; }

		public string Value { get; set; }

		public TextAlignment? Alignment { get; set; }
	}
}
