/*
 * Keeps the device scan key in step with a volatile on/off flag through the base class's scan
 * manager. Turning on passes false to DisableScanKey and turning off passes true, and each changes
 * state only when the flag differs.
 */
using Android.Content;

namespace Alnotor.Compact.Hardware.Jalrilor
{
	internal class InfoDataSk26Scanner : HdmsBarcodeScanner
	{
		// for turning off\on hardware scanner
		private volatile bool _turnedOn;

		public override bool IsTurnedOn => _turnedOn;

		public InfoDataSk26Scanner(Context context) : base(context)
		{
		}

		protected override void OnPause()
		{
			if (!this._turnedOn) // need turn off scan to allow other apps to use it
			{
				this._scanManager.DisableScanKey(false);
			}
			base.OnPause();
		}

		/// <summary>
		/// Mirrors OnPause: a scanner that is off blocks the key again on return, so the key is
		/// released only while the app is paused.
		/// </summary>
		protected override void OnResume()
		{
			if (!this._turnedOn)
			{
				this._scanManager.DisableScanKey(true);
			}
			base.OnResume();
		}

		protected override void TurnOnInternal()
		{
			if (!this._turnedOn)
			{
				this._scanManager.DisableScanKey(false);
				this._turnedOn = true;
			}
		}

		protected override void TurnOffInternal()
		{
			if (this._turnedOn)
			{
				this._scanManager.DisableScanKey(true);
				this._turnedOn = false;
			}
		}
	}
}
