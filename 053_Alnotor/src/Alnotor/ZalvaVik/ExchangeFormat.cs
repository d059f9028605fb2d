namespace Alnotor.ZalvaVik {

	/// <summary>
	/// Exchange data formats
	/// </summary>
	public enum ExchangeFormat {

		/// <summary>
		/// MS Excel format: *.xls
		/// </summary>
		Xls = 0,
		/// <summary>
		/// CSV-Tab
		/// </summary>
		Csv = 1,
		/// <summary>
		/// CSV-Comma
		/// </summary>
		CsvComma = 2,
		/// <summary>
		/// XML
		/// </summary>
		Xml = 0x3,
		/// <summary>
		/// Excel 2007 OpenXML
		/// </summary>
		Xlsx = 0x4,
	}
}
