/*
 * Wraps the Supers BLE SDK's BleModelManager as a BarcodeScanner for an X21 ring. Connect stores
 * the target MAC and name and starts the SDK connection. SDK events arrive through the nested
 * SdkListenerAdapter, which forwards barcodes, connects, disconnects and errors to private
 * handlers. Disconnects and errors trigger reconnection, capped at ten tries between successful
 * connections. Barcodes are decoded as UTF-8 and passed to the callback only while turned on.
 * Teardown clears the target first, then uses reflection on the manager's private fields to stop
 * auto-reconnect and close the GATT.
 */
using System;
using Android.Bluetooth;
using Android.Content;
using Android.Runtime;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Com.Supers.BT.Control;
using Com.Supers.BT.Control.Ble;
using Com.Supers.BT.Control.Common.SuperDefs;
using Java.Lang;
using Java.Text;
using Java.Util;
using Boolean = Java.Lang.Boolean;
using String = System.String;
using Console = System.Console;

namespace Alnotor.Compact.Hardware.MertechMovfast.S55
{
    /// <summary>
    /// Адаптер для внешнего кольцевого сканера MertechX21 (BLE) через Supers SDK
    /// </summary>
    public class MertechX21RingBarcodeScanner : BarcodeScanner
    {
        /// <summary>
        /// Upper bound on consecutive reconnects. HandleConnected resets the count to zero, and
        /// Disconnect sets it to this value to block further tries.
        /// </summary>
        private const int MAX_RECONNECT_ATTEMPTS = 10;

        private readonly Context _context;
        private readonly BleModelManager _bleManager;
        private readonly SdkListenerAdapter _listener;

        /// <summary>
        /// Null means there is no target, and TryReconnect and ForceCloseGattByMac then do nothing.
        /// </summary>
        private string _targetMac;
        private string _targetName;
        private bool _isTurnedOn;
        private int _reconnectAttempts;
        /// <summary>
        /// Receives each non-empty decoded barcode; when it is null, scans are dropped.
        /// </summary>
        private Action<string> _onScanCallback;

        /// <summary>
        /// Public so the owning scanner can forward its pause and resume; the constructor
        /// subscribes OnPause and OnResume to them.
        /// </summary>
        public Action OnPauseAction;
        public Action OnResumeAction;

        public override bool IsTurnedOn => _isTurnedOn;

        public MertechX21RingBarcodeScanner(Context context, Action<string> onScanCallback)
        {
            _context = context;

            _listener = new SdkListenerAdapter(this);
            _bleManager = new BleModelManager(context);
            // The listener is attached right away, so events from the connection that Connect
            // starts reach the handlers.
            _bleManager.SetmEventListener(_listener);

            _onScanCallback = onScanCallback;

            OnPauseAction += OnPause;
            OnResumeAction += OnResume;
        }

        public void Connect(string mac, string name)
        {
            _targetMac = mac;
            _targetName = name;
            // A fresh connection starts with the full budget of ten reconnects.
            _reconnectAttempts = 0;

            _bleManager.Connect(mac, name ?? String.Empty, _context);
        }

