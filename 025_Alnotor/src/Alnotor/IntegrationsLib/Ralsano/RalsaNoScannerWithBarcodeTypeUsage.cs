/*
 * Extends the Ralsano scanner for models that allow symbologies to be switched one at a time. On
 * the first run it applies the same sound and notification defaults as the base class and also
 * enables a fixed default set of barcode types. EnableBarcodeType and DisableBarcodeType convert a
 * BarcodeType to the service's symbology id with GetBarcodeId. Incoming scans are decoded with
 * GetBarcodeTypeFromCode, a larger table than the base converter. The id and code tables are
 * separate number spaces: the same BarcodeType has different numbers in each.
 */
using System.Collections.Generic;
using App.Torrador.Barcodetray;
using Alnotor.Barcoding;
using Android.Content;
using AndroidX.Preference;

namespace Alnotor.IntegrationsLib.Ralsano
{
    public class RalsaNoScannerWithBarcodeTypeUsage : RalsaNoScanner
    {
        #region Fields

        /// <summary>
        /// A separate copy of the context is kept, because the base class field is private and this
        /// class needs it to read shared preferences.
        /// </summary>
        private readonly Context _ctx;

        #endregion

        #region Construction

        public RalsaNoScannerWithBarcodeTypeUsage(Context ctx)
            : base(ctx)
        {
            _ctx = ctx;
        }

        #endregion

        /// <summary>
        /// Same flow as the base method. Only the code-to-type conversion differs: here code 3
        /// gives Code128, whereas the base maps it to EAN13.
        /// </summary>
        internal override void _processOnScan(int barcodeCode, string barcodeData)
        {
            if (!IsTurnedOn)
                return;

            TurnOffAfterSuccessScan();

            var barcodeType = GetBarcodeTypeFromCode(barcodeCode);

            base.OnScan(barcodeData, barcodeType);
        }

        /// <summary>
        /// Called by the base connection callback while the service is connected, so _scannerI is
        /// set when the defaults and symbologies are applied.
        /// </summary>
        protected override void SetFirstRunSettings()
        {
            var settings = PreferenceManager.GetDefaultSharedPreferences(_ctx);
            var firstRun = settings.GetString(FIRST_RUN, string.Empty) != bool.FalseString;
            if (firstRun)
            {
                SetDefaultScannerSettings();
                EnableDefaultBarcodeTypes();
                settings.Edit()?.PutString(FIRST_RUN, bool.FalseString).Commit();
            }
        }
        
        /// <summary>
        /// Repeats the base class's private defaults, because this override cannot call them.
        /// </summary>
        private void SetDefaultScannerSettings()
        {
            _scannerI.SetSoundVolume(10);
            _scannerI.SetScanSuccessNoti(1);
            _scannerI.SetScanFailNoti(1);
        }

        /// <summary>
        /// With enableOnlyThis, all symbologies are switched off first and then this one is
        /// enabled. The following call enables it in both cases.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
            {
                EnableOnlyBarcodeType(type);
            }

            // With one argument, this call resolves to the private overload below.
            EnableBarcodeType(type);
        }

        private void EnableBarcodeType(BarcodeType barcode)
        {
            // A type with no mapping sends id 0 to the service.
            _scannerI.SetSymbologyEnable(GetBarcodeId(barcode), true);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            _scannerI.SetSymbologyEnable(GetBarcodeId(type), false);
        }

        private void EnableOnlyBarcodeType(BarcodeType type)
        {
            _scannerI.SetAllSymbologyDisable();
            _scannerI.SetSymbologyEnable(GetBarcodeId(type), true);
        }

        /// <summary>
        /// Enables each type in _defaultBarcodes, then sends a fixed setting for UPC/EAN/JAN
        /// supplementals.
        /// </summary>
        public override void EnableDefaultBarcodeTypes()
        {
            foreach (var barcodeType in _defaultBarcodes)
            {
                EnableBarcodeType(barcodeType);
            }

            _scannerI.SE4750_SetUPC_EAN_JAN_Supplementals(0x02);
        }

        #region Converting methods

        /// <summary>
        /// The types enabled on first run by EnableDefaultBarcodeTypes.
        /// </summary>
        readonly static List<BarcodeType> _defaultBarcodes = new List<BarcodeType>
        {
            BarcodeType.EAN8,
            BarcodeType.EAN13,
            BarcodeType.Code128,
            BarcodeType.UPCA,
            BarcodeType.EAN128,
            BarcodeType.PDF417,
            BarcodeType.Datamatrix,
            BarcodeType.QRCode,
            BarcodeType.Standard2of5,
            BarcodeType.GS1_DataBarExpanded,
        };

