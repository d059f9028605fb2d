/*
 * Receives Unitech scan broadcasts, which come as two intents: one carries the barcode text and
 * the other its type. The text is held until the type intent arrives. Both then go to the
 * callback, and the held text is cleared.
 */
using Android.Content;
using Alnotor.Barcoding;
using System;

namespace Alnotor.Compact.Hardware.UnitechElectronics
{
    sealed class ScannerResultReceiver : BroadcastReceiver
    {
        private const string KEY_SCAN_DATA = "unitech.scanservice.data";
        private const string KEY_SCAN_DATATYPE = "unitech.scanservice.datatype";
        private readonly char[] _characterForTrimming = new char[] { '\n' };

        private readonly Action<string, BarcodeType> _onScanCallback;
        private readonly Func<Android.OS.Bundle, BarcodeType> _convertIntentToBarcodeType;

        private string _barcode = string.Empty;

        public ScannerResultReceiver(Action<string, BarcodeType> onScanCallback, Func<Android.OS.Bundle, BarcodeType> convertIntentToBarcodeType)
        {
            this._onScanCallback = onScanCallback;
            this._convertIntentToBarcodeType = convertIntentToBarcodeType;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            string value = string.Empty;
            BarcodeType type = BarcodeType.Unknown;

            if (KEY_SCAN_DATA.Equals(intent.Action))
            {
                if (intent.Extras is Android.OS.Bundle extras)
                {
                    // Only trailing line feeds are removed, e.g. "12345\n" becomes "12345"; a
                    // second data intent before the type intent overwrites the held text.
                    value = extras.GetString("text").TrimEnd(this._characterForTrimming);
                    this._barcode = value;
                }
            }

            if (KEY_SCAN_DATATYPE.Equals(intent.Action))
            {
                Android.OS.Bundle intentExtras = intent.Extras;
                type = this._convertIntentToBarcodeType(intentExtras);
                // If no data intent came first, the callback receives an empty string.
                this._onScanCallback(this._barcode, type);
                this._barcode = string.Empty;
            }

        }
    }
}
