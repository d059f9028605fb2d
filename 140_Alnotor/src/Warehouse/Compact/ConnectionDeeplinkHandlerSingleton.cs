/*
 * Keeps one lazily created instance that records which device base a deep-link URL points to. A
 * static check tells whether the main activity was opened by an http or https link containing
 * .apk. SetAppInfoFromDeeplink matches each base's Id as a substring of the URL and stores the
 * match in LastAppInstanceInfo for later reads.
 */
using System;
using Android.App;
using Android.Content;
using Alnotor.CompactForms;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.Compact.Infrastructure.AppSelection;
using Newtonsoft.Json;

namespace Alnotor.Warehouse.Compact
{
    public class ConnectionDeeplinkHandlerSingleton
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode builds the instance once, even under concurrent first
        /// access.
        /// </summary>
        private static readonly Lazy<ConnectionDeeplinkHandlerSingleton> _instance =
            new Lazy<ConnectionDeeplinkHandlerSingleton>(() => new ConnectionDeeplinkHandlerSingleton());

        private ConnectionDeeplinkHandlerSingleton()
        {
        }

        public static ConnectionDeeplinkHandlerSingleton Instance => _instance.Value;

        public AppInstanceInfo LastAppInstanceInfo { get; private set; }

        public static bool IsLaunchByDeeplink(MainActivity activity)
        {
            if (activity == null)
                return false;

            var intent = activity.Intent;

            if (intent == null)
                return false;

            var data = intent.Data;
            {
                if (data == null)
                    return false;

                // The scheme is compared case-insensitively. Only http and https count, and then
                // only when the full data string contains .apk.
                if (data.Scheme.ToLowerInvariant() == "https"
                    || data.Scheme.ToLowerInvariant() == "http")
                {
                    if (intent.DataString.Contains(".apk"))
                        return true;
                }
            }

            return false;
        }

        public bool SetAppInfoFromDeeplink(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            try
            {
                var list = AppsOps.GetAppOps().GetDeviceBases();

                AppInstanceInfo lastAppInfo = null;
                // Each base whose Id occurs in the URL replaces the previous match, so the last
                // one in list order wins. With no match, LastAppInstanceInfo is reset to null.
                foreach (var oneInfo in list)
                {
                    if (url.Contains(oneInfo.Id))
                    {
                        lastAppInfo = oneInfo;
                    }
                }

                LastAppInstanceInfo = lastAppInfo;
                return lastAppInfo != null;
            }
            catch (Exception e)
            {
                // Because the assignment comes after the loop, a failure leaves the previous
                // LastAppInstanceInfo unchanged.
                Log.Write(e, Log.LogType.Server);
                return false;
            }
        }
    }
}
