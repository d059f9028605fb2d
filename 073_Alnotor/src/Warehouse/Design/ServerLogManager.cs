/*
 * Gives the log base manager the server's error log text from the connector, the file name
 * server_errors.log and a localized caption.
 */
using MultiLang;

namespace Alnotor.Warehouse.Design
{
	internal class ServerLogManager : LogBaseManager
	{
		public ServerLogManager(Alnotor.Warehouse.StorageConnector connector, EnvironmentHost envHost)
			: base(connector, envHost)
		{
		}

		public override string GetLogInternal()
		{
			return connector.GetServerErrorsLog();
		}
		public override string GetDisplayText()
		{
			return "Server log".Tr("BLJd8A-2348");
		}
		public override string GetLogFileName()
		{
			return "server_errors.log";
		}
	}
}
