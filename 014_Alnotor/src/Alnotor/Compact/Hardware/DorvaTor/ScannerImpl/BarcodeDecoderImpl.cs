/*
 * Adapts the vendor BarcodeDecoder to BarcodeScanner through its decode callback. Construction
 * fills the symbology map and initializes the module: it takes the decoder and utility singletons,
 * applies one-time symbology parameters, configures output through the utility, registers this
 * object as the callback and closes the 2D module again. Turning on opens the decoder, a trigger
 * key-down starts a scan and key-up stops it, and OnDecodeComplete reports the data and clears the
 * turned-on flag. OnPause and OnResume drop and reacquire the singletons, and ConnectToDecoder and
 * DisconnectFromDecoder rebuild or tear down the module.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Content;
using Alnotor.Barcoding;
using Android.OS;
using Alnotor.Warehouse.Compact;
using AndroidX.Preference;
using Android.Runtime;

namespace Alnotor.Compact.Hardware.DorvaTor.ScannerImpl
{
    /// <summary>
    /// Dorvator barcode decoder using the vendor callback; the module is opened only while the
    /// scanner is turned on.
    /// </summary>
    internal class BarcodeDecoderImpl : BarcodeScanner, Com.Rscja.Barcode.BarcodeDecoder.IDecodeCallback
    {
        /// <summary>
        /// Set by TurnOnInternal and cleared by TurnOffInternal and by every accepted decode.
        /// </summary>
        private bool _isTurnedOn;
        private Context _context;
        /// <summary>
        /// Keeps a second key-down before key-up from starting another scan.
        /// </summary>
        private bool _triggerPressed;

        private Com.Rscja.Barcode.BarcodeDecoder _scanner;
        private Com.Rscja.Barcode.BarcodeUtility _barcodeUtility;
        /// <summary>
        /// Counts TurnOffInternal calls since the last turn-on; the second one closes the decoder
        /// even while the flag is false.
        /// </summary>
        private int TurnedOfTimes = 0;

        //map between our type of symbology and native scanner types.
        private Dictionary<BarcodeType, int> _smap = new Dictionary<BarcodeType, int>();
        private Dictionary<BarcodeType, bool> _backup = new Dictionary<BarcodeType, bool>();

        public BarcodeDecoderImpl(Context context)
        {
            _context = context;
            InitializeBarcodeTypeMappings();
            InitScannerModule();
        }

        private void InitScannerModule()
        {
            // Returns early while a decoder is held, so repeated connects do not reconfigure it.
            if (_scanner != null) return;
            _scanner = Com.Rscja.Barcode.BarcodeFactory.Instance.BarcodeDecoder;
            _barcodeUtility = _barcodeUtility ?? Com.Rscja.Barcode.BarcodeUtility.Instance;
            // Runs before the null-conditional calls below and uses _barcodeUtility directly.
            FirstInitDefaultSymbologies();
            _barcodeUtility?.Open(_context, Com.Rscja.Barcode.BarcodeUtility.ModuleType.Barcode2d);
            _barcodeUtility?.SetOutputMode(_context, 2);
            _barcodeUtility?.OpenKeyboardHelper(_context);
            _barcodeUtility?.SetReleaseScan(_context, true);
            _scanner.SetDecodeCallback(this);
            // The 2D module is closed once setup is done; it is opened later by turning on or by
            // the trigger.
            _barcodeUtility?.Close(_context, Com.Rscja.Barcode.BarcodeUtility.ModuleType.Barcode2d);
        }

        private void DeInitScannerModule()
        {
            try
            {
                if (_scanner == null) return;
                if (_scanner.IsOpen)
                {
                    _scanner.StopScan();
                    _scanner.Close();
                }

                if (_barcodeUtility != null)
                {
                    _barcodeUtility.Close(_context, Com.Rscja.Barcode.BarcodeUtility.ModuleType.Barcode2d);
                }
                _barcodeUtility.Dispose();
                _scanner.Dispose();
            }
            catch (System.Exception e)
            {
                Log.Write("DeInitScannerModule", e);
            }
            finally
            {
                // Both fields are nulled in finally, even after an exception, so InitScannerModule
                // can rebuild from scratch.
                _scanner = null;
                _barcodeUtility = null;

            }
        }

        protected override void OnPause()
        {
            // Models whose name contains "c66" skip pause handling entirely, including
            // base.OnPause.
            if (Android.OS.Build.Model.ToLower().Contains("c66")) return;

            base.OnPause();
            if (_isTurnedOn)
            {
                if (_barcodeUtility != null) _barcodeUtility.Close(_context, Com.Rscja.Barcode.BarcodeUtility.ModuleType.Barcode2d);
                if (_scanner != null) _scanner.Close();
            }
            // The references are dropped even when the scanner was off; OnResume fetches them
            // again.
            _scanner = null;
            _barcodeUtility = null;
        }

        protected override void OnResume()
        {
            base.OnResume();

            _scanner = _scanner ?? Com.Rscja.Barcode.BarcodeFactory.Instance.BarcodeDecoder;
            _barcodeUtility = _barcodeUtility ?? Com.Rscja.Barcode.BarcodeUtility.Instance;
            // The module and decoder are reopened only if the scanner was on before the pause.
            if (_isTurnedOn)
            {
                if (_barcodeUtility != null) _barcodeUtility.Open(_context, Com.Rscja.Barcode.BarcodeUtility.ModuleType.Barcode2d);
                if (_scanner != null) _scanner.Open(_context);
            }
        }

        public override bool IsTurnedOn
        {
            get { return _isTurnedOn; }
        }

        /// <summary>
        /// Closes when the scanner is on, or on a second turn-off in a row. For example, on, off
        /// (closes, count 1), off again (count 2, closes again).
        /// </summary>
        protected override void TurnOffInternal()
        {
            TurnedOfTimes++;
            if (_isTurnedOn || TurnedOfTimes >= 2)
            {
                if (_scanner != null) _scanner.Close();
            }
            _isTurnedOn = false;
        }

        protected override void TurnOnInternal()
        {
            // Nothing is opened while _scanner is not set.
            if (!_isTurnedOn && _scanner != null && !_scanner.IsOpen)
            {
                if (_scanner != null) _scanner.Open(_context);
            }
            _isTurnedOn = true;
            // A turn-on restarts the turn-off count.
            TurnedOfTimes = 0;
        }

        /// <summary>
        /// Always reports success; InitScannerModule does nothing if a decoder already exists.
        /// </summary>
        public override bool ConnectToDecoder()
        {
            InitScannerModule();
            return true;
        }

        public override bool DisconnectFromDecoder()
        {
            DeInitScannerModule();
            return true;
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            if (IsTriggerKey(e.KeyCode))
            {
                // The key is ignored while held, while the scanner is off, or when no decoder
                // exists.
                if (_triggerPressed || !IsTurnedOn || _scanner == null) return;

                if (!_scanner.IsOpen)
                {
                    if (_scanner != null) _scanner.Open(_context);
                }
                _scanner.StartScan();
                _triggerPressed = true;
            }
            base.OnGlobalKeyDown(sender, e);
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            if (IsTriggerKey(e.KeyCode))
            {
                if (_scanner != null && _scanner.IsOpen)
                {
                    _scanner.StopScan();
                }
                _triggerPressed = false;
            }
            base.OnGlobalKeyUp(sender, e);
        }


        private bool IsTriggerKey(Keycode kc)
        {
            // Trigger keys are F9, SystemNavigationUp and the raw codes 291, 293 and 294.
            return kc == Keycode.F9 || kc == Keycode.SystemNavigationUp || (int)kc == 291 || (int)kc == 293 || (int)kc == 294;
        }

        /// <summary>
        /// Opens the vendor scanner app's main screen as a new task, using the stored context.
        /// </summary>
        public override void ShowSettings()
        {
            Intent intent = new Intent();
            intent.SetClassName("com.rscja.scanner", "com.rscja.scanner.ui.MainActivity");  //跳转条码设置界面
            intent.SetFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
        }

        /// <summary>
        /// The "firstrun" preference reads as empty on a fresh install; any value other than
        /// "false" applies the parameters and then stores "false", so they are set once per app
        /// data.
        /// </summary>
        private void FirstInitDefaultSymbologies()
        {
            var settings = PreferenceManager.GetDefaultSharedPreferences(_context);
            var initialized = settings.GetString("firstrun", "");
            if (initialized == "false") return;
            EnableSupplental();
            EnableGS1128Expanded();
            var editor = settings.Edit();
            editor.PutString("firstrun", "false");
            editor.Commit();
        }

        private void EnableSupplental()
        {
            _barcodeUtility.SetParam_zebra(_context, 16, 0x2);            
        }

        private void EnableGS1128Expanded()
        {

            _barcodeUtility.SetParam_zebra(_context, 0x152, 1);
            _barcodeUtility.SetParam_zebra(_context, 0x154, 0x1);
            _barcodeUtility.SetParam_zebra(_context, 339, 0x1);
        }

        /// <summary>
        /// Filled once; the Count check keeps repeated calls from refilling it.
        /// </summary>
        private void InitializeBarcodeTypeMappings()
        {
            if (_smap.Count > 0) return;
             _smap[BarcodeType.EAN13] = 0x123;
             _smap[BarcodeType.EAN_8] = 0x23e;
             _smap[BarcodeType.UPC_A] = 0x198;
             _smap[BarcodeType.UPC_E] = 0x7;
             _smap[BarcodeType.UPC_E1] = 0xa;
             _smap[BarcodeType.UPC_EXT] = 0x8;
             _smap[BarcodeType.Code_128] = 0x0;
             _smap[BarcodeType.GS1_128] = 0x9;
             _smap[BarcodeType.Code_39] = 0x124;
             _smap[BarcodeType.Code_39_Full_ASCII] = 0x3;
             _smap[BarcodeType.Code_32] = 0x4;
             _smap[BarcodeType.Matrix_2of5] = 0xe;
             _smap[BarcodeType.Interleaved_2of5] = 0x48f;
             _smap[BarcodeType.Code_93] = 0x6;
             _smap[BarcodeType.CODABAR] = 0x122;
             _smap[BarcodeType.CodaBlock] = 0x245;
             _smap[BarcodeType.GS1_Databar] = 0x26a;
             _smap[BarcodeType.GS1_Databar_Lim] = 0x126;
             _smap[BarcodeType.MaxiCode] = 0xe3;
             _smap[BarcodeType.Code_11] = 0xf;
             _smap[BarcodeType.PDF417] = 0x5a;
             _smap[BarcodeType.MicroPDF417] = 0x5b;
             _smap[BarcodeType.QR] = 0x125;
             _smap[BarcodeType.Composite_AB] = 0x1;
             _smap[BarcodeType.Composite_C] = 0x2;
             _smap[BarcodeType.MSI_Plessey] = 0xb;
             _smap[BarcodeType.DataMatrix] = 0xc;

        }

        /// <summary>
        /// Only a result with ErrCode 0 and ResultCode 1 counts. Empty data, or a decode while the
        /// scanner is off, is ignored. Clearing the flag allows one reported scan per turn-on, and
        /// the type is always AUTO.
        /// </summary>
        public void OnDecodeComplete(Com.Rscja.Deviceapi.Entity.BarcodeEntity p0)
        {
            if (p0.ErrCode == 0 && p0.ResultCode == 1)
            {
                string data = p0.BarcodeData;
                if (data.Length <= 0) return;
                if (!_isTurnedOn) return;
                _isTurnedOn = false;
                AudioPlayer.PlayBarcode();

                //We have a scan
                var bcType = BarcodeType.AUTO;
                OnScan(data, bcType);
            }

        }


    }
}
