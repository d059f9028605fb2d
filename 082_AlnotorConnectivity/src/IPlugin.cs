// IPlugin, moved here from Plugins.cs: the model (Alnotor.Warehouse.Com) compiles it, as its plug-in manager
// lists plug-ins; 082's connectors build on the model.

namespace Alnotor.Connectivity
{
    /// <summary>
    /// Интерфейс для реализации клиентской логики
    /// </summary>
    public interface IPlugin : IConnectivityBase
    {
        /// <summary>
        /// Called when the plugin is unloaded; it is the place to release whatever was acquired
        /// while the plugin was running.
        /// </summary>
        void Deinitialize();
    }
}
