/*
 * Exposes the plugin connectors of the current connectivity manager, together with a serializer
 * preset with the warehouse model assembly and several named connectivity types.
 */
using System.Collections.Generic;
using Alnotor.Connectivity;
using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;
using Alnotor.Warehouse.Plugins;

namespace Alnotor.Warehouse
{
    public class PluginManager : IPluginManager
    {
        /// <summary>
        /// Evaluated lazily on each enumeration, so it reflects whichever manager is current at
        /// that moment. It yields nothing when there is no manager and skips connectors that are
        /// not IPlugin.
        /// </summary>
        public IEnumerable<IPlugin> AllPlugins
        {
            get
            {
                if (ConnectivityManagement.ConnectivityManager == null)
                    yield break;

                foreach (var plugin in ConnectivityManagement.ConnectivityManager.Connectors)
                {
                    if (plugin is IPlugin)
                        yield return (IPlugin)plugin;
                }
            }
        }

        /// <summary>
        /// Builds a separate XmlSerializer rather than using the shared warehouse one. The names
        /// given are those the types are registered under. Three registrations pass true, while the
        /// pallets, environment and collector mappings use the default.
        /// </summary>
        public PluginManager()
        {
            ConnectivitySerializer = new XmlSerializer();
            ConnectivitySerializer.TypeProvider.AddAssembly(typeof(WarehouseModel).Assembly);
            ConnectivitySerializer.TypeProvider.Add(typeof(StringCollection), "StringCollection", true);
            ConnectivitySerializer.TypeProvider.Add(typeof(InvokeResult), "InvokeResult", true);
            ConnectivitySerializer.TypeProvider.Add(typeof(FieldValue), "FieldValue", true);
            ConnectivitySerializer.TypeProvider.Add(typeof(PalletsBookObject), "PalletsBook");
            ConnectivitySerializer.TypeProvider.Add(typeof(EnvironmentObject), "Environment");
            ConnectivitySerializer.TypeProvider.Add(typeof(ServerCollectionCollector), "ServerCollectionBase");
        }

        public XmlSerializer ConnectivitySerializer { get; private set; }
    }
}