        /// <summary>
        /// Отключение кольца: сначала штатные вызовы SDK (<c>SetBLEmanualDisconnectTAG(true)</c>
        /// и <c>DisconnectScannerInternal</c>), затем <c>ForceCloseGattByMac</c> закрывает GATT,
        /// если SDK оставил его открытым.
        /// </summary>
        public void Disconnect()
        {
            // The MAC is captured before the field is cleared, so the forced close can still match
            // it against the GATT device.
            string mac = _targetMac;
            _targetMac = null;
            _targetName = null;
            // Together with the cleared _targetMac, this makes TryReconnect return early on any
            // disconnect event that follows.
            _reconnectAttempts = MAX_RECONNECT_ATTEMPTS;

            // 1) Сообщаем SDK, что отключение намеренное.
            try { _bleManager.SetBLEmanualDisconnectTAG(true); } catch { }

            // 2) Штатное отключение — пусть SDK сделает что может.
            try { _bleManager.DisconnectScannerInternal(); } catch { }

            // 3) Если SDK оставил gatt открытым — добиваем его рефлексией.
            ForceCloseGattByMac(mac);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Same clearing as Disconnect, so events during teardown cannot start a reconnect.
                // If Disconnect ran first, mac is already null and the forced close is skipped.
                string mac = _targetMac;
                _targetMac = null;
                _targetName = null;

                ForceCloseGattByMac(mac);

                try { _listener.Dispose(); }
                catch (System.Exception ex) { Log.Write(ex); }

                try { ((Java.Lang.Object)_bleManager).Dispose(); }
                catch (System.Exception ex) { Log.Write(ex); }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Закрывает GATT-соединение с кольцом по MAC-адресу: рефлексией сбрасывает флаг
        /// <c>shouldAutoReconnect</c> у <c>BleModelManager</c> и вызывает
        /// <c>BluetoothGatt.Disconnect()</c> и <c>BluetoothGatt.Close()</c>.
        /// Ошибки рефлексии только логируются.
        /// </summary>
        private void ForceCloseGattByMac(string mac)
        {
            if (string.IsNullOrEmpty(mac) || _bleManager == null)
            {
                return;
            }

            try
            {
                _bleManager.SetBLEmanualDisconnectTAG(true);
            }
            catch
            {
            }

            // Через рефлексию сбрасываем флаг и закрываем GATT.
            try
            {
                // The shouldAutoReconnect and gatt fields are looked up on the manager's Java
                // class. If either is absent the lookup throws, the error is only logged, and the
                // GATT is left as it was.
                var managerType = _bleManager.Class;

                var autoReconnectField = managerType.GetDeclaredField("shouldAutoReconnect");
                autoReconnectField.Accessible = true;
                // A Java Boolean object is passed because reflective Field.Set takes an object
                // value.
                autoReconnectField.Set(_bleManager, Boolean.False);

                var gattField = managerType.GetDeclaredField("gatt");
                gattField.Accessible = true;
                var gattObj = gattField.Get(_bleManager);
                BluetoothGatt gatt = gattObj?.JavaCast<BluetoothGatt>();
                // Closes only a GATT whose device address exactly equals the given MAC, so a
                // connection to another device is left open.
                if (gatt?.Device != null && gatt.Device.Address == mac)
                {
                    gatt.Disconnect();
                    gatt.Close();
                }
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

        protected override void TurnOnInternal()
        {
            // Only a flag: turning off does not disconnect the ring, and HandleBarcode uses the
            // flag to drop scans.
            _isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;
        }

        protected override void OnResume()
        {
            _bleManager.SetmEventListener(_listener);
        }

        protected override void OnPause()
        {
            // With no listener, barcode and connection events go unhandled, so reconnect attempts
            // also stop until OnResume reattaches it.
            _bleManager.SetmEventListener(null);
        }

        private void HandleBarcode(byte[] data)
        {
            if (!_isTurnedOn)
            {
                return;
            }

            try
            {
                // Trims carriage returns, line feeds and NUL characters from both ends, so the
                // bytes of ABC followed by CR and LF give ABC.
                var barcode = System.Text.Encoding.UTF8.GetString(data).Trim('\r', '\n', '\0');
                // A payload made only of those characters becomes empty and is ignored.
                if (string.IsNullOrEmpty(barcode))
                {
                    return;
                }

                _onScanCallback?.Invoke(barcode);
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

        private void TryReconnect()
        {
            // Example: after ten disconnects or errors with no successful connection in between,
            // the count reaches 10 and later events are ignored.
            if (_targetMac == null || _reconnectAttempts >= MAX_RECONNECT_ATTEMPTS)
            {
                return;
            }

            // Counted before the call, so a Connect that throws still uses up an attempt.
            _reconnectAttempts++;
            try
            {
                _bleManager.Connect(_targetMac, _targetName ?? String.Empty, _context);
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
        }

        private void HandleConnected(string mac, BluetoothDevice device)
        {
            // A successful connection restores the full reconnect budget.
            _reconnectAttempts = 0;
        }

        private void HandleDisconnected(string mac)
        {
            TryReconnect();
        }

        private void HandleConnectError(SuperDefs_ERRORCODE errorCode)
        {
            // A failed connect goes through the same capped retry as a dropped connection.
            TryReconnect();
        }

        private class SdkListenerAdapter : Java.Lang.Object, ISdkEventListener
        {
            private readonly MertechX21RingBarcodeScanner _owner;

            /// <summary>
            /// Used when the runtime wraps an existing Java reference. _owner stays null there,
            /// which is why every handler calls through ?.
            /// </summary>
            protected SdkListenerAdapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) {}

            public SdkListenerAdapter(MertechX21RingBarcodeScanner owner)
            {
                _owner = owner;
            }

            public void EventBarcode(byte[] p0, int p1, string p2)
            {
                // The length and string arguments are ignored; only the raw bytes are decoded.
                _owner?.HandleBarcode(p0);
            }

            public void EventScannerConnected(string p0, BluetoothDevice p1)
            {
                _owner?.HandleConnected(p0, p1);
            }

            public void EventScannerDisconnected(string p0)
            {
                _owner?.HandleDisconnected(p0);
            }

            /// <summary>
            /// Connecting, search and discovery events need no action here.
            /// </summary>
            public void EventScannerConnectting(string p0)
            {
            }

            public void EventScannerConnectError(SuperDefs_ERRORCODE p0)
            {
                _owner?.HandleConnectError(p0);
            }

            public void EventScannerSearch(BluetoothDevice p0)
            {
            }

            public void EventDiscoveryFinshed()
            {
            }
        }
    }
}
