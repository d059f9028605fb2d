// Stand-in for Android.Net's connectivity service of Mono.Android (Xamarin/.NET for Android), as 140's
// ConnectivityChangeBroadcastReceiver calls it (Context.ConnectivityService). No network is here: the lists are empty.
namespace Android.Net
{
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        public Network[] GetAllNetworks() => new Network[0];

        public NetworkInfo GetNetworkInfo(Network network) => null;

        public NetworkInfo[] GetAllNetworkInfo() => new NetworkInfo[0];
    }

    public sealed class Network : Java.Lang.Object { }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; }
        public bool IsAvailable { get; }
    }
}
