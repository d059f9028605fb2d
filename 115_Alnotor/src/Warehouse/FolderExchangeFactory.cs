/*
 * Builds the folder-mode set of exchangers: it checks and keeps one application instance and one
 * storage connector, and reports its mode as Folder. Each create call builds a new common, table
 * or cell exchanger and passes it the same two stored objects. Callers therefore get a separate
 * exchanger per call, all working from one instance and one connector.
 */
using System;
using Alnotor.Infrastructure;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class FolderExchangeFactory : IExchangeFactory
    {
        AppInstance app;
        StorageConnector connector;

        public FolderExchangeFactory
        (
            AppInstance app,
            StorageConnector connector
        )
        {
            // Both arguments are checked before either is stored, so a factory that fails to
            // construct never holds half its state.
            if (app == null)
                throw new ArgumentNullException("app");
            if (connector == null)
                throw new ArgumentNullException("connector");

            this.app = app;
            this.connector = connector;
        }

        public AppInstanceMode Mode
        {
            get
            {
                return AppInstanceMode.Folder;
            }
        }

        public ICommonExchanger CreateCommonExchanger()
        {
            return new FolderExchangeHelper(app, connector);
        }

        public ITableExchanger CreateTableExchanger()
        {
            return new TableFolderExchanger(app, connector);
        }

        public ICellExchanger CreateCellExchanger()
        {
            return new CellFolderExchanger(app, connector);
        }
    }
}
