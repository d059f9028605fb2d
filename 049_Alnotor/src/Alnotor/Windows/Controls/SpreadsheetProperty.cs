namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// A per-row or per-column spreadsheet property kept in SpreadsheetProperties.
	/// </summary>
	public class SpreadsheetProperty
	{
		public SpreadsheetProperty(string name, object defaultValue)
		{
			Name = name;
			DefaultValue = defaultValue;
		}

		public string Name { get; private set; }

		public object DefaultValue { get; private set; }
	}
}
