namespace Alnotor.Reporting
{
	/// <summary>
	/// Аргументы печати нового API
	/// </summary>
	public class PrintArgs
	{
		/// <summary>
		/// Создает экземпляр, конструктор по умолчанию
		/// </summary>
		/// <param name="serverName"></param>
		/// <param name="printerName"></param>
		/// <param name="printTicketXml"></param>
		public PrintArgs(string serverName, string printerName, string printTicketXml)
		{
			// Any of the three values may be empty; FlowDocumentPrintedReport treats an empty one
			// as a reason to show the dialog.
			ServerName = serverName;
			PrinterName = printerName;
			PrintTicketXml = printTicketXml;
		}

		/// <summary>
		/// Имя сервера
		/// </summary>
		public string ServerName { get; private set; }

		/// <summary>
		/// Имя принтера
		/// </summary>
		public string PrinterName { get; private set; }

		/// <summary>
		/// Конфигурация принтера (формат страницы, отступы)
		/// </summary>
		public string PrintTicketXml { get; private set; }

		/// <summary>
		/// Имя принтера для отображения пользователю
		/// </summary>
		public string Name { get; set; }
	}
}
