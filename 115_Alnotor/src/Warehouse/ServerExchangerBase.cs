/*
 * Holds what server exchangers share: a storage connector and either a server address or an
 * application instance, each checked on construction. Which of the two is set depends on the
 * constructor used, and the other stays null. DataStorage reads through the connector on each
 * access instead of keeping its own copy.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	public abstract class ServerExchangerBase
	{
		/// <summary>
		/// Null when built from an instance and never empty otherwise, so derived classes can test
		/// it to see which field they hold.
		/// </summary>
		protected string _strServerUrl;
		protected Alnotor.Infrastructure.AppInstance currentApp;
		protected StorageConnector storageConnector;

		public ServerExchangerBase
			(
			string strServerUrl,
			StorageConnector storageConnector
			)
		{
			// An empty address is refused here just as null is.
			if (string.IsNullOrEmpty(strServerUrl))
				throw new ArgumentNullException("strServerUrl");
			if (storageConnector == null)
				throw new ArgumentNullException("storageConnector");

			this._strServerUrl = strServerUrl;
			this.storageConnector = storageConnector;
		}

		public ServerExchangerBase
			(
			Alnotor.Infrastructure.AppInstance currentApp,
			StorageConnector storageConnector
			)
		{
			if (currentApp == null)
				throw new ArgumentNullException("currentApp");
			if (storageConnector == null)
				throw new ArgumentNullException("storageConnector");

			this.currentApp = currentApp;
			this.storageConnector = storageConnector;
		}

		public DataStorage DataStorage
		{
			get
			{
				return storageConnector.DataStorage;
			}
		}
	}

}
