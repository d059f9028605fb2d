/*
 * Reports whether the device has any app able to open a web link, by resolving a view intent for a
 * fixed URL through the package manager; a null resolution means none.
 */
using System;
using Android.Content;
using Android.Net;

namespace Alnotor.Warehouse.Compact.Utils
{
    static class AndroidHelper
	{
		static readonly Android.Net.Uri UrlForTests = Android.Net.Uri.Parse("https://www.vendor.example/");

		/// <summary>
		/// Checks whether any Browser APK installed 
		/// </summary>
		public static Boolean IsAnyBrowserApkInstalled()
		{
		    var browserIntent = new Intent(Intent.ActionView, UrlForTests);

		    var resolveInfo = browserIntent.ResolveActivity(Common.Context.PackageManager);
		    return resolveInfo != null;
		}
	}
}
