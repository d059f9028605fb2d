/*
 * Drives the device's built-in barcode scanner behind the app's BarcodeScanner abstraction. The
 * constructor records the scanner's power, output-mode and trigger-lock states, forces them to the
 * values this class needs, applies model-specific setup and registers a BarcodeReceiver. Barcodes
 * from that receiver flow through OnBarcode into OnScan. Global key down and up events on the scan
 * keys start and stop decoding, with the exact calls chosen by Build.Model. Dispose puts the three
 * recorded states back, releases the reader and unregisters the receiver.
 */
using System;
using System.Runtime.InteropServices;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Graphics;
using Android.Text;
using Android.OS;
using Android.Media;

using Android.Util;
using Java.Lang;
using Java.Lang.Reflect;
using Android.Net;
using Alnotor.Compact.Hardware;

using Alnotor;
using Alnotor.Barcoding;

using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact.Ixvenor;

namespace Alnotor.Warehouse.Compact
{
	public class IxvenorScanner : BarcodeScanner, DecodeCallback {
		static readonly Android.Net.Uri CONTENT_URI = Android.Net.Uri.Parse("content://com.ixvenor.provider.settings/properties");

		const string PATH_SOUND = "/etc/Scan_new.ogg";
		internal const string FILTER_ACTION1 = "ixvenor.rcv.message";
		internal const string FILTER_ACTION2 = "scanner.rcv.message";

		const Keycode KeycodeScanTrigger = (Keycode)65535;

		SoundPool _soundPool;
		int _nSoundId;

		BarcodeReceiver _receiverBarcode;

		Alnotor.Compact.Hardware.Ixvenor.ScanManager _scanManager;

		/// <summary>
		/// Each field holds the state found before the constructor changed it, because the Change
		/// helpers return the previous state through their out parameter. Dispose restores from
		/// these.
		/// </summary>
		bool _fPowerOn;
		bool _fOutputMode;
		bool _fTriggerLock;

		/// <summary>
		/// _fKeyDown filters key auto-repeat, so one press gives one start and one stop.
		/// _fSkipKeyUp is set by a decoded barcode and consumed by the next trigger release on
		/// models that take the default branch.
		/// </summary>
		bool _fKeyDown;
		bool _fSkipKeyUp;

		const int SCANNER_TYPE_2D = 4;
		int _nScannerType;

		BarCodeReader _reader;

		[DllImport("libhardware_legacy.so", EntryPoint = "ixvenor_scan_lock")]
		static extern void ixvenor_scan_lock();

		[DllImport("libhardware_legacy.so", EntryPoint = "ixvenor_scan_unlock")]
		static extern void ixvenor_scan_unlock();

		bool _fTurnedOn;
		public override bool IsTurnedOn {
            get { return _fTurnedOn; }
        }

		public IxvenorScanner() {
			_soundPool = new SoundPool(1, Android.Media.Stream.Notification, 100);
			_nSoundId = _soundPool.Load(PATH_SOUND, 1);

			_scanManager = new Alnotor.Compact.Hardware.Ixvenor.ScanManager();

			ChangeScannerState(true, out _fPowerOn);
			ChangeOutputMode(false, out _fOutputMode);
			ChangeTriggerLock(true, out _fTriggerLock);

			// The model switch then overrides the power state for some devices. The out values
			// there are discarded, so the fields keep the original state.
			_nScannerType = _scanManager.getScannerType();
            switch (Android.OS.Build.Model)
            { 
                case "V5000S":
                    ChangeScannerState(true, out bool tmp1);
                    break;

                case "SQ42":
                case "i6200S":
                case "i6200s":
				    if (_nScannerType == SCANNER_TYPE_2D) {
					    ChangeScannerState(true, out bool tmp2);
				    }
				    else {
					    ChangeScannerState(false, out bool tmp2);
				    }

                    break;

                case "i6200 Series":
					// Power through the scan manager is turned off and a BarCodeReader is opened
					// instead. A failing open is retried once after another 500 ms, and a second
					// failure escapes the constructor.
					ChangeScannerState(false, out bool fCurrent);
					try
                    {
						System.Threading.Thread.Sleep(500);
						_reader = BarCodeReader.open(Common.Context);
					}
					catch {
						System.Threading.Thread.Sleep(500);
						_reader = BarCodeReader.open(Common.Context);
					}

					_reader.setDecodeCallback(this);
					break;
            }

			IntentFilter filter = new IntentFilter();
			filter.AddAction(FILTER_ACTION1);
			filter.AddAction(FILTER_ACTION2);
			// Both actions go to the same receiver, which itself ignores the second action once
			// the first has been seen.
			_receiverBarcode = new BarcodeReceiver(OnBarcode);
			Common.Context.RegisterReceiver(_receiverBarcode, filter);
		}

