/*
 * Turns byte-array broadcasts from the scanner app named by PACKAGE_NAME into trimmed strings and
 * passes them, typed as Unknown, to the callback held by the base receiver. It is offered only on
 * Android API 28 or newer when that package is installed.
 */
using System;
using Android.Content;
using Alnotor.Barcoding;
using System.Text;

namespace Alnotor.Warehouse.Compact
{
    internal class CipherLabIntelliWorker_ExternalScannerReceiver : ExternalScannerReceiver
    {
        public const string BARCODE_INTENT_ACTION = "sw.programme.intelliworker_read_characteristic";
        public const string BARCODE_EXTRA = "sw.programme.intelliworker_read_bytes";
        public const string PACKAGE_NAME = "sw.programme.intelliworker";

        private IntentFilter _intentFilter = new IntentFilter(BARCODE_INTENT_ACTION);

        public CipherLabIntelliWorker_ExternalScannerReceiver(Context context, Action<string, BarcodeType> callback)
            : base(context, callback)
        {
        }

        public override IntentFilter IntentFilter => _intentFilter;

        /// <summary>
        /// Returns false for a null context, an SDK level below 28, or a device without the
        /// package.
        /// </summary>
        public static bool IsSupported(Context context)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 28 || context == null)
                return false;

            if (!CheckIsAppInstalled(context, PACKAGE_NAME))
                return false;

            return true;
        }

        /// <summary>
        /// Unsupported devices return false before the shared-preference check and the user prompt
        /// run.
        /// </summary>
        public static bool CheckSharedPrefAndAskUser(Context context)
        {
            if (!IsSupported(context))
                return false;

            return CheckSharedPrefAndAskUser(context, "CipherLab IntelliWorker",
                "intelliWorkerScannerUsing", typeof(CipherLabIntelliWorker_ExternalScannerReceiver));
        }

        protected override void OnReceiveImpl(Context context, Intent intent)
        {
            try
            {
                var data = intent.GetByteArrayExtra(BARCODE_EXTRA);
                // Decodes with Encoding.Default. Leading and trailing CR, tab and LF are stripped,
                // but spaces are kept.
                var str = Encoding.Default.GetString(data);
                str = str.Trim(new[] {'\r', '\t', '\n'});

                _callBack?.Invoke(str, BarcodeType.Unknown);
            }
            catch (Exception e)
            {
                // Any failure, including a missing extra, is logged and that scan is dropped.
                Log.Write("Processing barcode from CipherLab IntelliWorker error.", e, Log.LogType.Server);
            }
        }
    }
}
