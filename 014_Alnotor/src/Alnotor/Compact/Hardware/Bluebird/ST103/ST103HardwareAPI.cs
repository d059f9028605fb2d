/*
 * Controls a scanner device through broadcast intents. The scanner sends close and open requests
 * for the barcode module and listens only for decoded-data broadcasts. It does so through a
 * receiver that is given a delivery callback and a symbology converter. On pause the module is
 * closed and the receiver unregistered, and on resume both are restored, with a flag so that
 * registration and unregistration never happen twice. The mobile computer reports a landscape
 * hardware-scanner price checker and creates its scanner and Bluetooth interface lazily.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Alnotor.CompactForms;
using Alnotor.Barcoding;
using System.Runtime.CompilerServices;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.Bluebird.ST103
{
    /// <summary>
    /// Keeps private copies of the action and extra names it uses; the sequence numbers travel with
    /// open and close requests in EXTRA_INT_DATA3.
    /// </summary>
    class ST103BarcodeScanner : BarcodeScanner
    {
        const string ACTION_BARCODE_CALLBACK_DECODING_DATA = "kr.co.bluebird.android.bbapi.action.BARCODE_CALLBACK_DECODING_DATA";
        const string ACTION_BARCODE_OPEN = "kr.co.bluebird.android.bbapi.action.BARCODE_OPEN";
        const string ACTION_BARCODE_CLOSE = "kr.co.bluebird.android.bbapi.action.BARCODE_CLOSE";
        const string EXTRA_INT_DATA3 = "EXTRA_INT_DATA3";

        const int SEQ_BARCODE_OPEN = 100;
        const int SEQ_BARCODE_CLOSE = 200;

        /// <summary>
        /// Set by TurnOnInternal and TurnOffInternal, and read only through IsTurnedOn.
        /// </summary>
        bool _canScan;
        readonly Context _context;
        private DefaultBluebirdBroadcastReceiver _scanReceiver;
        private readonly IntentFilter _filter;
        /// <summary>
        /// Guards registration so that the constructor's registration and a following OnResume do
        /// not register twice. A pause without a registration also skips UnregisterReceiver, which
        /// Android would reject with IllegalArgumentException.
        /// </summary>
        private bool _isReceiverRegistered;

        public ST103BarcodeScanner(Context context)
        {
            _filter = new IntentFilter();
            _context = context;
            _filter.AddAction(ACTION_BARCODE_CALLBACK_DECODING_DATA);
            // Every new scanner sends a close request followed by an open request, then registers,
            // so listening starts at construction and not at the first resume.
            CloseBarcodeModule();
            OpenBarcodeModule();
            RegisterReceiver();
        }

        void CloseBarcodeModule()
        {
            var intent = new Intent();
            intent.SetAction(ACTION_BARCODE_CLOSE);
            intent.PutExtra(EXTRA_INT_DATA3, SEQ_BARCODE_CLOSE);
            _context.SendBroadcast(intent);
        }
        void OpenBarcodeModule()
        {
            var intent = new Intent();
            intent.SetAction(ACTION_BARCODE_OPEN);
            intent.PutExtra(EXTRA_INT_DATA3, SEQ_BARCODE_OPEN);
            _context.SendBroadcast(intent);
        }

        private void OnScanCallback(string barcode, BarcodeType barcodeType)
        {
            base.OnScan(barcode, barcodeType);
        }

        void RegisterReceiver()
        {
            if (_isReceiverRegistered)
            {
                return;
            }

            // Each registration makes a fresh receiver, which gets OnScanCallback to deliver the
            // text and ConvertIntentToBarcodeType to map the symbology number.
            _scanReceiver = new DefaultBluebirdBroadcastReceiver(OnScanCallback, ConvertIntentToBarcodeType);
            _context.RegisterReceiver(_scanReceiver, _filter);
            _isReceiverRegistered = true;
        }

        void UnRegisterReceiver()
        {
            if (!_isReceiverRegistered)
            {
                return;
            }

            _context.UnregisterReceiver(_scanReceiver);
            _isReceiverRegistered = false;
        }

        public override bool IsTurnedOn => _canScan;

        protected override void TurnOffInternal()
        {
            _canScan = false;
        }

        protected override void TurnOnInternal()
        {
            _canScan = true;
        }
        /// <summary>
        /// Registers before opening, which reverses OnPause: that closes first and then
        /// unregisters.
        /// </summary>
        protected override void OnResume()
        {
            RegisterReceiver();
            OpenBarcodeModule();
        }

        protected override void OnPause()
        {
            CloseBarcodeModule();
            UnRegisterReceiver();
        }
        /// <summary>
        /// Maps symbology numbers from the decode broadcast to BarcodeType. Some similar types are
        /// reached by different keys, for example 1 gives UPCA and 31 gives UPC_A.
        /// </summary>
        private readonly Dictionary<int, BarcodeType> _intentToBarcodeTypeDictionary = new Dictionary<int, BarcodeType>()
        {
            [28] = BarcodeType.CODABAR,
            [22] = BarcodeType.CODE128,
            [6] = BarcodeType.CODE39,
            [12] = BarcodeType.CODE93,
            [131] = BarcodeType.DATA_MATRIX,
            [13] = BarcodeType.EAN13,
            [10] = BarcodeType.EAN8,
            [56] = BarcodeType.GS1_128,
            [123] = BarcodeType.GS1_DATABAR,
            [119] = BarcodeType.GS1_DATABAR_LIMITED,
            [8] = BarcodeType.HANXIN_CODE,
            [114] = BarcodeType.KOREA_POST, //Kor.Post
            [9] = BarcodeType.INTERLEAVED_2_OF_5,
            [84] = BarcodeType.ISBN,
            [18] = BarcodeType.ITF14,
            [85] = BarcodeType.ISMN,
            [102] = BarcodeType.ISSN,
            [95] = BarcodeType.JAPAN_POST,
            [20] = BarcodeType.MAXI_CODE,
            [26] = BarcodeType.MICRO_QR_CODE,
            [137] = BarcodeType.MICRO_QR_CODE_TYPE_2, //Micro QR Type 2
            [5] = BarcodeType.MSI_PLESSEY,
            [4] = BarcodeType.PDF417,
            [101] = BarcodeType.PDF417_COMPRESSED,
            [74] = BarcodeType.PHARMA_CODE,
            [134] = BarcodeType.QR_CODE,
            [125] = BarcodeType.QR_CODE_MODEL_1,
            [11] = BarcodeType.TELEPEN,
            [17] = BarcodeType.TELEPEN_NUMERIC, //TELEPEN NUMERIC,
            [31] = BarcodeType.UPC_A,
            [33] = BarcodeType.UPC_E0,
            [19] = BarcodeType.UPC_E1,
            [21] = BarcodeType.US_4STATE,
            [23] = BarcodeType.US_4STATE_4ZIP,
            [113] = BarcodeType.US_4STATE_9DIGIT,
            [14] = BarcodeType.US_4STATE_FICS,
            [32] = BarcodeType.US_PLANET,
            [115] = BarcodeType.US_POSTNET,
            [16] = BarcodeType.TRIOPTIC, //Code 32
            [158] = BarcodeType.CODE39_FULL_ASCII, //Code 39 Full ASCII
            [24] = BarcodeType.CHINESE_SENSIBLE_POST,
            [132] = BarcodeType.CHINESE_2_OF_5, //Chinese 2 of 5
            [120] = BarcodeType.LOGMARS,
            [117] = BarcodeType.AIM,
            [150] = BarcodeType.AIM_128,
            [122] = BarcodeType.AUSTRALIA_POST,
            [25] = BarcodeType.PLESSEY,
            [29] = BarcodeType.POSTNET,
            [1] = BarcodeType.UPCA,
            [2] = BarcodeType.UPCE,
            [3] = BarcodeType.UPCE1,
            [104] = BarcodeType.EUROPEAN_POST,
            [34] = BarcodeType.FRENCH_LOTTERY,
            [35] = BarcodeType.FRENCH_LOTTERY_2,
            [27] = BarcodeType.KIX_CODE, //KIX
            [139] = BarcodeType.MICRO_QR_CODE_TYPE_3,
        };
        /// <summary>
        /// An unlisted number such as 7 returns Unknown instead of throwing.
        /// </summary>
        private BarcodeType ConvertIntentToBarcodeType(int symbology)
        {
            if (_intentToBarcodeTypeDictionary.TryGetValue(symbology, out var bcBarcodeType))
            {
                return bcBarcodeType;
            }

            return BarcodeType.Unknown;
        }
    }

    /// <summary>
    /// Describes the device: always a hardware scanner and a price checker, with landscape
    /// preferred.
    /// </summary>
    public class ST103MobileComputer : MobileComputer
    {
        private BarcodeScanner _scanner;
        private readonly Context _context;
        public ST103MobileComputer(Context context)
        {
            _context = context;
        }

        public override bool IsHardwareScanner => true;

        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        public override bool IsPriceChecker => true;

        /// <summary>
        /// The scanner is built on the first read of Scanner, so its close/open broadcasts and
        /// receiver registration happen then and not when this object is constructed. Later reads
        /// reuse the same instance.
        /// </summary>
        public override BarcodeScanner Scanner => _scanner ??= new ST103BarcodeScanner(_context);

        private BluetoothInterface _bluetooth;

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public override BluetoothInterface Bluetooth => _bluetooth ??= new BluetoothInterface();
    }


}
