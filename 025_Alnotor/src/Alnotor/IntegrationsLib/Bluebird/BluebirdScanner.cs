/*
 * Drives the built-in scanner through BluebirdAPI by writing numbered parameters as strings, with
 * a BluebirdBroadcastReceiver registered for this scanner. A symbology is switched by casting its
 * mapped SymID to a parameter number and writing "1" or "0". Construction opens the API and, on
 * the app's first run, enables a default set. OnResume reopens and re-registers, and OnPause and
 * Dispose release through ReleaseResources. Device calls are wrapped so that failures are logged
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Alnotor.Warehouse.Compact;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact.Preferences;
using SymID = Alnotor.IntegrationsLib.Newland.NewlandApi.SymID;

using Object = Java.Lang.Object;

namespace Alnotor.IntegrationsLib.Bluebird
{
	public class BluebirdScanner : BarcodeScanner
	{
		private Context _context;
		private BluebirdBroadcastReceiver _broadcastReceiver;
		private BluebirdAPI _api;
		/// <summary>
		/// Holds the state last set by TurnOnInternal or TurnOffInternal; it is never read back
		/// from the device.
		/// </summary>
		private bool _isTurnedOn;

		public const bool debugLogs = false;

		public override bool IsTurnedOn
		{
			get { return _isTurnedOn; }
		}

		/// <summary>
		/// GS1_DATABAR and GS1_DATABAR_LIMITED have no entry in _barcodeToSymID, so toggling them
		/// throws inside ToggleBarcodeType and is only logged.
		/// </summary>
		readonly List<BarcodeType> _defaultTypes = new List<BarcodeType>()
		{
			BarcodeType.EAN8,
			BarcodeType.EAN13,
			BarcodeType.CODE128,
			BarcodeType.EAN128,
			BarcodeType.UPCA,
			BarcodeType.UPCE,
			BarcodeType.PDF417,
			BarcodeType.QRCODE,
			BarcodeType.DATAMATRIX,
			BarcodeType.CODE39,
			BarcodeType.CODE93,
			BarcodeType.GS1_DATABAR_EXPANDED,
			BarcodeType.GS1_DATABAR,
			BarcodeType.GS1_DATABAR_LIMITED

		};

		/// <summary>
		/// Each SymID, cast to int, is the parameter number ToggleBarcodeType writes; a type
		/// missing here can't be switched.
		/// </summary>
		internal Dictionary<BarcodeType, SymID> _barcodeToSymID = new Dictionary<BarcodeType, SymID>
		{
			{ BarcodeType.AUSTRALIAN_POST, SymID.SYMBOLOGY_AUSTRALIA_POST },
			{ BarcodeType.AZTEC_CODE, SymID.SYMBOLOGY_AZTECCODE },
			{ BarcodeType.EAN8_BOOKLANDS, SymID.SYMBOLOGY_BOOKLAND },
			{ BarcodeType.CODABAR, SymID.SYMBOLOGY_CODABAR },
			{ BarcodeType.CODE11, SymID.SYMBOLOGY_CODE11 },
			{ BarcodeType.CODE128, SymID.SYMBOLOGY_CODE128 },
			{ BarcodeType.CODE32, SymID.SYMBOLOGY_CODE32 },
			{ BarcodeType.CODE39, SymID.SYMBOLOGY_CODE39 },
			{ BarcodeType.CODE93, SymID.SYMBOLOGY_CODE93 },
			{ BarcodeType.COMPOSITE_CC_AB, SymID.SYMBOLOGY_COMPOSITE_CC_AB },
			{ BarcodeType.COMPOSITE_CC_C, SymID.SYMBOLOGY_COMPOSITE_CC_C },
			{ BarcodeType.COMPOSITE_TLC39_OLD, SymID.SYMBOLOGY_COMPOSITE_TLC_39 },
			{ BarcodeType.DATAMATRIX, SymID.SYMBOLOGY_DATAMATRIX },
			{ BarcodeType.INDUSTRIAL2OF5, SymID.SYMBOLOGY_DISCRETE2OF5 },
			{ BarcodeType.EAN128, SymID.SYMBOLOGY_EAN128 },
			{ BarcodeType.EAN13, SymID.SYMBOLOGY_EAN13 },
			{ BarcodeType.EAN8, SymID.SYMBOLOGY_EAN8 },
			{ BarcodeType.GS1_DATAMATRIX, SymID.SYMBOLOGY_GS1_DATAMATRIX },
			{ BarcodeType.GS1_DATABAR_EXPANDED, SymID.SYMBOLOGY_GS1_DATABAR_EXPANDED },
			{ BarcodeType.GS1_QRCODE, SymID.SYMBOLOGY_GS1_QRCODE },
			{ BarcodeType.HANXIN, SymID.SYMBOLOGY_HANXIN },
			{ BarcodeType.INTERLEAVED2OF5, SymID.SYMBOLOGY_INTERLEAVED2OF5 },
			{ BarcodeType.ISBT128, SymID.SYMBOLOGY_ISBT128 },
			{ BarcodeType.JAPANESE_POST, SymID.SYMBOLOGY_JAPANESE_POST },
			{ BarcodeType.KOREAN_POST, SymID.SYMBOLOGY_KOREAN_POST },
			{ BarcodeType.MATRIX2OF5, SymID.SYMBOLOGY_MATRIX2OF5 },
			{ BarcodeType.MAXICODE, SymID.SYMBOLOGY_MAXICODE },
			{ BarcodeType.MICROPDF, SymID.SYMBOLOGY_MICROPDF },
			{ BarcodeType.MICROQR, SymID.SYMBOLOGY_MICROQR },
			{ BarcodeType.MSI, SymID.SYMBOLOGY_MSI },
			{ BarcodeType.NETHERLANDS_KIX_POST, SymID.SYMBOLOGY_NETHERLANDS_POST },
			{ BarcodeType.PDF417, SymID.SYMBOLOGY_PDF417 },
			{ BarcodeType.USPOSTNET, SymID.SYMBOLOGY_US_POSTNET },
			{ BarcodeType.USPLANET, SymID.SYMBOLOGY_US_PLANET },
			{ BarcodeType.QRCODE, SymID.SYMBOLOGY_QRCODE },
			{ BarcodeType.TRIOPTIC39, SymID.SYMBOLOGY_TRIOPTIC_CODE },
			{ BarcodeType.UK_POSTBAR, SymID.SYMBOLOGY_UK_POST },
			{ BarcodeType.UPCA, SymID.SYMBOLOGY_UPC_A },
			{ BarcodeType.UPCE, SymID.SYMBOLOGY_UPC_E },
			{ BarcodeType.UPCE1, SymID.SYMBOLOGY_UPC_E1 },
			{ BarcodeType.USPS_IMB, SymID.SYMBOLOGY_UPU_FICS_POSTAL },
			{ BarcodeType.USPS4CB, SymID.SYMBOLOGY_USPS4CB },
			{ BarcodeType.DOTCODE, SymID.SYMBOLOGY_DOTCODE }
		};

		public BluebirdScanner(Context context)
		{
			_context = context;
			_api = new BluebirdAPI(context);

			_broadcastReceiver = new BluebirdBroadcastReceiver(_context, this);
			// Register and Open run before the first-run block, whose parameter writes go through
			// the opened API.
			_broadcastReceiver.Register();
			_api.Open();

			if (PreferenceUtils.Instance.IsFirstRun)
			{
				EnableFirstRunBarcodeTypes();
				// The flag is cleared even when some writes failed, because those failures are
				// logged and swallowed.
				PreferenceUtils.Instance.IsFirstRun = false;
			}
		}

		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			try
			{
				if (enableOnlyThis)
				{
					// If type has no mapping, the disable pass still runs and the enable then
					// fails, which leaves no mapped symbology enabled.
					DisableAllBarcodeTypes();
				}

				ToggleBarcodeType(type, true, false);
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		public override void DisableBarcodeType(BarcodeType type)
		{
			try
			{
				ToggleBarcodeType(type, false);
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		/// <summary>
		/// enabling barcodes we use
		/// </summary>
		public void EnableFirstRunBarcodeTypes()
		{
			foreach (BarcodeType type in _defaultTypes)
			{
				try
				{
					ToggleBarcodeType(type, true, false);
				}
				catch (Exception e)
				{
					Log.Write(e);
				}
			}
			try
			{
				// These six writes share one try, so an exception stops the rest of this block.
				_api.SetParameter(87, "2");
				_api.SetParameter(7, "2");
				_api.SetParameter(42, "0");
				_api.SetParameter(165, "1");
				_api.SetParameter(37, "1");
				_api.SetParameter(36, "1");
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		private void ToggleBarcodeType(BarcodeType barcodeType, bool enable, bool checkApiOpened = true)
		{
			try
			{
				// For example, enabling CODE128 writes "1" to the parameter number of
				// SYMBOLOGY_CODE128.
				_api.SetParameter((int)_barcodeToSymID[barcodeType], enable ? "1" : "0");
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		public override void ShowSettings()
		{
			try
			{
				Intent intent = new Intent();
				// Names an explicit component in the vendor settings package; if StartActivity
				// throws, for instance because that activity isn't installed, the base settings
				// screen is shown instead.
				ComponentName cmName = new ComponentName("kr.co.bluebird.android.bbsettings", "kr.co.bluebird.android.bbsettings.BBSettingsActivity");
				intent.SetComponent(cmName);
				_context.StartActivity(intent);
			}
			catch (Exception e)
			{
				Log.Write(e);
				base.ShowSettings();
			}
		}

		private void DisableAllBarcodeTypes()
		{
			try
			{
				// Writes "0" for every mapped type, including types not in _defaultTypes.
				foreach (var barcodeType in _barcodeToSymID)
				{
					try
					{
						ToggleBarcodeType(barcodeType.Key, false, false);
					}
					catch (Exception e)
					{
						Log.Write(e);
					}
				}
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		protected override void TurnOffInternal()
		{
			try
			{
				_api.SetParameter(504, "0");
				_api.SetParameter(505, "0");
				// The flag is set only after both writes, so a failure on either leaves the
				// previous state.
				_isTurnedOn = false;
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		protected override void TurnOnInternal()
		{
			try
			{
				_api.SetParameter(504, "1");
				_api.SetParameter(505, "1");
				_isTurnedOn = true;
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		protected override void OnResume()
		{
			try
			{
				_broadcastReceiver.Register();
				_api.Open();
				// Parameter 545 gets "0" here and "1" in ReleaseResources, so resume and release
				// form a pair.
				_api.SetParameter(545, "0");
				if (!IsTurnedOn)
				{
					// Reapplies an off state kept across a pause, because ReleaseResources turns
					// the scanner on before closing.
					TurnOffInternal();
				}
				base.OnResume();
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		private void ReleaseResources()
		{
			// Leaves the scanner on for other apps; _isTurnedOn keeps its earlier value, so
			// OnResume can reapply an off state.
			bool wasTurnedOn = _isTurnedOn;
			TurnOnInternal();
			_isTurnedOn = wasTurnedOn;
			_broadcastReceiver.Unregister();
			_api.SetParameter(545, "1");
			// Close comes last because each write above needs the API open; an exception from
			// Unregister or from a write skips the steps after it.
			_api.Close();
		}

		protected override void OnPause()
		{
			try
			{
				ReleaseResources();
			}
			catch (Exception e)
			{
				Log.Write(e);
			}

			// This call sits outside the try, so the base pause runs even when releasing fails.
			base.OnPause();
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				ReleaseResources();
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
			// As in OnPause, base disposal runs even if releasing throws.
			base.Dispose(disposing);
		}
	}
}
