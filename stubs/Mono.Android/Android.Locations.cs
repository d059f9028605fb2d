// Stand-in for Android.Locations of Mono.Android, for 140's GeoLocationService. The device's location
// providers ("gps", "network") are off until the device's side enables them (LocationManager.Enable, for a test); a
// fix the device's side reports (LocationManager.Report) is its provider's last known location and reaches the
// listeners registered for that provider. No geocoder is installed (Geocoder.IsPresent false: no address is found).
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        static readonly HashSet<string> enabled = new HashSet<string>();
        static readonly Dictionary<string, Location> lastKnown = new Dictionary<string, Location>();
        static readonly List<KeyValuePair<string, ILocationListener>> listeners = new List<KeyValuePair<string, ILocationListener>>();

        public bool IsProviderEnabled(string provider)
        {
            lock (enabled)
                return enabled.Contains(provider);
        }

        public void RequestLocationUpdates(string provider, long minTimeMs, float minDistanceM, ILocationListener listener)
        {
            lock (enabled)
                listeners.Add(new KeyValuePair<string, ILocationListener>(provider, listener));
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (enabled)
                listeners.RemoveAll(pair => pair.Value == listener);
        }

        public Location GetLastKnownLocation(string provider)
        {
            lock (enabled)
                return lastKnown.TryGetValue(provider, out Location location) ? location : null;
        }

        /// <summary>The device's side: the provider is switched on (or off, with its last fix forgotten).</summary>
        public static void Enable(string provider, bool on = true)
        {
            lock (enabled)
            {
                if (on)
                    enabled.Add(provider);
                else
                {
                    enabled.Remove(provider);
                    lastKnown.Remove(provider);
                }
            }
        }

        /// <summary>The device's side: its provider has a fix.</summary>
        public static void Report(Location location)
        {
            List<ILocationListener> toTell = new List<ILocationListener>();
            lock (enabled)
            {
                lastKnown[location.Provider] = location;
                foreach (var pair in listeners)
                    if (pair.Key == location.Provider)
                        toTell.Add(pair.Value);
            }
            foreach (var listener in toTell)
                listener.OnLocationChanged(location);
        }
    }

    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }

        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>Metres.</summary>
        public float Accuracy { get; set; }
        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long Time { get; set; }
    }

    public interface ILocationListener : Android.Runtime.IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Android.OS.Bundle extras);
    }

    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    public sealed class Geocoder : Java.Lang.Object
    {
        public Geocoder(Android.Content.Context context, Java.Util.Locale locale) { }

        public static bool IsPresent => false;

        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) =>
            Task.FromResult<IList<Address>>(new List<Address>());
    }

    public class Address : Java.Lang.Object
    {
        public int MaxAddressLineIndex => -1;
        public string GetAddressLine(int index) => null;
    }
}
