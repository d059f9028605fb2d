/*
 * Extension helpers for WPF table rows: they reach the owning row group and table through Parent,
 * read the row's non-public Index property by reflection, and copy five text-formatting properties
 * onto another row.
 */
using System.Reflection;

namespace System.Windows.Documents
{
	public static class TableRow_ExternalMethods
	{
		public static Table GetTable(this TableRow row)
		{
			return (row.Parent as TableRowGroup).Parent as Table;
		}

		public static TableRowGroup GetRowGroup(this TableRow row)
		{
			return row.Parent as TableRowGroup;
		}

		public static int GetIndex(this TableRow row)
		{
			return (int) typeof(TableRow).GetProperty("Index", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(row, null);
		}

		public static void ApplyStyleTo(this TableRow row, TableRow target)
		{
			target.TextEffects = row.TextEffects;
			target.FontFamily = row.FontFamily;
			target.FontSize = row.FontSize;
			target.FontStyle = row.FontStyle;
			target.FontWeight = row.FontWeight;
		}
	}
}
