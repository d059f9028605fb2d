/*
 * Receives decoded-barcode broadcasts and passes each scan to the BarcodeCallback subscribers as a
 * normalized string plus symbology. OnIntentReceive drops calls while the receiver is
 * unregistered, has no subscriber, or is paused. It then processes one scan at a time under a lock
 * flag, and a scan that arrives during processing is refused with a message. Barcode text and type
 * come from intent extras; a read failure is logged and replaced by an empty string or a -1 type.
 */
using System;
using Android.Content;
using Android.Media;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.IntegrationsLib.Atol.AtolOS.API;
using System.Globalization;
using System.Text.RegularExpressions;
using Alnotor.Compact.API23Plus.Utils;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
    public class AtolOS_BroadcastReceiver : IIntentReceiverCallback
    {
        public event Func<string, BarcodeType, bool> BarcodeCallback;

        private readonly Context _context;

        private readonly IntentFilter _intentFilter;

        /// <summary>
        /// Guards against double registration; it is reset only when unregistering succeeds.
        /// </summary>
        private bool _registered;

        /// <summary>
        /// Set by Pause; while true, incoming scans show an error instead of being processed.
        /// </summary>
        private bool _paused;

        /// <summary>
        /// True from the moment a scan is accepted until its processing ends; guarded by
        /// _processingLock.
        /// </summary>
        private bool _processing;

        private object _processingLock = new object();

        public AtolOS_BroadcastReceiver(Context context)
        {
            _context = context;
            _intentFilter = new IntentFilter("com.xcheng.scanner.action.BARCODE_DECODING_BROADCAST");
        }

        public void RegisterReceiver(IntentReceiver intentReceiver)
        {
            if (_registered)
                return;
            try
            {
                _context.SafeRegisterReceiver(intentReceiver, _intentFilter, true);
                _registered = true;
            }
            catch (Exception e)
            {
                Log.Write("Register receiver error", e, Log.LogType.Error);
            }
        }

        public void UnregisterReceiver(IntentReceiver intentReceiver)
        {
            // There is no _registered check here, so calling this on an unregistered receiver
            // makes the platform throw; the exception is caught and logged, and _registered keeps
            // its value.
            try
            {
                _context.UnregisterReceiver(intentReceiver);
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

        /// <summary>
        /// At most one scan is handled at a time. A scan that arrives during processing is refused
        /// and a message is shown. If the callback throws, AfterProcessing still runs, so later
        /// scans are accepted.
        /// </summary>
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
            var barcodeType = GetBarcodeType(intent);

            // Strip FNC1 prefix from GS1-128 barcodes
            barcode = AtolOSBarcodeNormalizer.NormalizeBarcode(barcode, barcodeType);

            // BarcodeCallback is a multicast Func: every subscriber runs, only the last one's bool
            // is returned, and that value is ignored here.
            BarcodeCallback.Invoke(barcode, barcodeType);
        }

        private bool ShowErrorIfProcessing()
        {
            lock (_processingLock)
            {
                if (_processing)
                {
                    Baloon.ShowErrorAnyway("We haven't finished processing the last barcode yet! This scan will not be processed!");
                    return true;
                }
                // Set inside the same lock as the check, so two simultaneous scans cannot both
                // pass.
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
                // A missing extra is logged and becomes an empty barcode, so the scan still
                // reaches the callback.
                if (!intent.HasExtra("EXTRA_BARCODE_DECODING_DATA"))
                    throw new ArgumentNullException("Barcode not found");
                return intent.GetStringExtra("EXTRA_BARCODE_DECODING_DATA");
            }
            catch (Exception exc)
            {
                Log.Write("Barcode processing error.", exc, Log.LogType.Error);
                return string.Empty;
            }
        }

        private BarcodeType GetBarcodeType(Intent intent)
        {
            try
            {
                if (!intent.HasExtra("EXTRA_BARCODE_DECODING_SYMBOLE"))
                    throw new ArgumentNullException("The barcode type has not been received");
                var barcodeString = intent.GetStringExtra("EXTRA_BARCODE_DECODING_SYMBOLE");
                var barcodeCI = new CultureInfo("en-US");
                // ToLower runs before the emptiness check, so a null extra throws here and ends in
                // the catch with the -1 result.
                barcodeString = barcodeString.ToLower(barcodeCI);
                if (string.IsNullOrEmpty(barcodeString))
                    throw new ArgumentNullException("The barcode type has not been received");
                // The mapper lookup comes first. The regex fallback then removes punctuation and
                // whitespace and parses the enum ignoring case: for example "Code-128" becomes
                // "code128" and matches BarcodeType.Code128 if the map lacks that spelling.
                if (BarcodeTypeMapper.StringToType.TryGetValue(barcodeString, out var barcodeType))
                    return barcodeType;
                barcodeString = new Regex(@"[!@#$%^&*\(\)\-_\=+\""\[\]\{\}\|\\':;,\n\t\r ]")
                    .Replace(barcodeString, string.Empty);
                if (Enum.TryParse(barcodeString, true, out barcodeType))
                    return barcodeType;
            }
            catch (Exception exc)
            {
                Log.Write("Get barcode type error.", exc, Log.LogType.Error);
            }
            // -1 is returned for a missing, null or unrecognised type.
            return (BarcodeType)(-1);
        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            // Scans are ignored unless the receiver is registered and has a subscriber.
            if (!_registered || BarcodeCallback == null || context == null || intent == null)
                return;

            if (_paused)
            {
                Baloon.ShowErrorAnyway("This window does not support scanning!");
                return;
            }


            BarcodeProcessingWithSingleAccess(intent);

        }
    }
}
