/*
 * Receives decoded-barcode broadcasts from the scan service, pulls out the barcode text and
 * symbology, and passes both to BarcodeCallback. _registered makes repeated registration a no-op
 * and makes OnReceive ignore intents when the receiver isn't marked as registered. While paused,
 * each scan only shows an error balloon. Processing admits one scan at a time: _processing is
 * claimed under _processingLock, a scan that arrives while the previous callback is still running
 * is rejected with a message, and a finally block clears the flag even if the callback throws.
 * Missing or unreadable extras become an empty barcode and type -1 instead of an exception.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.Hardware.Atol.AtolOS.API;
using Alnotor.Warehouse;

namespace Alnotor.Compact.Hardware.Atol.AtolOS
{
    public class AtolOS_BroadcastReceiver : BroadcastReceiver
    {
        private readonly Context _context;
        private readonly IntentFilter _intentFilter;
        private bool _registered;
        private bool _paused;
        private bool _processing;

        private object _processingLock = new object();

        public AtolOS_BroadcastReceiver(Context context)
        {
            _context = context;
            _intentFilter = new IntentFilter("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
        }

        public event Action<string, BarcodeType> BarcodeCallback;

        public void RegisterReceiver()
        {
            if (_registered)
                return;

            try
            {
                _context.RegisterReceiver(this, _intentFilter);
                _registered = true;
            }
            catch (Exception e)
            {
                Log.Write("Register receiver error", e, Log.LogType.Error);
            }
        }

        public void UnregisterReceiver()
        {
            try
            {
                // Android throws when unregistering a receiver that isn't registered; that
                // exception is logged and _registered is left unchanged.
                _context.UnregisterReceiver(this);
                _registered = false;
            }
            catch (Exception e)
            {
                Log.Write("Unregister receiver error", e, Log.LogType.Error);
            }
        }

        public void Pause()
        {
            _paused = true;
        }

        public void Resume()
        {
            _paused = false;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // Intents are dropped without a message when nothing is subscribed or the receiver
            // isn't marked registered.
            if (!_registered || BarcodeCallback == null || context == null || intent == null)
                return;
            if (_paused)
            {
                Baloon.ShowErrorAnyway("This window does not support scanning!");
                return;
            }
            BarcodeProcessingWithSingleAccess(intent);
        }

        private void BarcodeProcessingWithSingleAccess(Intent intent)
        {
            if (ShowErrorIfProcessing())
                return;

            try
            {
                BarcodeProcessing(intent);
            }
            finally
            {
                AfterProcessing();
            }
        }

        private void BarcodeProcessing(Intent intent)
        {
            var barcode = GetBarcode(intent);
            var type = GetBarcodeType(intent);
                     
            // Runs the callback synchronously on the receiving thread; any scan that arrives in
            // the meantime is rejected by ShowErrorIfProcessing.
            BarcodeCallback(barcode, type);
        }

        private bool ShowErrorIfProcessing()
        {
            // The check and the claim happen under one lock, so two concurrent scans can't both
            // pass; it returns true when a scan is already in progress.
            lock (_processingLock)
            {
                if (_processing)
                {
                    Baloon.ShowErrorAnyway("We haven't finished processing the last barcode yet! This scan will not be processed!");
                    return true;
                }
                _processing = true;
            }
            return false;
        }
        
        private void AfterProcessing()
        {
            lock (_processingLock)
            {
                _processing = false;
            }
        }

        private string GetBarcode(Intent intent)
        {
            try
            {
                // A missing extra is logged and an empty string is returned, and the callback is
                // still invoked with that empty barcode.
                if (!intent.HasExtra("EXTRA_BARCODE_DECODING_DATA"))
                    throw new ArgumentNullException("Barcode not found");

                return intent.GetStringExtra("EXTRA_BARCODE_DECODING_DATA");
            }
            catch (Exception e)
            {
                Log.Write("Barcode processing error.", e, Log.LogType.Error);
                return string.Empty;
            }
        }

        private BarcodeType GetBarcodeType(Intent intent)
        {
            try
            {
                if (!intent.HasExtra("EXTRA_BARCODE_DECODING_SYMBOLE"))
                    throw new ArgumentNullException("The barcode type has not been received");

                var codeStr = intent.GetStringExtra("EXTRA_BARCODE_DECODING_SYMBOLE");
                
                var englishCulture = new CultureInfo("en-US");
                // Lowercased to match StringToType keys; e.g. "EAN-13" becomes "ean-13", which
                // maps to EAN13.
                codeStr = codeStr.ToLower(englishCulture);

                if (string.IsNullOrEmpty(codeStr))
                    throw new ArgumentNullException("The barcode type has not been received");

                if (BarcodeTypeMapper.StringToType.TryGetValue(codeStr, out var barcodeType))
                    return barcodeType;

                // Fallback: remove punctuation and whitespace, then parse as an enum name ignoring
                // case. Example: "Code 128" isn't a mapped name, becomes "code128" and parses to
                // CODE128. Enum.TryParse also accepts numeric text such as "5".
                codeStr = new Regex("[!@#$%^&*\\(\\)\\-_\\=+\\\"\\[\\]\\{\\}\\|\\\\':;,\\n\\t\\r ]").Replace(codeStr, "");

                if (Enum.TryParse(codeStr, true, out barcodeType))
                    return barcodeType;
            }
            catch (Exception e)
            {
                Log.Write("Get barcode type error.", e, Log.LogType.Error);
            }

            // Returned when no match was found or an error was logged; the barcode is still
            // delivered with this type.
            return (BarcodeType)(-1);
        }
    }
}