        /// <summary>
        /// Gives the symbology id expected by SetSymbologyEnable. For example, EAN13 gives 5 and
        /// Code128 gives 8; any type not listed gives 0.
        /// </summary>
        private int GetBarcodeId(BarcodeType type)
        {
            switch (type)
            {
                case BarcodeType.UPCA: return 1;
                case BarcodeType.UPCE1: return 3;
                case BarcodeType.EAN8: return 4;
                case BarcodeType.EAN13: return 5;
                case BarcodeType.Bookland: return 6;
                case BarcodeType.Code128: return 8;
                case BarcodeType.EAN128: return 9;
                case BarcodeType.ISBT128: return 10;
                case BarcodeType.Code39: return 11;
                case BarcodeType.Trioptic39: return 12;
                case BarcodeType.Code93: return 13;
                case BarcodeType.Code11: return 14;
                case BarcodeType.Interleaved2of5: return 15;
                case BarcodeType.Standard2of5: return 16;
                case BarcodeType.CodaBar: return 17;
                case BarcodeType.MSI: return 18;
                case BarcodeType.Matrix2of5: return 21;
                case BarcodeType.US_Postnet: return 22;
                case BarcodeType.US_Planet: return 23;
                case BarcodeType.UK_Postal: return 24;
                case BarcodeType.Japanese_Postal: return 25;
                case BarcodeType.Australian_Postal: return 26;
                case BarcodeType.Netherlands_KIX: return 27;
                case BarcodeType.USPS4CB: return 28;
                case BarcodeType.UPU_FICS: return 29;
                case BarcodeType.GS1_DataBar14: return 30;
                case BarcodeType.GS1_DataBarLimited: return 31;
                case BarcodeType.GS1_DataBarExpanded: return 32;
                case BarcodeType.CompositeCodeC: return 33;
                case BarcodeType.CompositeCodeAB: return 34;
                case BarcodeType.CompositeCodeTLC39: return 35;
                case BarcodeType.PDF417: return 36;
                case BarcodeType.MicroPDF: return 37;
                case BarcodeType.Code128Emulation: return 38;
                case BarcodeType.Datamatrix: return 39;
                case BarcodeType.MaxiCode: return 40;
                case BarcodeType.QRCode: return 41;
                case BarcodeType.MicroQR: return 42;
                case BarcodeType.AZTEC: return 43;
                case BarcodeType.HanXin: return 44;
                case BarcodeType.Code32: return 45;
                case BarcodeType.GS1_DataMatrix: return 46;
                case BarcodeType.Mailmark: return 47;
                case BarcodeType.GS1_QRCode: return 48;
                case BarcodeType.GS1_DataBar14Stacked: return 49;
                case BarcodeType.GS1_DataBarStackedOmnidirectional: return 50;
                case BarcodeType.GS1_DataBarExpandedStacked: return 51;
                case BarcodeType.Chinese2of5: return 52;
                case BarcodeType.Dutch_Postal: return 55;

                default: return 0;
            }
        }

        /// <summary>
        /// Converts the decoded-symbol code from the broadcast. For example, 11 gives EAN13 and 3
        /// gives Code128. Codes 1 and 19 both give Code39, codes 15 and 188 both give EAN128, and
        /// unlisted codes give Unknown.
        /// </summary>
        private BarcodeType GetBarcodeTypeFromCode(int code)
        {
            switch (code)
            {
                case 1: return BarcodeType.Code39;
                case 2: return BarcodeType.CodaBar;
                case 3: return BarcodeType.Code128;
                case 4: return BarcodeType.Standard2of5;
                case 6: return BarcodeType.Interleaved2of5;
                case 7: return BarcodeType.Code93;
                case 8: return BarcodeType.UPCA;
                case 9: return BarcodeType.UPCE0;
                case 10: return BarcodeType.EAN8;
                case 11: return BarcodeType.EAN13;
                case 12: return BarcodeType.Code11;
                case 13: return BarcodeType.Code49;
                case 14: return BarcodeType.MSI;
                case 15: return BarcodeType.EAN128;
                case 16: return BarcodeType.UPCE1;
                case 17: return BarcodeType.PDF417;
                case 18: return BarcodeType.Code16k;
                case 19: return BarcodeType.Code39;
                case 21: return BarcodeType.Trioptic39;
                case 22: return BarcodeType.Bookland;
                case 23: return BarcodeType.Coupon;
                case 25: return BarcodeType.ISBT128;
                case 26: return BarcodeType.MicroPDF;
                case 27: return BarcodeType.Datamatrix;
                case 28: return BarcodeType.QRCode;
                case 30: return BarcodeType.US_Postnet;
                case 31: return BarcodeType.Planet;
                case 32: return BarcodeType.Code32;
                case 34: return BarcodeType.Japanese_Postal;
                case 35: return BarcodeType.Australian_Postal;
                case 36: return BarcodeType.Dutch_Postal;
                case 37: return BarcodeType.MaxiCode;
                case 38: return BarcodeType.Canadian_Postal;
                case 39: return BarcodeType.UK_Postal;
                case 44: return BarcodeType.MicroQR;
                case 45: return BarcodeType.AZTEC;
                case 48: return BarcodeType.GS1_DataBar14;
                case 49: return BarcodeType.GS1_DataBarLimited;
                case 50: return BarcodeType.GS1_DataBarExpanded;
                case 52: return BarcodeType.USPS4CB;
                case 57: return BarcodeType.Matrix2of5;
                case 72: return BarcodeType.UPCA_2;
                case 73: return BarcodeType.UPCE0_2;
                case 75: return BarcodeType.EAN13_2;
                case 80: return BarcodeType.UPCE1_2;
                case 90: return BarcodeType.TLC39;
                case 136: return BarcodeType.UPCA_5;
                case 137: return BarcodeType.UPCE0_5;
                case 139: return BarcodeType.EAN13_5;
                case 144: return BarcodeType.UPCE1_5;
                case 183: return BarcodeType.HanXin;
                case 184: return BarcodeType.Mailmark;
                case 185: return BarcodeType.GS1_DataBar14Stacked;
                case 186: return BarcodeType.GS1_DataBarStackedOmnidirectional;
                case 187: return BarcodeType.GS1_DataBarExpandedStacked;
                case 188: return BarcodeType.EAN128;
                case 189: return BarcodeType.UK_Postal;
                case 194: return BarcodeType.GS1_QRCode;

                default: return BarcodeType.Unknown;
            }
        }

        #endregion
    }
}
