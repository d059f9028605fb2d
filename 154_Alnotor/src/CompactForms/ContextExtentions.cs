using Android;
using Android.Content;
using Android.OS;
using Java.Lang;

using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Android.Content.PM;
using System.Linq;

namespace Alnotor.CompactForms
{
    public static class ContextExtentions
    {
        /// <summary>
		/// Determines whether the specified permission is granted.
		/// Below API level 23 permissions are granted at install time, so the result is always true.
		/// </summary>
		/// <returns><c>true</c> if the permission is granted; otherwise, <c>false</c>.</returns>
		/// <param name="context">Context.</param>
		/// <param name="permission">Permission name.</param>
		public static bool CheckHavePermission(this Context context, string permission)
		{
			bool result = false;
			if ((int)Build.VERSION.SdkInt >= 23)
				result =  ContextCompat.CheckSelfPermission(context, permission) == Permission.Granted;
			else
				result = true;

			return result;
		}

		public static bool ManifestHasPermission(this Context context, string permission)
		{
			try
			{
				// Any lookup failure, or no requested permissions, gives false.
				var info = context.PackageManager.GetPackageInfo(context.PackageName, PackageInfoFlags.Permissions);
				if (info.RequestedPermissions != null)
				{
					return info.RequestedPermissions.Contains(permission);
				}				
			}
			catch { }
			return false;
		}

		/// <summary>
		/// Blocking prompt with a single OK button that runs the callback, shown on the UI thread.
		/// </summary>
		public static void ShowMessagePermission(this Context context, string dialogMessage, System.Action callback)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(context);
			builder.SetTitle(LR.Get("Getting permissions "));
			builder.SetMessage(dialogMessage);
			builder.SetCancelable(false);
			builder.SetPositiveButton("OK", delegate { callback?.Invoke(); });
			FormStack.InvokeIfNeeded(new System.Threading.ThreadStart(() => builder.Create().Show()), true);
		}
	}
}