		public void onDecodeComplete(int nParam1, int nParam2, byte[] arrData) { /*no interest */ }
		public void onEvent(int nParam1, int nParam2, byte[] arrData) { /*no interest */ }

		public override bool IsSettingsAvailable {
			get { return true;}
		}

		public override void ShowSettings() {
			FormStack.OwnerForm.OnActivityResumeEvent += Alnotor_CompactForms_FormStack_OwnerForm_OnActivityResumeEvent;

			var intent = new Intent("android.settings.SETTINGS");
			FormStack.OwnerForm.StartActivity(intent);
		}

        /// <summary>
        /// Runs once when the owner form resumes after the system settings screen, unsubscribing
        /// itself first. It then forces power on and output mode 0 again, in case they were changed
        /// there.
        /// </summary>
        private void Alnotor_CompactForms_FormStack_OwnerForm_OnActivityResumeEvent(object sender, System.EventArgs e)
        {
			FormStack.OwnerForm.OnActivityResumeEvent -= Alnotor_CompactForms_FormStack_OwnerForm_OnActivityResumeEvent;
			ChangeScannerState(true, out _fPowerOn);
			ChangeOutputMode(false, out _fOutputMode);
		}

        /// <summary>
        /// Reads the current state and does nothing when it already matches; otherwise it opens or
        /// closes, and fCurrent is the state before the change. For example, scanner off with
        /// fEnable true gives fCurrent false and calls openScanner. Returns false without touching
        /// anything when there is no scan manager.
        /// </summary>
        bool ChangeScannerState(bool fEnable, out bool fCurrent) {
			fCurrent = false;
			if (_scanManager == null) {
    			return false;
			}

			fCurrent = _scanManager.getScannerState();
			if (fCurrent == fEnable) {
				return true;
            }

			return fEnable ? _scanManager.openScanner() : _scanManager.closeScanner();
        }
  
        bool ChangeOutputMode(bool fValue, out bool fCurrent) {
			fCurrent = false;
			if (_scanManager == null) {
    			return false;
			}

			int nValue = fValue ? 1 : 0;

			// Any positive mode reports as true, but only an exact match with 0 or 1 skips the
			// switch. A current mode of 2 with fValue true reports true and still switches to 1.
			int nCurrent = _scanManager.getOutputMode();
            fCurrent = (nCurrent > 0);
            if (nCurrent == nValue) {
				return true;
            }

			return _scanManager.switchOutputMode(nValue);
        }

        bool ChangeOutputParameter(int nType, bool fEnable, out bool fCurrent) {
			fCurrent = false;
			if (_scanManager == null) {
    			return false;
			}

			int nValue = fEnable ? 1 : 0;

			int nCurrent = _scanManager.getOutputParameter(nType);
            fCurrent = (nCurrent > 0);
            if (nCurrent == nValue) {
				return true;
            }

			return _scanManager.setOutputParameter(nType, nValue);
        }

