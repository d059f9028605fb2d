/*
 * Exposes an Android service connection as an awaitable task: BinderTask finishes with the binder
 * once the service connects, or faults if it disconnects first.
 */
using Alnotor.Warehouse.Compact.Core.DeviceDependency;
using Android.OS;
using Android.Runtime;
using Android.App;
using Android.Content;
using System.Threading.Tasks;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
  internal sealed class AtolSharpServiceConnection : ISharpServiceConnection
  {
    private readonly TaskCompletionSource<IBinder> _binderTcs = new TaskCompletionSource<IBinder>();

    public Task<IBinder> BinderTask { get { return _binderTcs.Task; } }

    public void OnServiceConnected(ComponentName name, IBinder service)
    {
      // Try-variants let later callbacks on a finished task be ignored rather than throw, so only
      // the first connect or disconnect sets the outcome.
      _binderTcs.TrySetResult(service);
    }

    public void OnServiceDisconnected(ComponentName name)
    {
      _binderTcs.TrySetException(new System.Exception("Service disconnected"));
    }
  }
}
