/*
 * Turns CipherLab barcode service broadcasts into barcode callbacks. When the service reports it
 * has connected, Setting obtains the ReaderManager and turns off extra output around scanned data.
 * Scan data broadcasts are unpacked into a barcode string and a numeric type and passed to the
 * callback given at construction. Button and 2D reader broadcasts are ignored, and any exception
 * during handling is logged, not rethrown.
 */
namespace Alnotor.Hardware.CipherLab
{
    using System;
    using Android.Content;
    using Com.Talvavel.Barcode;
    using Com.Talvavel.Barcode.Decoderparams;

    /// <summary>
    /// BroadcastReceiver for intercepting messages about new barcode's
    /// </summary>
    internal class CipherLabReceiver : BroadcastReceiver
    {
        /// <summary>
        ///     Broadcast-ключ для получения данных штрихкода.
        /// </summary>
        public const string BcReaderData = "Decoder_Data";

        /// <summary>
        ///     Broadcast-ключ для получения длинны штрихкода.
        /// </summary>
        public const string BcReaderCodeLength = "Code Length";

        /// <summary>
        ///     Broadcast-ключ для получения типа штрихкода (только числовое представление).
        /// </summary>
        public const string BcReaderCodeType = "Decoder_CodeType";

        /// <summary>
        ///     Broadcast-ключ для получения типа штрихкода (только строковое представление).
        /// </summary>
        public const string BcReaderCodeTypeStr = "Decoder_CodeType_String";

        private readonly OnBarcodeCallback onBarcodeCallback;
        private readonly CipherLabScanner scanner;

        /// <summary>
        /// Set only by Setting when the service connected broadcast arrives, and null before that.
        /// </summary>
        private ReaderManager mReaderManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="CipherLabReceiver"/> class.
        /// </summary>
        /// <param name="scanner">The scanner.</param>
        /// <param name="callBack">The call back.</param>
        public CipherLabReceiver(CipherLabScanner scanner, OnBarcodeCallback callBack)
        {
            this.scanner = scanner;
            this.onBarcodeCallback = callBack;
        }

        /// <summary>
        /// Called when [receive].
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="intent">The intent.</param>
        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                // Without a context or intent there is nothing to read, so the broadcast is
                // dropped silently.
                if (context == null || intent == null)
                {
                    return;
                }

                var strBarcode = string.Empty;
                var nBarcodeType = 0;

                // The connection broadcast only triggers output configuration and never reaches
                // the callback.
                if (intent.Action == "com.cipherlab.barcodebaseapi.SERVICE_CONNECTED")
                {
                    this.Setting(context);
                    return;
                }

                if ((intent.Action == "com.cipherlab.barcodebaseapi.SOFTTRIGGER_DATA")
                    || (intent.Action == "com.cipherlab.barcodebaseapi.PASS_DATA_2_APP"))
                {
                    try
                    {
                        // Reads the type as a byte extra with default 0; if reading throws, the
                        // type falls back to 0 and the scan still proceeds.
                        nBarcodeType = intent.GetByteExtra(BcReaderCodeType, 0);
                    }
                    catch (System.Exception ex)
                    {
                        Log.Write("Ошибка получения значения типа штрихкода из интента:", ex);
                        nBarcodeType = 0;
                    }

                    var barcodeRaw = intent.GetStringExtra(BcReaderData);

                    // A type name containing "EAN 128" overrides the numeric type with 85,
                    // whatever the byte extra held.
                    if (intent.GetStringExtra(BcReaderCodeTypeStr).Contains("EAN 128"))
                    {
                        nBarcodeType = 85;
                    }

                    strBarcode = barcodeRaw;

                    // A data broadcast with a null or empty barcode ends here without a callback.
                    if (string.IsNullOrEmpty(strBarcode))
                    {
                        return;
                    }
                }

                // Function button press and release, and the 2D reader broadcast, are consumed
                // without effect.
                if (intent.Action == "android.intent.action.FUNC_BUTTON")
                {
                    return;
                }

                if (intent.Action == "android.intent.action.FUNC_RELEASE_BUTTON")
                {
                    return;
                }

                if (intent.Action == "com.cipherlab.barcodebaseapi.enable_2D_Reader")
                {
                    return;
                }

                // Reached by data broadcasts with a non-empty barcode, and also by any other
                // action, which arrives with an empty string and type 0.
                this.onBarcodeCallback?.Invoke(strBarcode, nBarcodeType);
            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and swallowed so they do not escape OnReceive.
                Log.Write(ex);
            }
        }

        public void Setting(Context context)
        {
            var config1 = new ReaderOutputConfiguration();

            // Initial CipherLab BarcodeAPI ReaderManager
            this.mReaderManager = ReaderManager.InitInstance(context);

            // Turning off code length and type and clearing prefix and suffix leaves the delivered
            // data as the bare barcode text.
            config1.ShowCodeLen = Com.Talvavel.Barcode.Decoder.Enable_State.False;

            config1.ShowCodeType = Com.Talvavel.Barcode.Decoder.Enable_State.False;

            config1.SzPrefixCode = string.Empty;

            config1.SzSuffixCode = string.Empty;

            this.mReaderManager.Set_ReaderOutputConfiguration(config1);
        }
    }
}
