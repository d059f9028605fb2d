/*
 * An IServiceConnection that also reports its connection state through IsConnected.
 */
using Android.Content;
using Android.OS;
using Android.App;
using Java.Lang;

namespace Alnotor.Warehouse.Compact.Plugins
{
    public interface IPluginConnection : IServiceConnection
    {
        bool IsConnected { get; }
    }
}
