/*
 * Reads barcodes that the device delivers as "scan.rcv.message" broadcasts. The receiver is
 * registered in the constructor, dropped on pause and dispose, and registered again on resume.
 * Scans are passed to OnScan only while the scanner is turned on. The barcode type string in the
 * broadcast is mapped to BarcodeType through a lookup table built once from the enum names.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Content.PM;
using Android.Hardware.Usb;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;

using Alnotor.Barcoding;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.DeviceDependency;

namespace Alnotor.IntegrationsLib.GlobalPos.GP_N4100
{
	public class GPN4100BarcodeScanner : BarcodeScanner, IIntentReceiverCallback
	{
		private const string BROADCAST_ACTION = "scan.rcv.message";
		private const string BROADCAST_VALUE = "barcodeData";
		private const string BROADCAST_BARCODE_TYPE = "barcodeType";
		private const string SETTINGS = "com.bld.settings.scan";
		private const string SETTINGS_ACTIVITY = "com.bld.settings.scan.ui.MainActivity";

		/// <summary>
		/// Created once in the constructor and reused for every register and unregister, so Android
		/// always sees the same receiver instance.
		/// </summary>
		private readonly BroadcastReceiver _broadcastReceiver;
		private readonly Context _context;
		private readonly object _lock = new object();

		private bool _isTurnedOn;
		/// <summary>
		/// Tracks registration so that repeated ToggleReceiver calls do nothing instead of
		/// registering twice or unregistering a receiver that was never registered.
		/// </summary>
		private bool _isRegisteredReceiver = false;

		public override bool IsTurnedOn { get { return _isTurnedOn; } }

		public GPN4100BarcodeScanner(Context context)
		{
			_context = context;
			_broadcastReceiver = new IntentReceiver(this);
			ToggleReceiver(true);
		}

		/// <summary>
		/// Returns false when there is no receiver or a call throws, and true otherwise, including
		/// when nothing needed to change. If registering throws, the flag stays false, so the next
		/// call tries again.
		/// </summary>
		private bool ToggleReceiver(bool toggle)
		{
			try
			{
				if (_broadcastReceiver == null)
				{
					return false;
				}

				if (toggle && !_isRegisteredReceiver)
				{
					var filter = new IntentFilter(BROADCAST_ACTION);
					_context.SafeRegisterReceiver(_broadcastReceiver, filter);
					_isRegisteredReceiver = true;
				}
				else if (!toggle && _isRegisteredReceiver)
				{
					_context.UnregisterReceiver(_broadcastReceiver);
					_isRegisteredReceiver = false;
				}
				return true;
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				return false;
			}
		}

		public override void ShowSettings()
		{
			try
			{
				// Opens the vendor's scan settings screen by explicit package and class name.
				// NewTask is needed when the context is not an Activity.
				Intent intent = new Intent();
				intent.SetClassName(SETTINGS, SETTINGS_ACTIVITY);
				intent.AddFlags(ActivityFlags.NewTask);
				_context.StartActivity(intent);
			}
			catch (Exception)
			{
				// Any failure, such as the settings app being absent, falls back to the base
				// settings behaviour.
				base.ShowSettings();
			}
		}

		protected override void TurnOffInternal()
		{
			lock (_lock)
			{
				_isTurnedOn = false;
			}
		}

		protected override void TurnOnInternal()
		{
			lock (_lock)
			{
				_isTurnedOn = true;
			}
		}

		protected override void OnPause()
		{
			try
			{
				ToggleReceiver(false);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		protected override void OnResume()
		{
			try
			{
				ToggleReceiver(true);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		protected override void Dispose(bool disposing)
		{
			DisconnectFromDecoder();
			try
			{
				ToggleReceiver(false);
				base.Dispose(disposing);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		/// <summary>
		/// Обрабатывает события от устройства (broadcast message / 2d scanner / ...).
		/// </summary>
		/// <param name="context">Контекст, через который создан receiver</param>
		/// <param name="intent">Intent с событием</param>
		public void OnIntentReceive(Context context, Intent intent)
		{
			try
			{
				// Broadcasts that arrive while the scanner is off are dropped. TurnOff is called
				// before the barcode is passed to OnScan.
				if (!IsTurnedOn)
				{
					return;
				}
				TurnOff();
				//берем штрихкод из сообщения
				string barcode = intent.GetStringExtra(BROADCAST_VALUE);
				// A missing or unknown type becomes BarcodeType.Undefined, and the barcode is
				// still reported.
				var type = BarcodeTypeConverter.GetBarcodeType(intent.GetStringExtra(BROADCAST_BARCODE_TYPE));
				OnScan(barcode, type);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
			}
		}

		/// <summary>
		/// Преобразователь текстового типа штрихкода к <see cref="BarcodeType"/>
		/// </summary>
		private static class BarcodeTypeConverter
		{
			private static readonly Dictionary<string, BarcodeType> _stringToType;
			static BarcodeTypeConverter()
			{
				_stringToType = new Dictionary<string, BarcodeType>();
    			// Undefined is left out of the table because it is the fallback result. When two
    			// enum names normalize to the same key, the first one met keeps it.
    			foreach (BarcodeType type in System.Enum.GetValues(typeof(BarcodeType)))
				{
					//у нас есть значение по умолчанию, усложняющее логику
					if (type == BarcodeType.Undefined)
						continue;

					// Example: "EAN_13" and "ean-13" both become "EAN13", so device strings match
					// regardless of case, dashes, underscores or spaces.
					var typeName = Normalize(type.ToString());
					if (!_stringToType.ContainsKey(typeName))
					{
						_stringToType.Add(typeName, type);
					}
				}
			}

			private static string Normalize(string value)
			{
				return value
					.Replace("-", "")
					.Replace("_", "")
					.Replace(" ", "")
					.ToUpperInvariant();
			}

			public static BarcodeType GetBarcodeType(string type)
			{
				if (string.IsNullOrWhiteSpace(type))
				{
					return BarcodeType.Undefined;
				}

				var name = Normalize(type);
				BarcodeType barcodeType;
				if (!_stringToType.TryGetValue(name, out barcodeType))
				{
					return BarcodeType.Undefined;
				}

				return barcodeType;
			}
		}
	}
}
