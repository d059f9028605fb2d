/*
 * Builds an Intent that opens the system app-details settings screen for one package, where the
 * user can manage that app's permissions.
 */
using Android.Content;
using Android.Net;
using System;

namespace Alnotor.Warehouse.Compact.Intents
{
    public static class PermissionSettingsIntentFactory
    {
        public static Intent CreateApplicationDetailsSettingsIntent(string packageName)
        {
            if (string.IsNullOrEmpty(packageName))
            {
                throw new ArgumentException(nameof(packageName), nameof(packageName));
            }

            var intent = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS");
            // Produces a URI of the form package:<name>, which is how this settings action
            // identifies the app.
            intent.SetData(Android.Net.Uri.FromParts("package", packageName, null));
            intent.AddFlags(ActivityFlags.NewTask);
            return intent;
        }
    }
}
