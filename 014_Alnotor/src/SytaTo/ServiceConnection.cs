/*
 * Binder connection to the core service. On connect it wraps the binder as ICoreInterface,
 * subscribes the scanner's broadcast action, applies any enable request made earlier, and caches
 * which symbologies are enabled. Every operation checks _core first and returns false, null, an
 * empty string or nothing while disconnected. Device on/off calls poll until the service reports
 * the new state, and each symbology change is read back, logged, and followed by a full report of
 * every service type.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;

using Object = Java.Lang.Object;
using AndroidException = Java.Lang.Exception;

using Alnotor.Barcoding;
using RS.Core;



using Alnotor.Common;


namespace SytaTo
{
    internal class ServiceConnection : Object, IServiceConnection
    {
        private const string DEVICE_BARCODE = "barcodeReader";

        private const string IxvenorTag = "URVSCAN";

        /// <summary>
        /// Types whose enabled state is cached. Each is converted through
        /// BarcodesConverter.BarcodeTypeToInt, and types missing from that table, such as Codabar,
        /// convert to the unknown id.
        /// </summary>
        private readonly BarcodeType[] _symbology = new BarcodeType[]
        {
                BarcodeType.EAN13,
                BarcodeType.EAN13_2,
                BarcodeType.EAN13_5,
                BarcodeType.EAN8,
                BarcodeType.Datamatrix,

                BarcodeType.Codabar,
                BarcodeType.Code11,

                BarcodeType.Code128,
                BarcodeType.Code93,
                BarcodeType.GS1,

                BarcodeType.Reserved3,
                BarcodeType.GS1DataBar,
                BarcodeType.PDF417,
                BarcodeType.QR,
        };
        private RS.Core.ICoreInterface _core;

        /// <summary>
        /// Set when enable() is called before the service connects, and passed to SetDeviceEnabled
        /// in OnServiceConnected.
        /// </summary>
        private bool defferedOn;

        #region public event EventHandler<ScanEventArgs> OnRead;

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            _core = RS.Core.CoreInterfaceStub.AsInterface(service);

            // A null interface leaves the connection in its disconnected state.
            if (_core == null) return;

            _core.Subscribe(Scanner.MESSAGE);

            // The device is switched to the deferred value, so with no earlier enable request it
            // is switched off on connect.
            _core.SetDeviceEnabled(DEVICE_BARCODE, defferedOn);
            ReadSymbologySettings();
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            if (_core == null) return;
            try
            {
                _core.Unsubscribe(Scanner.MESSAGE);
            }
            catch (System.Exception e)
            {
                Alnotor.Log.Write(e, Alnotor.Log.LogType.Error);
            }
            // Cleared so every later call takes the disconnected path.
            _core = null;
        }
        #endregion



        /// <summary>
        /// Static, so it is shared by every connection and keyed by the app's types; each read
        /// overwrites the entries it touches.
        /// </summary>
        public static Dictionary<BarcodeType, bool> CachedSymbologies = new Dictionary<BarcodeType, bool>();
        public void ReadSymbologySettings()
        {
            if (_core is not null)
            {
                foreach (var symb in _symbology)
                {
                    CachedSymbologies[symb] = isEnabled(symb);
                }
            }
        }

        public string availableDevices()
        {
            if (_core == null) return null;
            return _core.AvailableDevices();
        }

        public string getExtensions()
        {
            if (_core == null) return null;
            return _core.Extensions;
        }

        public string getDeviceModel()
        {
            if (_core == null) return null;
            return _core.DeviceModel;
        }

        #region public boolean activate()
        public bool enable()
        {
            // Disconnected: the request is recorded for OnServiceConnected and false is returned.
            if (_core == null) { defferedOn = true; return false; }
            if (_core.IsDeviceEnable(DEVICE_BARCODE)) return true;
            {
                _core.SetDeviceEnabled(DEVICE_BARCODE, true);

                int i = 0;
                // Polls every 10 ms for up to 10000 rounds, which blocks the caller for at least
                // 100 s in the worst case. Three rounds log "enabled at 30 msec.".
                while (!_core.IsDeviceEnable(DEVICE_BARCODE))
                {
                    if (i >= 10000)
                    {
                        Alnotor.Log.LogCat("ServiceConnection.enable() failed", IxvenorTag);
                        return false;
                    }
                    System.Threading.Thread.Sleep(10);
                    i++;
                }
                Alnotor.Log.LogCat(string.Format("enabled at {0} msec.", i * 10), IxvenorTag);
                return true;
            }
        }
        #endregion

        internal bool isEnabled(BarcodeType barcodeType)
        {
            if (_core == null) return false;
            return _core.IsSymbologyEnabled(BarcodesConverter.BarcodeTypeToInt(barcodeType));
        }

        internal void disableAllSymbologies()
        {
            if (_core == null) return;
            LogCat("disabling all");
            // Skips "all" and value 0.
            foreach (BarcodeTypes barcode in System.Enum.GetValues(typeof(BarcodeTypes)))
            {
                // Walks the service enum rather than the app table, so service types with no app
                // counterpart are switched off too.
                if (barcode != BarcodeTypes.all && (int)barcode != 0)
                {
                    _core.SetSymbologyEnabled((int)barcode, false);
                    LogCat(string.Format("{0}({1}) switched off", barcode, (int)barcode));
                }
            }
            REPORT();
        }

        private void REPORT()
        {
            LogCat("--------BEGIN REPORT-------------");
            // Makes one service call per type to read its current state.
            foreach (BarcodeTypes barcode in System.Enum.GetValues(typeof(BarcodeTypes)))
            {
                if (barcode != BarcodeTypes.all && (int)barcode != 0)
                {
                    LogCat(string.Format("{0}({1}) = {2}", barcode, (int)barcode, _core.IsSymbologyEnabled((int)barcode)));
                }
            }
            LogCat("--------END REPORT-------------");
        }

        internal void enableSymbology(BarcodeType barcodeType, bool enable)
        {
            if (_core == null) return;
            _core.SetSymbologyEnabled(BarcodesConverter.BarcodeTypeToInt(barcodeType), enable);
            // The state is read back and the outcome only logged; the caller gets no result.
            if (_core.IsSymbologyEnabled(BarcodesConverter.BarcodeTypeToInt(barcodeType)) != enable)
            {
                LogCat(string.Format("enableSymbology {0} {1} FAILED", barcodeType, enable));
            }
            else
            {
                LogCat(string.Format("enableSymbology {0} {1} OK", barcodeType, enable));
            }
            REPORT();
        }

        #region public bool deactivate()
        public bool disable()
        {
            if (_core == null) { return false; }
            // A device that is already off returns false, while enable() returns true for a device
            // that is already on.
            if (!_core.IsDeviceEnable(DEVICE_BARCODE)) return false;
            _core.SetDeviceEnabled(DEVICE_BARCODE, false);
            int i = 0;
            while (_core.IsDeviceEnable(DEVICE_BARCODE))
            {
                if (i >= 10000)
                {
                    Alnotor.Log.LogCat("ServiceConnection.disable() failed", IxvenorTag);
                    return false;
                }
                System.Threading.Thread.Sleep(10);
                i++;
            }
            // Same 10 ms polling and limit as enable().
            Alnotor.Log.LogCat(string.Format("disabled at {0} msec.", i * 10), IxvenorTag);
            return true;
        }
        #endregion

        public bool IsDeviceAvailable(string name)
        {
            if (_core == null) return false;
            return _core.IsDeviceAvailable(name);
        }

        public string GetSerial()
        {
            if (_core is not null)
                return _core.DeviceSerial;
            return string.Empty;
        }

        public string GetModel()
        {
            // Unlike getDeviceModel, this returns an empty string rather than null while
            // disconnected.
            if (_core is not null)
                return _core.DeviceModel;
            return string.Empty;
        }

        private void LogCat(string v)
        {
            Log.Info(IxvenorTag, v);
        }
    }
}
