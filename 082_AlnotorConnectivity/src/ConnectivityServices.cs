/*
 * Narrows an arbitrary object to IConnector, and returns null for null or for any object that does
 * not implement that interface.
 */
namespace Alnotor.Connectivity
{
    /// <summary>
    /// Provides additional services for connector and plugin classes.
    /// </summary>
    public sealed class ConnectivityServices
    {
        public static IConnector UnwrapConnector(object possiblyConnector)
        {
            if (possiblyConnector is IConnector)
            {
                return possiblyConnector as IConnector;
            }

            return null;
        }
    }
}
