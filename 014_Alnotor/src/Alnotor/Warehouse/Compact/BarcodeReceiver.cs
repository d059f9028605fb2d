/*
 * Receives scanner broadcasts and reads the decoded bytes, their length and a symbology byte from
 * the intent extras. It then passes the text to the callback given at construction. After any
 * broadcast with the first action, broadcasts with the second action are ignored for the rest of
 * the process.
 */
using Android.Content;
using Android.Content.Res;
using Android.OS;

using Java.Lang;
using Java.Lang.Reflect;
using Java.Util;

using System;
using System.Text;

namespace Alnotor.Warehouse.Compact
{
    internal class BarcodeReceiver : BroadcastReceiver {
        const string EXTRA_BARCODE1 = "barcode";
        const string EXTRA_BARCODE2 = "barocode";
        const string EXTRA_LENGTH = "length";
        const string EXTRA_TYPE = "barcodeType";

        /// <summary>
        /// Static, so once set it is shared by every receiver instance and is never cleared.
        /// </summary>
        static bool _fIsAction1;

        OnBarcodeCallbackIxvenor _onBarcodeCallback;
    
		public BarcodeReceiver(OnBarcodeCallbackIxvenor onBarcodeCallback) {
			_onBarcodeCallback = onBarcodeCallback;
        }

        public override void OnReceive(Context context, Intent intent) {
            var strAction = intent.Action;
            switch (strAction)
            { 
                default:
                    return;

                case "ixvenor.rcv.message":
                    _fIsAction1 = true;
                    break;

                case "scanner.rcv.message":
                    if (_fIsAction1) {return;}
                    break;
            }

            int nLength = intent.GetIntExtra(EXTRA_LENGTH, 0);
            var nSymblogyId = intent.GetByteExtra(EXTRA_TYPE, 0);

            // If the first extra is missing or shorter than the stated length, the second key is
            // tried. For example, a length of 8 with a 5-byte first array falls back.
            var arrText = intent.GetByteArrayExtra(EXTRA_BARCODE1);
            if ((arrText == null) || (arrText.Length < nLength))  {
                arrText = intent.GetByteArrayExtra(EXTRA_BARCODE2);
            }

            // A missing length defaults to 0, which decodes to an empty string and is dropped
            // below.
            if ((arrText == null) || (nLength < 0) || (arrText.Length < nLength)) {
                return;
            }

			string strBarcode = Encoding.UTF8.GetString(arrText, 0, nLength);

			if (string.IsNullOrEmpty(strBarcode))			{
				return;
			}

            if (_onBarcodeCallback != null) {
                _onBarcodeCallback(strBarcode, nSymblogyId);
            }
        }
    }
}
