using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Alnotor.Compact.Ixvenor;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;
using System.Threading;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Represents Ixvenor PDA
	/// </summary>
	public class IxvenorMobileComputer : MobileComputer, IHasKeyboardProcessingStrategy
	{
		private const string TABLET_MODEL = "p8100";
		private const string DT30_MODEL = "DT30";
		private const string RT40_MODEL = "RT40";
		private const string SQ39Q_MODEL = "SQ39Q";
		private const string V5000S_MODEL = "V5000S";
		private const string DT40_MODEL = "DT40";
		private const string DT50_MODEL = "DT50";
		
		private const string UNKNOWN_DEVICE_ID_PREFIX = "unknown-";

		// пытается получить серийный номер несколько раз и спит между попытками
		private const int GET_SERIAL_ATTEMPTS = 15;
		private const int GET_SERIAL_TIMEOUT = 200; // миллисекунды

		/// <summary>
		/// дельта времени, которая превращает пары
		/// нажатий в одинарные
		/// </summary>
		private const int APPROXIMATED_DELTA = 600; // в миллисекундах
		
		int _count;
		KeyEvent _last;
		private string _cacheDeviceId = string.Empty;
		private bool? _hasKeyboard = null;
		private BarcodeScanner _scanner;
		private BluetoothInterface _bluetooth;
		private Dictionary<Keycode, KeyEvent> _keys = new Dictionary<Keycode, KeyEvent>();

		/// <summary>
		/// Constructor for MobileComputer class.
		/// </summary>
		public IxvenorMobileComputer()
		    : base()
		{
			VersionInspector.Inspect(MainApp.Context);
		}

		/// <summary>
		/// Gets preferable orientation of screen for model.
		/// </summary>
		public override ScreenOrientation? PreferredScreenOrientation
		{
			get
			{
				// Lowercase comparison because TABLET_MODEL is stored in lowercase.
				if(Build.Model.ToLowerInvariant().Equals(TABLET_MODEL))
					return ScreenOrientation.Landscape;
				
				return null;
			}
		}

		/// <summary>
		/// Returns barcode scanner of Mobile Computer.
		/// </summary>
		public override BarcodeScanner Scanner
		{
			get
			{
				// Always a SytaTo scanner; HasKeyboard and GetDeviceIdInternal rely on that
				// cast succeeding.
				if (_scanner == null)
				{
					// По умолчанию используем SytaTo
					_scanner = new SytaTo.Scanner();
				}
				return _scanner;
			}
		}

		/// <summary>
		/// Gets information about the presence of 
		/// a full keyboard on the Mobile Computer
		/// </summary>
		public override bool HasKeyboard
		{
			get
			{
				// Known models are answered from the table. Other models query SytaTo once; a
				// successful answer is cached, but a failure returns false and is not cached, so
				// it is tried again next time.
				switch (Build.Model.ToUpper())
				{
					case DT50_MODEL:
						return false;
					case V5000S_MODEL:
					case DT40_MODEL:
					case RT40_MODEL:
					case DT30_MODEL:
						return true;
					default:
						// определяем динамически через SytaTo, результат кэшируется.
						if (_hasKeyboard.HasValue) return _hasKeyboard.Value;
						break;
				}
				var right = this.Scanner as SytaTo.Scanner;
				if (right != null)
				{
					bool has = false;
					try
					{
						has = right.IsDeviceFeatureAvailable("keyboard");
						_hasKeyboard = has;
					}
					catch (Exception e)
					{
						Log.Write(e, Log.LogType.Error);
					}

					return has;
				}
				return false;
			}
		}

		/// <summary>
		/// Gets information about the presence of 
		/// a numeric keyboard on the Mobile Computer
		/// </summary>
		public override bool HasNumericKeyboard
		{
			get
			{
				switch (Build.Model.ToUpper())
				{
					case DT50_MODEL:
						return false;
					case V5000S_MODEL:
					case SQ39Q_MODEL:
					case DT40_MODEL:
					case RT40_MODEL:
					case DT30_MODEL:
						return true;
				}
				return base.HasNumericKeyboard;
			}
		}

		/// <summary>
		/// Has arrow keys other than FN(Alt) +point
		/// </summary>
		public override bool HasArrows
		{
			get
			{
				switch (Build.Model.ToUpper())
				{
					case V5000S_MODEL:
					case SQ39Q_MODEL:
					case RT40_MODEL:
					case DT30_MODEL:
					case DT40_MODEL:
						return true;
				}
				return base.HasArrows;
			}
		}

		/// <summary>
		/// Returns Bluetooth interface of Mobile Computer.
		/// </summary>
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

		/// <summary>
		/// Gets Universal ID of Mobile Computer.
		/// In Ixvenor is constructed based on Serial and Model.
		/// </summary>
		protected override string GetDeviceIdInternal()
		{
			if (!string.IsNullOrEmpty(_cacheDeviceId))
			{
				return this._cacheDeviceId;
			}

            var right = this.Scanner as SytaTo.Scanner;
            if (right != null)
            {
                var serial = string.Empty;
                // Up to 15 attempts 200 ms apart, so the wait is at most about 3 s on the calling
                // thread.
                for (int i = 0; i < GET_SERIAL_ATTEMPTS; i++)
                {
                    serial = right.GetSerial();
                    if (!string.IsNullOrEmpty(serial))
                    {
                        // если нашли серийник - не перепрашиваем
                        break;
                    }
                    Thread.Sleep(GET_SERIAL_TIMEOUT);
                }

                // Error ids are not cached, so a later call tries again.
                if (string.IsNullOrEmpty(serial))
                {
                    return "ErrorId!!![NoSerialOrOldAPI]";
                }

                // E.g. model "DT50", serial "123" gives "IXVENOR-DT50-123". The prefix check applies
                // to model + serial, so it matches only when the model itself starts with
                // "unknown-".
                serial = Build.Model + "-" + serial;

                if (serial.StartsWith(UNKNOWN_DEVICE_ID_PREFIX))
                {
                    serial = serial.Replace(UNKNOWN_DEVICE_ID_PREFIX, string.Empty);
                }

                serial = "IXVENOR-" + serial;
                _cacheDeviceId = serial;
                return serial;
            }
            else
            {
                return "ErrorId!!![NoScannerFound]";
            }
		}

		/// <summary>
		/// Позволяет откинуть дубликаты событий от клавиатуры: перехват двойных событий keydown, keyup
		/// </summary>
        protected virtual IEnumerable<KeyEvent> GetActualEvents(KeyEvent inputEvent)
        {
			// лог для тестирования источника событий
            global::Android.Util.Log.Debug("KEYWATCHER",
                    string.Format(@"key -- {0} -- {1}  {2}  EventTime:{3} DownTime:{4}",
                        inputEvent.KeyCode, _count, inputEvent.Action, inputEvent.EventTime, inputEvent.DownTime));

            // можно начинать считать сначала
            if (inputEvent.KeyCode == Keycode.Del)
            {
                _count = 0;
            }

            // A repeated (held) key is recorded and turned into a single Up event; the repeat
            // itself is never passed on.
            if (inputEvent.RepeatCount > 0)
            {
                _keys[inputEvent.KeyCode] = inputEvent;
                yield return new KeyEvent(inputEvent.DownTime, inputEvent.EventTime, KeyEventActions.Up,
                    inputEvent.KeyCode, inputEvent.RepeatCount, inputEvent.MetaState, inputEvent.DeviceId,
                    inputEvent.ScanCode, inputEvent.Flags, inputEvent.Source);
                yield break;
            }

			// если нам попадается дубль событий (вероятно с разных
			// источников), но события разделены временными задержками,
			// отбрасываем повторное нажатие

            if (_count > 0 && inputEvent.Action == KeyEventActions.Down &&
                inputEvent.KeyCode == _last.KeyCode &&
                inputEvent.EventTime - _last.EventTime < APPROXIMATED_DELTA)
            {
                _count = 0;
                yield break;
            }

            // Up events are never passed on here; they only update _keys. Ups are produced only
            // for repeats and for Down-after-Down.
            if (inputEvent.Action == KeyEventActions.Up)
            {
                if (inputEvent.EventTime == inputEvent.DownTime) yield break;
                
                if (_keys.ContainsKey(inputEvent.KeyCode) && _keys[inputEvent.KeyCode].Action != KeyEventActions.Up)
                {
                    _keys[inputEvent.KeyCode] = inputEvent;
                    yield break;
                }
                yield break;
            }
            else
            {
                // A Down whose key was last seen in a non-Down state, with DownTime different from
                // EventTime, is turned into an Up.
                if (inputEvent.DownTime != inputEvent.EventTime && _keys.ContainsKey(inputEvent.KeyCode) && _keys[inputEvent.KeyCode].Action != KeyEventActions.Down)
                {
                    // нам зашли подряд два события DOWN без UP
                    _keys[inputEvent.KeyCode] = inputEvent;
                    yield return new KeyEvent(
                        inputEvent.DownTime,
                        inputEvent.EventTime,
                        KeyEventActions.Up,
                        inputEvent.KeyCode,
                        inputEvent.RepeatCount,
                        inputEvent.MetaState,
                        inputEvent.DeviceId,
                        inputEvent.ScanCode,
                        inputEvent.Flags,
                        inputEvent.Source);
                    yield break;
                }
            }

            if (inputEvent.Action == KeyEventActions.Down)
            {
                _count++;
                _last = inputEvent;
            }

            // Only Down events reach this point; they are recorded so the next event for this key
            // can be compared.
            _keys[inputEvent.KeyCode] = inputEvent;
			yield return inputEvent;
		}

		IEnumerable<KeyEvent> IHasKeyboardProcessingStrategy.GetActualEvents(KeyEvent inputEvent)
		{
			return GetActualEvents(inputEvent);
		}
	}
}
