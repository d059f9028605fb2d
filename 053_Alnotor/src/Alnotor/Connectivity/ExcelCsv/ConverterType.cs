namespace Alnotor.Connectivity.ExcelCsv {
	/// <summary>
	/// Тип конвертера
	/// </summary>
	public enum ConverterType {
		/// <summary>
		/// Конвертер в стандартныый Excel формат
		/// </summary>
		Excel,

		/// <summary>
		/// Конвертер в формат Xlsx
		/// </summary>
		Xlsx,

		/// <summary>
		/// Конвертер в csv
		/// </summary>
		Csv,

		/// <summary>
		/// Конвертер в xml
		/// </summary>
		Xml,
	}

}
