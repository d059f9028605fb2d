/*
 * Receives scan results as com.kte.scan.result broadcasts, maps the type text to a BarcodeType,
 * reports the code through OnScan and then turns the scanner off. The constructor registers the
 * receiver through OnResume, and OnPause and Dispose unregister it; each of these steps logs
 * exceptions instead of throwing them. On the first run, a setup message asks the user to switch
 * the device to broadcast output mode.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using IntentReceiver = Alnotor.Warehouse.Compact.IntentReceiver;

namespace Alnotor.IntegrationsLib.Poscenter
{
	public class PoscenterScanner : BarcodeScanner, IIntentReceiverCallback
	{
		private const string SCAN_ACTION = "com.kte.scan.result";
		private const string SCAN_CODE = "code";
		private const string SCAN_TYPE = "type";
		private const string SCAN_CODE_SRC = "code_src";

		private Context _context;
		private BroadcastReceiver _scanReceiver;
		private IntentFilter _filter;

		private bool _isTurnedOn;

		private readonly Dictionary<string, BarcodeType> _barcodeTypeMapper = new Dictionary<string, BarcodeType>
		{
			{ "QR",        BarcodeType.QRCode },
			{ "EAN8",      BarcodeType.EAN8 },
			{ "CODE128",   BarcodeType.CODE128 },
			{ "EAN128",    BarcodeType.GS1128 },
			{ "EAN13",     BarcodeType.EAN13 },
			{ "UPCA",      BarcodeType.UPCA },
			{ "PDF417",    BarcodeType.PDF417 },
			{ "DATAMATRIX",BarcodeType.DataMatrix },
			{ "CODE39",    BarcodeType.CODE39 },
			{ "CODE93",    BarcodeType.CODE93 },
			{ "unknown",   BarcodeType.unknown },
		};

		/// <summary>
		/// The first-run message is queued on a thread-pool thread so the constructor does not wait
		/// for it, and the flag is cleared without waiting, so later constructions skip the
		/// message.
		/// </summary>
		public PoscenterScanner(Context context)
		{
			_context = context;

			_scanReceiver = new IntentReceiver(this);
			_filter = new IntentFilter(SCAN_ACTION);

			if (Alnotor.Warehouse.Compact.Preferences.PreferenceUtils.Instance.IsFirstRun)
			{
				ThreadPool.QueueUserWorkItem(o => MessageBox.Show(_context, LR.Get("Before working with mobile computer, you need to configure: Settings > Scan code > Data output mode > Broadcast mode")));
				Alnotor.Warehouse.Compact.Preferences.PreferenceUtils.Instance.IsFirstRun = false;
			}

			OnResume();
		}

		public override bool IsTurnedOn { get { return _isTurnedOn; } }

		/// <summary>
		/// Exceptions from reading extras or from OnScan handlers are logged and swallowed; TurnOff
		/// runs only when OnScan returns normally.
		/// </summary>
		public void OnIntentReceive(Context context, Intent intent)
		{
			try
			{
				if (SCAN_ACTION == intent.Action)
				{
					var barcode = intent.GetStringExtra(SCAN_CODE);
					var barcodeType = intent.GetStringExtra(SCAN_TYPE);
					intent.GetByteArrayExtra(SCAN_CODE_SRC);

					// A type missing from the map, including a null type extra, maps to unknown. A
					// null key is never passed to ContainsKey, so that scan is still delivered.
					var bType = barcodeType != null && _barcodeTypeMapper.ContainsKey(barcodeType) ? _barcodeTypeMapper[barcodeType] : BarcodeType.unknown;

					OnScan(barcode, bType);
					TurnOff();
				}
			}
			catch(Exception e)
			{
				Log.Write(e);
			}
		}

		protected override void TurnOffInternal()
		{
			_isTurnedOn = false;
		}

		protected override void TurnOnInternal()
		{
			_isTurnedOn = true;
		}

		protected override void OnResume()
		{
			try
			{
				Alnotor.Compact.API23Plus.Utils.ContextExtensions.SafeRegisterReceiver(_context, _scanReceiver, _filter, true);
			}
			catch (Exception e)
			{
				Log.Write(e);
			}
		}

		protected override void OnPause()
		{
			try
			{
				// Unregistering a receiver that is not registered, for example on a second OnPause
				// or after Dispose, throws; the exception is only logged.
				_context.UnregisterReceiver(_scanReceiver);
			}
			catch(Exception e)
			{
				Log.Write(e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				_context.UnregisterReceiver(_scanReceiver);
			}
			catch(Exception e)
			{
				Log.Write(e);
			}

			base.Dispose(disposing);
		}
	}
}