        bool ChangeTriggerLock(bool fLock, out bool fCurrent) {
			fCurrent = false;
			if (_scanManager == null) {
    			return false;
			}

			fCurrent = _scanManager.getTriggerLockState();
            if (fCurrent == fLock) {
				return true;
            }

			return fLock ? _scanManager.lockTriggler() : _scanManager.unlockTriggler();
        }

		/// <summary>
		/// The flag is set before any key-up, so the release that follows a decoded scan does not
		/// re-lock the trigger in the default branch.
		/// </summary>
		void OnBarcode(string strBarcode, int nBarcodeType) {
			_fSkipKeyUp = true;
			TurnOffAfterSuccessScan();

            if (_soundPool != null && _nSoundId > 0) {
				_soundPool.Play(_nSoundId, 1, 1, 0, 0, 1);
			}

			OnScan(strBarcode, Barcode2BarcodeType(nBarcodeType));
        }

		BarcodeType Barcode2BarcodeType(int value) {
			if (value == 42) {return BarcodeType.QRCode; }
			return BarcodeType.Unknown;
		}

		protected override void TurnOnInternal(){
			_fTurnedOn = true;
		}

		protected override void TurnOffInternal() {
			_fTurnedOn = false;
		}
   
		public override void Dispose() {
			base.Dispose();

            if (_reader != null) {
				_reader.release();
            }

			// Restored in the reverse order of the constructor, each to its recorded original
			// value.
			ChangeTriggerLock(_fTriggerLock, out _fTriggerLock);
  			ChangeOutputMode(_fOutputMode, out _fOutputMode);
			ChangeScannerState(_fPowerOn, out _fPowerOn);

			if (_receiverBarcode != null) {
				Common.Context.UnregisterReceiver(_receiverBarcode);
				_receiverBarcode = null;
			}

			if (_soundPool != null) {
				_soundPool.Dispose();
				_soundPool = null;
			}
   		}

		protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e) {
			// Key-down is ignored while turned off. Key-up has no such check but still needs a
			// prior handled key-down through _fKeyDown.
			if (!_fTurnedOn) {
				return;
			}
			switch (e.KeyCode) {
				case Keycode.Sysrq:
                case Keycode.F8:
				case KeycodeScanTrigger:
					if (_fKeyDown) {
						return;
					}

					_fKeyDown = true;
					if (_scanManager != null) {
						switch (Android.OS.Build.Model){
							case "V5000S":
								_scanManager.unlockTriggler();
								_scanManager.startDecode();
								break;

                            case "SQ42":
                            case "i6200S":
                            case "i6200s":
							    if (_nScannerType == SCANNER_TYPE_2D) {
								    _scanManager.startDecode();
							    }
							    else {
								    _scanManager.openScanner();
							    }
							    break;

                            case "i6200 Series":
							    _reader.startDecode();
							    break;

                            default:
								_scanManager.unlockTriggler();
								break;
						}
					}
					e.Handled = true;
				break;
			}
		}

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e) {
			switch (e.KeyCode) {
				case Keycode.Sysrq:
                case Keycode.F8:
				case KeycodeScanTrigger:
					if (!_fKeyDown) {
						return;
					}

					_fKeyDown = false;
					if (_scanManager != null) {
						switch (Android.OS.Build.Model){
							case "V5000S":
								_scanManager.stopDecode();
								_scanManager.lockTriggler();
								break;
                            case "SQ42":
                            case "i6200S":
                            case "i6200s":
							    if (_nScannerType == SCANNER_TYPE_2D) {
								    _scanManager.stopDecode();
							    }
							    else {
								    _scanManager.closeScanner();
							    }
							    break;

                            case "i6200 Series":
							    _reader.stopDecode();
							    break;

                            default:
								if (_fSkipKeyUp) {
									_fSkipKeyUp = false;
									return;
								}

								_scanManager.lockTriggler();
								break;
						}
					}
					e.Handled = true;
					break;
			}
		}
	}
}
