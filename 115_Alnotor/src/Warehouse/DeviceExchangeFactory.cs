/*
 * Builds the device-mode set of exchangers: it checks and keeps one application instance and one
 * storage connector, and reports its mode as Device. Each create call builds a new common, table
 * or cell exchanger and passes it the same two stored objects. Callers therefore get a separate
 * exchanger per call, all working from one instance and one connector.
 */
using System;
using Alnotor.Infrastructure;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
    [ComVisible(false)]
    public class DeviceExchangeFactory : IExchangeFactory
    {
        AppInstance app;
        StorageConnector connector;

        public DeviceExchangeFactory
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
                return AppInstanceMode.Device;
            }
        }

        public ICommonExchanger CreateCommonExchanger()
        {
            return new DeviceExchangeHelper(app, connector);
        }

        public ITableExchanger CreateTableExchanger()
        {
            return new TableDeviceExchanger(app, connector);
        }

        public ICellExchanger CreateCellExchanger()
        {
            return new CellDeviceExchanger(app, connector);
        }
    }
}
