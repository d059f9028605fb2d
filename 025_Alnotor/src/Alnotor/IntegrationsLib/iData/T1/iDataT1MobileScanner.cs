using Android.Content;
using Android.Media;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Alnotor.Warehouse.Compact.DeviceDependency;
using Alnotor.Warehouse.Compact.Preferences;
using Alnotor.Compact.Hardware.iData;

namespace Alnotor.IntegrationsLib.iData.T1
{
	/// <summary>
	/// Class for working with Iscan2500 on T1 devices based on Android
	/// </summary>
	public class iDataT1MobileScanner : iData25Scanner
	{
		/// <summary>
		/// Creating a class for working with Iscan2500 on T1 devices based on Android
		/// </summary>
		/// <param name="context">Application context</param>
		public iDataT1MobileScanner(Context context) : base(context)
		{
			this.context = context;
			// The API object is built with the same context the base class receives.
			scannerAPI = new iData25ScannerAPI(context);
		}

		/// <summary>
		/// Reports false so callers know this scanner's settings cannot be edited; ShowSettings
		/// then only explains that to the user.
		/// </summary>
		public override bool IsSettingsAvailable
		{
			get { return false; }
		}

		public override void ShowSettings()
		{
			Alnotor.CompactForms.MessageBox.Show(AppPreferencesActivity.TheActivity, LR.Get("Changing the scanner settings for this mobile device is not supported in the current version."),
					LR.Get("Barcode reader settings"));
		}
	}
}
