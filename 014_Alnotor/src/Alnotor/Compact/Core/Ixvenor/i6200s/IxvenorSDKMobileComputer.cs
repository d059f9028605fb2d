/*
 * Base class for this device family, holding a per-model table that fills the keyboard flags at
 * construction from Android.OS.Build.Model. Field initializers run before the constructor body, so
 * both tables exist when the lookup runs. A model missing from the table leaves all three flags
 * false. The scanner and Bluetooth interface are created lazily and cached. Key events pass
 * through GetActualEvents, which rewrites scan codes only when two system properties match.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Alnotor.Warehouse.Compact;
using Android.Device;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Compact.Common;

namespace Alnotor.Compact.Core.Ixvenor.i6200s
{
	public class IxvenorSDKMobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
	{
		private bool _hasArrows;
		private bool _hasKeyboard;
		private bool _hasNumericKeyboard;

		private const string IXVENOR_DT40_MODEL = "DT40";
		private const string IXVENOR_DT30_MODEL = "DT30";
		private const string IXVENOR_RT40_MODEL = "RT40";
		private const string IXVENOR_CT48_MODEL = "CT48";
		private const string IXVENOR_CT58_MODEL = "CT58";
		private const string IXVENOR_SQ51_MODEL = "SQ51";
		private const string IXVENOR_I6300_MODEL = "I6300";

		private const string IXVENOR_MANUFACTURER = "IXVENOR";

		public override bool HasArrows
		{
			get { return _hasArrows; }
		}

		public override bool HasKeyboard
		{
			get { return _hasKeyboard; }
		}

		public override bool HasNumericKeyboard
		{
			get { return _hasNumericKeyboard; }
		}

		private Android.Content.Context _context;
		public IxvenorSDKMobileComputer(Android.Content.Context context)
			: base()
		{
			this._context = context;
			TryInitializeKeyboardFields();
		}

		BarcodeScanner _scanner;
		public override BarcodeScanner Scanner
		{
			get
			{
				if (_scanner != null)
					return _scanner;

				return _scanner = new IxvenorSDKBarcodeScanner(_context);
			}
		}

		BluetoothInterface _bluetoothInterface;
		public override BluetoothInterface Bluetooth
		{
			get
			{
				if (_bluetoothInterface != null)
					return _bluetoothInterface;

				return _bluetoothInterface = new BluetoothInterface();
			}
		}

		protected override string GetModelAndCode()
		{
			// The reported model is remapped through devicesModelsMapping with a case-insensitive
			// match before the device id is appended. For example, "sq51" yields "I6300-" plus the
			// id, while "DT40" stays "DT40-" plus the id.
			string model = Android.OS.Build.Model;
			if (devicesModelsMapping.ContainsKey(model))
			{
				model = devicesModelsMapping[model];
			}
			var deviceManager = new DeviceManager();
			return $"{model}-{deviceManager.DeviceId}";
		}

		protected override string GetManufacturer()
		{
			return IXVENOR_MANUFACTURER;
		}

		/// <summary>
		/// Arrow, full-keyboard and numeric-keyboard capability for one model, copied into the
		/// matching private fields.
		/// </summary>
		private struct ShapeIxvenorMobileComputer
		{
			internal bool HasArrows;
			internal bool HasKeyboard;
			internal bool HasNumericKeyboard;

			public ShapeIxvenorMobileComputer(bool hasArrows, bool hasKeyboard, bool hasNumericKeyboard)
			{
				HasArrows = hasArrows;
				HasKeyboard = hasKeyboard;
				HasNumericKeyboard = hasNumericKeyboard;
			}
		}

		private readonly Dictionary<string, ShapeIxvenorMobileComputer> devicesWithKeyboardFields =
					new Dictionary<string, ShapeIxvenorMobileComputer>(StringComparer.OrdinalIgnoreCase)
		{
						{ IXVENOR_DT40_MODEL,		new ShapeIxvenorMobileComputer(true, 	true, 	true )},
						{ IXVENOR_DT30_MODEL,		new ShapeIxvenorMobileComputer(true, 	true, 	true )},
						{ IXVENOR_RT40_MODEL,		new ShapeIxvenorMobileComputer(true, 	true, 	true )},
						{ IXVENOR_CT48_MODEL,		new ShapeIxvenorMobileComputer(true, 	true, 	true )},
						{ IXVENOR_CT58_MODEL,		new ShapeIxvenorMobileComputer(false, false, 	false)},
						{ IXVENOR_SQ51_MODEL,		new ShapeIxvenorMobileComputer(false, false, 	false)},
						{ IXVENOR_I6300_MODEL,	new ShapeIxvenorMobileComputer(false, false, 	false)},
		};

		/// <summary>
		/// Used only to build the model-and-code string, so SQ51 still takes its own keyboard entry
		/// rather than the I6300 one.
		/// </summary>
		private readonly Dictionary<string, string> devicesModelsMapping =
					new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
						{ IXVENOR_SQ51_MODEL,		IXVENOR_I6300_MODEL},
		};

		private bool TryInitializeKeyboardFields()
		{
			// The match ignores case, so "ct58" finds CT58 and sets all three flags to false.
			// Returns true only when the model was found.
			if (devicesWithKeyboardFields.ContainsKey(Android.OS.Build.Model))
			{
				ShapeIxvenorMobileComputer model = devicesWithKeyboardFields[Android.OS.Build.Model];
				_hasArrows = model.HasArrows;
				_hasKeyboard = model.HasKeyboard;
				_hasNumericKeyboard = model.HasNumericKeyboard;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Производится обработка события нажатия клавиши
		/// </summary>
		public KeyEvent ProcessKeyEvent(KeyEvent k)
		{
			int newScanCode = k.ScanCode;
			// The scan code is derived from the key code minus 6, so key code 29 gives scan code
			// 23. Every other field is copied unchanged into the new event.
			newScanCode = Convert.ToInt32(k.KeyCode) - 6;
			return new KeyEvent(k.EventTime, k.DownTime, k.Action, k.KeyCode, k.RepeatCount, k.MetaState, k.DeviceId, newScanCode, k.Flags);
		}
		public IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
		{
			// Both properties must equal their strings exactly. Because this is an iterator, they
			// are read again each time the result is enumerated. Exactly one event is yielded
			// either way.
			if (SysProp.GetProp("ro.boot.product.hardware.sku") == "338" && SysProp.GetProp("pwv.custom.custom.attach") == "MYDE") //выяснили что у экземпляров i6200-338 клавиатуры работают с некоректными кодами
			{
				yield return ProcessKeyEvent(inputEvent);
			}
			else
			{
				yield return inputEvent;
			}
		}
	}
}
