/*
 * Builds the server-mode set of exchangers and reports its mode as Server. It can be built either
 * from a server address or from an application instance, and each constructor sets only its own
 * field plus the storage connector. Each create call checks which of the two was set and passes
 * that one, with the connector, to a new common, table or cell exchanger.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class ServerExchangeFactory : IExchangeFactory
    {
        /// <summary>
        /// Set only by the address constructor and left null by the instance constructor; the
        /// create methods use this to tell the two cases apart.
        /// </summary>
        string _strServerUrl;
        /// <summary>
        /// Set only by the instance constructor and left null when the factory is built from an
        /// address.
        /// </summary>
        Alnotor.Infrastructure.AppInstance app;
        StorageConnector connector;

        public ServerExchangeFactory
        (
            string strServerUrl, 
            StorageConnector connector
        )
        {
            // An empty string is rejected as well as null, so a stored address is never empty. As
            // a result, IsNullOrEmpty in the create methods is true only for a factory built from
            // an instance.
            if (string.IsNullOrEmpty(strServerUrl))
                throw new ArgumentNullException("strServerUrl");
            if (connector == null)
                throw new ArgumentNullException("connector");

            _strServerUrl = strServerUrl;
            this.connector = connector;
        }

        public ServerExchangeFactory
        (
            Alnotor.Infrastructure.AppInstance app,
            StorageConnector connector
        )
        {
            if (app == null)
                throw new ArgumentNullException("app");
            if (connector == null)
                throw new ArgumentNullException("connector");

            this.app = app;
            this.connector = connector;
        }

        public Alnotor.Infrastructure.AppInstanceMode Mode
        {
            get
            {
                return Alnotor.Infrastructure.AppInstanceMode.Server;
            }
        }

        public ICommonExchanger CreateCommonExchanger()
        {
            // A factory built from an instance has a null address, so this branch passes app. One
            // built from an address has a null app and takes the address path below.
            if (string.IsNullOrEmpty(_strServerUrl))
            {
                return new ServerExchangeHelper(app, connector);
            }
            return new ServerExchangeHelper(_strServerUrl, connector);
        }

        public ITableExchanger CreateTableExchanger()
        {
            // Like the common exchanger, the table and cell exchangers take the address when the
            // factory was built from one, otherwise the application instance.
            if (string.IsNullOrEmpty(_strServerUrl))
                return new TableServerExchanger(app, connector);
            return new TableServerExchanger(_strServerUrl, connector);
        }

        public ICellExchanger CreateCellExchanger()
        {
            if (string.IsNullOrEmpty(_strServerUrl))
                return new CellServerExchanger(app, connector);
            return new CellServerExchanger(_strServerUrl, connector);
        }
    }
}
