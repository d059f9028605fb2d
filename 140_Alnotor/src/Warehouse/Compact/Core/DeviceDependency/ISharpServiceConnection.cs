/*
 * Mirrors Android's ServiceConnection callbacks, passing a bound service's binder and its
 * disconnection to C# code.
 */
using Android.Content;
using Android.OS;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
  public interface ISharpServiceConnection
  {
    void OnServiceConnected(ComponentName name, IBinder service);
    void OnServiceDisconnected(ComponentName name);
  }
}
