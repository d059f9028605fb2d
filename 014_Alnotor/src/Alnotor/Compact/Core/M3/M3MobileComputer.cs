/*
 * Describes the device for the rest of the app. It reports fixed capabilities, builds a device
 * identifier and creates the M3Scanner and the BluetoothInterface lazily on first use. The
 * identifier joins a cleaned model name to a cleaned serial number. The keyboard and arrow flags
 * are found by testing Android.OS.Build.Model for substrings. M3us20wMobileComputer derives from
 * this class, replaces the scanner and the identifier logic, and falls back through
 * GetModelAndCodeBase.
 */
using System;
using Alnotor.Compact;
using Alnotor.Compact.Common;
using Alnotor.Compact.Core;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.M3
{
	public class M3MobileComputer : MobileComputer
	{
		M3Scanner _scanner;
		Android.Content.Context _context;

		public M3MobileComputer(Android.Content.Context context)
		{
			_context = context;
		}

		/// <summary>
		/// These handlers only read Scanner, so the scanner is created by the time they return.
		/// </summary>
		void OnActivityResume(object sender, EventArgs e)
		{
			var sc = Scanner;
		}

		void OnActivityPause(object sender, EventArgs e)
		{
            var sc = Scanner;
		}


		protected override string GetManufacturer()
		{
			return "M3MOBILE";
		}

		/// <summary>
		/// Exposes MobileComputer's implementation to subclasses and skips the override below, so a
		/// subclass can fall back to the generic identifier.
		/// </summary>
		protected string GetModelAndCodeBase()
		{
			return base.GetModelAndCode();
		}

		/// <summary>
		/// Removes a leading "M3" and every dash from the model, so "M3M200S4-0190093422" becomes
		/// "M200S40190093422". It then takes Build.Serial. If that is "unknown", it tries GetSerial
		/// and uses an empty string if that call throws.
		/// </summary>
		protected override string GetModelAndCode()
		{
            string prefix = Android.OS.Build.Model.Trim(); //M3M200S4-0190093422
			if (prefix.StartsWith("M3"))
				prefix = prefix.Substring(2);
			if (prefix.Contains("-"))
				prefix = prefix.Replace("-","");

			string sn = "unknown";
			try
			{
				sn = Android.OS.Build.Serial;
			}
			catch {  }
			if (sn == "unknown")
			{
				try
				{
					sn = Android.OS.Build.GetSerial();
				}
				catch { sn = ""; }
			}
			// A serial of "ab-12 3" becomes "AB123". An empty result becomes "IDERROR", so the
			// identifier always has text after the dash.
			if (sn == null)
				sn = "";
			sn = sn.Trim().Trim('\0');
			sn = sn.Replace("-", "").Replace(" ", "").ToUpper();
			if(string.IsNullOrEmpty(sn))
			{
				sn = "IDERROR";
			}
			return prefix + "-" + sn;
		}

		public override BarcodeScanner Scanner
		{
			get
			{
				if (_scanner == null)
				{
					_scanner = new M3Scanner(_context);
				}
				return _scanner;
			}
		}



		/// <summary>
		/// Substring tests, so any model name containing one of these markers counts.
		/// </summary>
		public override bool HasArrows
		{
			get
			{
				if (Android.OS.Build.Model.Contains("UL20"))
				{
					return true;
				}
				if (Android.OS.Build.Model.Contains("M3US20W"))
				{
					return true;
				}
                if (Android.OS.Build.Model.Contains("M3US20X"))
                {
                    return true;
                }
				return false;
			}
		}

		public override bool HasNumericKeyboard
		{
			get
			{
				if (Android.OS.Build.Model.Contains("UL20"))
				{
					return true;
				}
				// Only this check adds models containing "10K-", which get a numeric keyboard
				// without arrows or a full keyboard.
				if(Android.OS.Build.Model.Contains("10K-"))
				{
					return true;
				}
				if (Android.OS.Build.Model.Contains("M3US20W"))
				{
					return true;
				}
                if (Android.OS.Build.Model.Contains("M3US20X"))
                {
                    return true;
                }
				return false;
			}
		}

        public override bool HasKeyboard
        {
            get
            {
                if (Android.OS.Build.Model.Contains("UL20"))
                {
                    return true;
                }
                if (Android.OS.Build.Model.Contains("M3US20W"))
                {
                    return true;
                }
                if (Android.OS.Build.Model.Contains("M3US20X"))
                {
                    return true;
                }
                return false;
            }
        }

		BluetoothInterface _bluetooth;
		public override BluetoothInterface Bluetooth
		{
			get
			{
				if (_bluetooth == null)
				{
					_bluetooth = new BluetoothInterface();
				}
				return _bluetooth;
			}
		}

        public override Android.Content.PM.ScreenOrientation? PreferredScreenOrientation { get { return Android.Content.PM.ScreenOrientation.Portrait; } }

        public override void Dispose()
        {
            base.Dispose();
        }
	}
}
