/*
 * Listens for Android connectivity broadcasts and forwards only real changes of the device's
 * connected state to the common network info, as adapter bind or unbind callbacks. The last known
 * state is read at construction and compared with a fresh check after each broadcast.
 */
using Android.App;
using Android.Content;
using Android.Net;
using System.Threading.Tasks;

namespace Alnotor.Warehouse.Compact.Exchanging
{
    [Android.Runtime.Preserve(AllMembers = true)]
    public class ConnectivityChangeBroadcastReceiver : BroadcastReceiver
	{
		bool isConnected;
        ConnectivityManager connectivityManager;

        public ConnectivityChangeBroadcastReceiver()
        {
            isConnected = this.IsConnected;
        }

        private ConnectivityManager ConnectivityManager
        {
            get
            {
                // The service is fetched again when it has not been obtained yet or when its
                // native handle has been released.
                if ((connectivityManager == null) || (connectivityManager.Handle == System.IntPtr.Zero))
                {
                    connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
                }
                return connectivityManager;
            }
        }

        private bool IsConnected
        {
            get
            {
                try
                {
                    // API level 21 and later enumerate Network objects, while older levels use the
                    // network info list. A network whose info cannot be read is skipped.
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                    {
                        foreach (var net in ConnectivityManager.GetAllNetworks())
                        {
                            try
                            {
                                if (ConnectivityManager.GetNetworkInfo(net).IsConnected) return true;
                            }
                            catch { }
                        }
                    }
                    else
                    {
                        foreach (var net in ConnectivityManager.GetAllNetworkInfo())
                        {
                            if ((net != null) && net.IsAvailable && net.IsConnected) return true;
                        }
                    }

                    return false;
                }
                catch
                {
                    // Any failure while reading connectivity is treated as disconnected.
                    return false;
                }
            }
        }

        public override async void OnReceive(Context context, Intent intent)
        {
			if (intent.Action != ConnectivityManager.ConnectivityAction) return;
            // The state is read half a second after the broadcast rather than at once.
            await Task.Delay(500);

			var newIsConnected = IsConnected;
			if (newIsConnected == isConnected) return;

			// The new state is stored before the null check, so a change seen while no network
			// manager exists is not reported later.
			isConnected = newIsConnected;

			var networkManager = CommonDevice.Current?.NetworkInfo;
			if (networkManager == null) return;

			if (isConnected)
				networkManager.OnAdapterBindCallback();
			else
				networkManager.OnAdapterUnbindCallback();
		}
	}
}
