/*
 * Turns configured hardware keys into hold-to-scan triggers for a scanner controller. Key-down
 * enables and starts scanning, and key-up stops it. Decoded results come back through OnBarcode,
 * which turns the scanner off and passes the text and a mapped type to the base OnScan.
 */
using Android.Content;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using System;
using System.Collections.Generic;

namespace Alnotor.IntegrationsLib
{
    internal class MotorolaScanner : BarcodeScanner
    {
        private bool _fDebug;
        private MotorolaScannerController _scannerControl = null;
        private bool _fTurnedOn = false;

        /// <summary>
        /// Filled once from configuration; key names that don't parse are dropped silently.
        /// </summary>
        private List<Keycode> _listScanKeys = new List<Keycode>();
        /// <summary>
        /// Stays false from a started scan until key-up, so auto-repeated key-down events don't
        /// restart the scan.
        /// </summary>
        private bool _fKeyRelease = true;

        public MotorolaScanner(bool fDebug)
        {
            _fDebug = fDebug;

            Keycode code;
            // Example: "Menu, Foo" adds Keycode.Menu and skips "Foo".
            foreach (string strKey in MainApp.Configuration["android"]["scanKey"].Split(','))
            {
                if(Enum.TryParse<Keycode>(strKey.Trim(), out code))
                    _listScanKeys.Add(code);
            }

            _scannerControl = new MotorolaScannerController(_fDebug, OnBarcode);
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            // Only key-down checks this flag; key-up still stops scanning when the scanner is off.
            if (!_fTurnedOn)
                return;

            // This code toggles scanning instead of holding it. There is no return, so it also
            // acts as a hold key only if it appears in the configured list.
            if ((int)e.KeyCode == 65535) // аппаратная кнопка сканирования в МК9090-G с Android 7.1.2
            {
                if (_scannerControl.IsScanning)
                {
                    _scannerControl.StopScanning();
                }
                else
                {
                    if (!_scannerControl.IsEnabled)
                        _scannerControl.Enable();
                    _scannerControl.StartScanning();
                }
                e.Handled = true;
            }

            if (!_listScanKeys.Contains(e.KeyCode))
                return;

            // The key is consumed even when no scan starts, so it doesn't reach other handlers.
            e.Handled = true;

            if (_scannerControl.IsScanning)
                return;

            if (!_fKeyRelease)
                return;

            if (!_scannerControl.IsEnabled)
                _scannerControl.Enable();
            _scannerControl.StartScanning();

            _fKeyRelease = false;
        }

        /// <summary>
        /// Releasing a scan key re-arms key-down and always asks the controller to stop.
        /// </summary>
        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (!_listScanKeys.Contains(e.KeyCode))
                return;

            e.Handled = true;

            _fKeyRelease = true;

            _scannerControl.StopScanning();
        }

        protected override void TurnOnInternal()
        {
            _fTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            _fTurnedOn = false;
        }

        public override bool IsTurnedOn
        {
            get
            {
                return _fTurnedOn;
            }
        }

        public override bool IsSettingsAvailable
        {
            get
            {
                return true;
            }
        }

        public override void ShowSettings()
        {
            _scannerControl.ShowSettings();
        }

        /// <summary>
        /// Runs as the controller's callback for each decoded label.
        /// </summary>
        public void OnBarcode(string strLabelType, string strBarcode)
        {
            TurnOffAfterSuccessScan();

            base.OnScan(strBarcode, Barcode2BarcodeType(strLabelType));
        }

        /// <summary>
        /// Only this one label string maps to a type; all others give BarcodeType.None.
        /// </summary>
        private BarcodeType Barcode2BarcodeType(string value)
        {
            if (value == "LABEL-TYPE-EAN128")
                return BarcodeType.Code128;
            return BarcodeType.None;
        }

        protected override void Dispose(bool disposing)
        {
            if (_scannerControl != null)
            {
                _scannerControl.Dispose();
                _scannerControl = null;
            }

            base.Dispose(disposing);
        }
    }
}
