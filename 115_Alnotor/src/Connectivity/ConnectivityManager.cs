/*
 * Holds one ConnectorCollection, created with the manager and exposed read-only through
 * Connectors.
 */
namespace Alnotor.Connectivity
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ConnectivityManager
    {
        private ConnectorCollection connectors = new ConnectorCollection();
        public ConnectivityManager() { }

        public ConnectorCollection Connectors { get { return connectors; } }
    }
}
