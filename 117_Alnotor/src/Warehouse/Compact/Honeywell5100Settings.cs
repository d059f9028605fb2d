/*
 * Tracks and changes which barcode symbologies a Honeywell scanner module decodes. On construction
 * it asks HoneywellScanner for the device model, picks one of three symbology lists, and records
 * each entry's enabled state by querying the native BCDCore library; ResetSettings later writes
 * that snapshot back. Backup and Restore keep a second, replaceable snapshot, so callers can save
 * the state, change it through BarcodeOneExceptAll, BarcodeTypeEnable or BarcodeAll, and put it
 * back afterwards. Reads go through the DllImport, while writes go through the CBScanner passed
 * in. When the model is unknown or absent, every operation that would touch the device is skipped.
 */
using System;
using System.Collections.Generic;
using Alnotor.Barcoding;
using BCD.net;

namespace Alnotor.Warehouse.Compact
{    
    /// <summary>
    /// Scanner settings
    /// </summary>
    public class Honeywell5100Settings
    {
        /// <summary>
        /// Receives every write (EnableBarcode, EnableALLBarcode); reads bypass it and call
        /// BcdIsBarcodeEnabled directly.
        /// </summary>
        private CBScanner scanner;
        /// <summary>
        /// Enabled state of each entry of array as read once in LoadSettings, keyed by the BAR_TYPE
        /// cast to uint; ResetSettings writes these values back.
        /// </summary>
        private Dictionary<uint, bool> defaultParams = new Dictionary<uint, bool>();
        /// <summary>
        /// Snapshot taken by the most recent Backup call, in the same key format as defaultParams;
        /// it stays empty until Backup runs, so Restore before any Backup writes nothing.
        /// </summary>
        private Dictionary<uint, bool> backParams = new Dictionary<uint, bool>();
        /// <summary>
        /// Starts as UNKNOWN and is set only in LoadSettings; GetDeviceBarcodeTypeFromCommon
        /// switches on it again to pick the matching translation table.
        /// </summary>
        private HoneywellScanner.SCANNER_TYPE scannerType = HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_UNKNOWN;
        /// <summary>
        /// Symbology list for the detected model: array2D, array1D4813 or array1D (50, 23 and 24
        /// entries as declared). It stays null when no module is detected, which is why every loop
        /// over it sits behind a NoScannerModule check.
        /// </summary>
        private HoneywellScanner.BAR_TYPE[] array;

        /// <summary>
        /// Default list for read types
        /// </summary>
        private HoneywellScanner.BAR_TYPE[] array1D = new HoneywellScanner.BAR_TYPE[24]
        {
	        HoneywellScanner.BAR_TYPE.UPC_A,
	        HoneywellScanner.BAR_TYPE.UPC_E,
	        HoneywellScanner.BAR_TYPE.UPC_E1,
	        HoneywellScanner.BAR_TYPE.EAN_8,
	        HoneywellScanner.BAR_TYPE.EAN_13,
	        HoneywellScanner.BAR_TYPE.BOOKLAND_EAN,
	        HoneywellScanner.BAR_TYPE.CODE_128,
	        HoneywellScanner.BAR_TYPE.EAN_128,
	        HoneywellScanner.BAR_TYPE.ISBT_128,
	        HoneywellScanner.BAR_TYPE.CODE_39,
	        HoneywellScanner.BAR_TYPE.TRIOPTIC_CODE_39,
	        HoneywellScanner.BAR_TYPE.CODE_93,
	        HoneywellScanner.BAR_TYPE.CODE_11,
	        HoneywellScanner.BAR_TYPE.INTERLEAVED_2_OF_5,
	        HoneywellScanner.BAR_TYPE.DISCRETE_2_OF_5,
	        HoneywellScanner.BAR_TYPE.CODABAR,
	        HoneywellScanner.BAR_TYPE.MSI,
	        HoneywellScanner.BAR_TYPE.GS1_DATABAR_14,
	        HoneywellScanner.BAR_TYPE.GS1_DATABAR_LIMITED,
	        HoneywellScanner.BAR_TYPE.GS1_DATABAR_EXPANDED,
	        HoneywellScanner.BAR_TYPE.UCC_COUPON,
	        HoneywellScanner.BAR_TYPE.CHINESE_2_OF_5,
	        HoneywellScanner.BAR_TYPE.BAR_ALL,
	        HoneywellScanner.BAR_TYPE.CODE_32
        };

        /// <summary>
        /// Default list for read types
        /// </summary>
        private HoneywellScanner.BAR_TYPE[] array2D = new HoneywellScanner.BAR_TYPE[50]
        {
            HoneywellScanner.BAR_TYPE.BAR_TYPE_ERROR,
            HoneywellScanner.BAR_TYPE.UPC_A,
            HoneywellScanner.BAR_TYPE.UPC_E,
            HoneywellScanner.BAR_TYPE.UPC_E1,
            HoneywellScanner.BAR_TYPE.EAN_8,
            HoneywellScanner.BAR_TYPE.EAN_13,
            HoneywellScanner.BAR_TYPE.BOOKLAND_EAN,
            HoneywellScanner.BAR_TYPE.CODE_128,
            HoneywellScanner.BAR_TYPE.EAN_128,
            HoneywellScanner.BAR_TYPE.ISBT_128,
            HoneywellScanner.BAR_TYPE.CODE_39,
            HoneywellScanner.BAR_TYPE.TRIOPTIC_CODE_39,
            HoneywellScanner.BAR_TYPE.CODE_93,
            HoneywellScanner.BAR_TYPE.CODE_11,
            HoneywellScanner.BAR_TYPE.INTERLEAVED_2_OF_5,
            HoneywellScanner.BAR_TYPE.DISCRETE_2_OF_5,
            HoneywellScanner.BAR_TYPE.CODABAR,
            HoneywellScanner.BAR_TYPE.MSI,
            HoneywellScanner.BAR_TYPE.GS1_DATABAR_14,
            HoneywellScanner.BAR_TYPE.GS1_DATABAR_LIMITED,
            HoneywellScanner.BAR_TYPE.GS1_DATABAR_EXPANDED,
            HoneywellScanner.BAR_TYPE.UCC_COUPON,
            HoneywellScanner.BAR_TYPE.CHINESE_2_OF_5,
            HoneywellScanner.BAR_TYPE.BAR_ALL,
            HoneywellScanner.BAR_TYPE.CODE_32,
            HoneywellScanner.BAR_TYPE.BAR_SYM_CODABLOCK,
            HoneywellScanner.BAR_TYPE.BAR_SYM_JAPOST,
            HoneywellScanner.BAR_TYPE.BAR_SYM_PLANET,
            HoneywellScanner.BAR_TYPE.BAR_SYM_DUTCHPOST,
            HoneywellScanner.BAR_TYPE.BAR_SYM_MSI,
            HoneywellScanner.BAR_TYPE.BAR_SYM_TLCODE39,
            HoneywellScanner.BAR_TYPE.BAR_SYM_TRIOPTIC,
            HoneywellScanner.BAR_TYPE.BAR_SYM_CODE32,
            HoneywellScanner.BAR_TYPE.BAR_SYM_MATRIX25,
            HoneywellScanner.BAR_TYPE.BAR_SYM_PLESSEY,
            HoneywellScanner.BAR_TYPE.BAR_SYM_CHINAPOST,
            HoneywellScanner.BAR_TYPE.BAR_SYM_KOREAPOST,
            HoneywellScanner.BAR_TYPE.BAR_SYM_TELEPEN,
            HoneywellScanner.BAR_TYPE.BAR_SYM_CODE16K,
            HoneywellScanner.BAR_TYPE.BAR_SYM_POSICODE,
            HoneywellScanner.BAR_TYPE.BAR_SYM_GS1_128,
            HoneywellScanner.BAR_TYPE.BAR_SYM_USPS4CB,
            HoneywellScanner.BAR_TYPE.BAR_SYM_IDTAG,
            HoneywellScanner.BAR_TYPE.BAR_SYM_ISBT,
            HoneywellScanner.BAR_TYPE.BAR_SYM_STRT25,
            HoneywellScanner.BAR_TYPE.BAR_SYM_COUPONCODE,
            HoneywellScanner.BAR_TYPE.BAR_SYM_LABEL,
            HoneywellScanner.BAR_TYPE.BAR_SYM_HANXIN,
            HoneywellScanner.BAR_TYPE.BAR_SYM_GRIDMATRIX,
            HoneywellScanner.BAR_TYPE.BAR_SYM_UPCE1
        };

        /// <summary>
        /// Default list for read types
        /// </summary>
        private HoneywellScanner.BAR_TYPE[] array1D4813 = new HoneywellScanner.BAR_TYPE[23]
        {
            HoneywellScanner.BAR_TYPE.UPC_A,
            HoneywellScanner.BAR_TYPE.UPC_E,
            HoneywellScanner.BAR_TYPE.UPC_E1,
            HoneywellScanner.BAR_TYPE.EAN_8,
            HoneywellScanner.BAR_TYPE.EAN_13,
            HoneywellScanner.BAR_TYPE.BOOKLAND_EAN,
            HoneywellScanner.BAR_TYPE.CODE_128,
            HoneywellScanner.BAR_TYPE.EAN_128,
            HoneywellScanner.BAR_TYPE.ISBT_128,
            HoneywellScanner.BAR_TYPE.CODE_39,
            HoneywellScanner.BAR_TYPE.TRIOPTIC_CODE_39,
            HoneywellScanner.BAR_TYPE.CODE_93,
            HoneywellScanner.BAR_TYPE.CODE_11,
            HoneywellScanner.BAR_TYPE.INTERLEAVED_2_OF_5,
            HoneywellScanner.BAR_TYPE.DISCRETE_2_OF_5,
            HoneywellScanner.BAR_TYPE.CODABAR,
            HoneywellScanner.BAR_TYPE.MSI,
            HoneywellScanner.BAR_TYPE.GS1_DATABAR_14,
            HoneywellScanner.BAR_TYPE.GS1_DATABAR_LIMITED,
            HoneywellScanner.BAR_TYPE.GS1_DATABAR_EXPANDED,
            HoneywellScanner.BAR_TYPE.UCC_COUPON,
            HoneywellScanner.BAR_TYPE.CHINESE_2_OF_5,
            HoneywellScanner.BAR_TYPE.BAR_ALL
        };

        /// <summary>
        /// Set to true by LoadSettings for UNKNOWN, NONE or any unlisted scanner type; it is never
        /// reset, so the decision holds for the lifetime of the object.
        /// </summary>
        private bool isNoScannerModule;

        /// <summary>
        /// Use no Scanner module
        /// </summary>
        public bool NoScannerModule
        {
            // Callers can test this before relying on any barcode control, since all device calls
            // are silently skipped while it is true.
            get { return isNoScannerModule; }
        }

        /// <summary>
        /// Ctr
        /// </summary>
        /// <param name="scanner"></param>
        public Honeywell5100Settings(CBScanner scanner)
        {
            // The scanner is stored before LoadSettings runs, but LoadSettings itself only reads
            // through BcdIsBarcodeEnabled and does not use it.
            this.scanner = scanner;
            // Settings are captured immediately, so defaultParams reflects the device state at
            // construction time, before the application changes anything.
            LoadSettings();
        }

        /// <summary>
        /// Reading of initial parameters of the scanner
        /// </summary>   
        private void LoadSettings()
        {
            // The model decides both which list is walked here and which translation table is used
            // later.
            scannerType = HoneywellScanner.GetScannerType();

            
            // The IT-series imagers share the long list; IS4813 and SE955 get the shorter lists,
            // which differ only in that array1D also contains CODE_32.
            switch (scannerType)
            {
                // No list is assigned here, so array remains null and the guarded loop below is
                // skipped.
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_UNKNOWN:
                    isNoScannerModule = true;
                    Log.Write("LoadSettings - Unknown scanner type");
                    break;

                // Treated like UNKNOWN: the flag is set and nothing is read from the device.
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_NONE:
                    isNoScannerModule = true;
                    Log.Write("LoadSettings - Unknown no scanner");
                    break;

                // All five IT models share array2D, and GetDeviceBarcodeTypeFromCommon routes them
                // to the same 2D table, so the list and the translation stay in step.
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT4000:
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT4100:
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT4300:
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT5100:
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT5300:
                    array = array2D;
                    break;

                // The IS4813 uses the 23-entry list, ending at BAR_ALL.
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IS4813:
                    array = array1D4813;
                    break;

                // The SE955 uses the 24-entry list, which is array1D4813 plus CODE_32.
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_SE955:
                    array = array1D;
                    break;

                // Any model added to SCANNER_TYPE but not handled above ends up as "no scanner
                // module" rather than with an unset list.
                default:
                    isNoScannerModule = true;
                    Log.Write("LoadSettings - Unknown scanner type");
                    break;
            }

            // The guard protects against a null array; with a known model, one native query is
            // made per list entry.
            if (!NoScannerModule)
            {
                foreach (HoneywellScanner.BAR_TYPE type in array)
                {
                    // A failed native call is logged inside ReadEnable and reported as false, so
                    // that symbology is recorded as disabled.
                    bool read = ReadEnable(type); 
                    // The key is the enum's numeric value; Restore and ResetSettings cast it back
                    // to BAR_TYPE before writing.
                    var code = (uint)type;

                    // Overwriting instead of calling Add keeps this loop from throwing if two list
                    // entries share the same numeric value.
                    if (!defaultParams.ContainsKey(code))
                        defaultParams.Add(code, read);
                    else
                        defaultParams[code] = read;
                }
            }
        }

        /// <summary>
        /// backup scanner parameters
        /// </summary>
        internal void Backup()
        {
            // Without a module there is nothing to read, and backParams keeps whatever it held
            // before.
            if (!NoScannerModule)
            {
                // Clearing first lets Backup be called repeatedly: each call replaces the previous
                // snapshot rather than merging with it.
                if (backParams.Count > 0)
                    backParams.Clear();

                // The state is read from the device through BcdIsBarcodeEnabled, not taken from
                // defaultParams, so changes made since construction are captured.
                foreach (HoneywellScanner.BAR_TYPE type in array)
                {
                    bool read = ReadEnable(type);

                    var code = (uint)type;
                    // Add throws ArgumentException if two entries of array cast to the same uint,
                    // because the dictionary was emptied just before the loop.
                    backParams.Add(code, read);
                }
            }
        }

        /// <summary>
        /// Restoring scanner parameters
        /// </summary>
        internal void Restore()
        {
            // An empty snapshot means Backup has not run or found nothing, and then no write is
            // made.
            if (!NoScannerModule && backParams.Count > 0)
            {
                // Each saved value is written back through WriteEnable; a failing write is logged
                // there and the loop carries on with the remaining entries.
                foreach (KeyValuePair<uint, bool> param in backParams)
                    WriteEnable((HoneywellScanner.BAR_TYPE)param.Key, param.Value);
            }
        }

        /// <summary>
        /// Rest scanner parameters
        /// </summary>
        internal void ResetSettings()
        {
            // defaultParams is empty only when no module was found, in which case the first
            // condition already stops the loop.
            if (!NoScannerModule && defaultParams.Count > 0)
            {
                // This returns each listed symbology to its state at construction, not to a
                // factory setting.
                foreach (KeyValuePair<uint, bool> param in defaultParams)
                    WriteEnable((HoneywellScanner.BAR_TYPE)param.Key, param.Value);
            }
        }

        /// <summary>
        /// Checks whether a barcode type is enabled on the device
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        [System.Runtime.InteropServices.DllImport("BCDCore.dll", SetLastError = true)]
        static internal extern bool BcdIsBarcodeEnabled(int mode);

        #region Scanner barcodes control

        /// <summary>
        /// Converting SDK barcodes to Alnotor format
        /// </summary>
        /// <param name="type">SDK BarcodeType</param>
        /// <returns>Alnotor BAR_TYPE</returns>
        private HoneywellScanner.BAR_TYPE GetDeviceBarcodeTypeFromCommon(Alnotor.Barcoding.BarcodeType type)
        {
            // BAR_TYPE_ERROR is the result for models with no translation table and for
            // symbologies a table does not list.
            var barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_TYPE_ERROR;          

            // The cases mirror the model grouping in LoadSettings, so each model's translation
            // matches the list stored in array.
            switch (scannerType)
            {
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT4000:
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT4100:
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT4300:
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT5100:
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IT5300:
                    barcodeAsDevice = GetDeviceBarcodeTypeFromCommon2D(type);
                    break;

                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_IS4813:
                    barcodeAsDevice = GetDeviceBarcodeTypeFromCommonIS4813(type);
                    break;

                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_SE955:
                    barcodeAsDevice = GetDeviceBarcodeTypeFromCommon1D(type);
                    break;

                // UNKNOWN, NONE and any unlisted model leave the result as BAR_TYPE_ERROR; callers
                // reach here only when NoScannerModule is false, so in practice these cases are
                // not hit.
                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_UNKNOWN:
                    break;

                case HoneywellScanner.SCANNER_TYPE.SCANNER_TYPE_NONE:
                    break;
            }
            return barcodeAsDevice;
        }


        /// <summary>
        /// Converting SDK barcodes to Alnotor 1D format
        /// </summary>
        /// <param name="type">SDK BarcodeType</param>
        /// <returns>Alnotor BAR_TYPE</returns>
        private HoneywellScanner.BAR_TYPE GetDeviceBarcodeTypeFromCommon1D(Alnotor.Barcoding.BarcodeType type)
        {
            // Used for the SE955; any BarcodeType without a case below, such as QR_CODE, falls
            // through to the final return and yields BAR_TYPE_ERROR.
            var barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_TYPE_ERROR;

            // In this table each case returns the BAR_TYPE of the same name, apart from COUPON →
            // UCC_COUPON, GS1_DATABAR_OMNIDIRECTIONAL → GS1_DATABAR_14 and MSI_PLESSEY → MSI.
            switch (type)
            {
                case BarcodeType.BOOKLAND_EAN:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BOOKLAND_EAN;
                    return barcodeAsDevice;

                case BarcodeType.CHINESE_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CHINESE_2_OF_5;
                    return barcodeAsDevice;

                case BarcodeType.CODABAR:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODABAR;
                    return barcodeAsDevice;

                case BarcodeType.CODE_11:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_11;
                    return barcodeAsDevice;

                case BarcodeType.CODE_128:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_128;
                    return barcodeAsDevice;

                case BarcodeType.CODE_32:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_32;
                    return barcodeAsDevice;

                case BarcodeType.CODE_39:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_39;
                    return barcodeAsDevice;

                case BarcodeType.CODE_93:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_93;
                    return barcodeAsDevice;

                case BarcodeType.COUPON:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UCC_COUPON;
                    return barcodeAsDevice;

                case BarcodeType.DISCRETE_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.DISCRETE_2_OF_5;
                    return barcodeAsDevice;

                case BarcodeType.EAN_128:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_128;
                    return barcodeAsDevice;

                case BarcodeType.EAN_13:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_13;
                    return barcodeAsDevice;

                case BarcodeType.EAN_8:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_8;
                    return barcodeAsDevice;

                case BarcodeType.GS1_DATABAR_EXPANDED:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_EXPANDED;
                    return barcodeAsDevice;

                case BarcodeType.GS1_DATABAR_LIMITED:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_LIMITED;
                    return barcodeAsDevice;

                case BarcodeType.GS1_DATABAR_OMNIDIRECTIONAL:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_14;
                    return barcodeAsDevice;

                case BarcodeType.INTERLEAVED_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.INTERLEAVED_2_OF_5;
                    return barcodeAsDevice;

                case BarcodeType.ISBT_128:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.ISBT_128;
                    return barcodeAsDevice;

                case BarcodeType.MSI_PLESSEY:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.MSI;
                    return barcodeAsDevice;

                case BarcodeType.TRIOPTIC_CODE_39:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.TRIOPTIC_CODE_39;
                    return barcodeAsDevice;

                case BarcodeType.UPC_A:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_A;
                    return barcodeAsDevice;

                case BarcodeType.UPC_E:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_E;
                    return barcodeAsDevice;

                case BarcodeType.UPC_E1:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_E1;
                    return barcodeAsDevice;
            }
            // Reached only when no case matched, with the value still BAR_TYPE_ERROR.
            return barcodeAsDevice;
        }


        /// <summary>
        /// Converting SDK barcodes to Alnotor 2D format
        /// </summary>
        /// <param name="type">SDK BarcodeType</param>
        /// <returns>Alnotor BAR_TYPE</returns>
        private HoneywellScanner.BAR_TYPE GetDeviceBarcodeTypeFromCommon2D(Alnotor.Barcoding.BarcodeType type)
        {
            // Used for all IT models; symbologies not listed, for example PDF417, return
            // BAR_TYPE_ERROR.
            var barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_TYPE_ERROR;

            // Each case returns immediately, so the order of cases does not matter and each input
            // maps to exactly one device value.
            switch (type)
            {
                case BarcodeType.ALL_BARCODES:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_ALL;
                    return barcodeAsDevice;

                // This input is given BAR_TYPE_ERROR explicitly, the same result an unlisted type
                // gets.
                case BarcodeType.ALL_MAGSTRIPE_AND_SMARTCARDS:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_TYPE_ERROR;
                    return barcodeAsDevice;

                case BarcodeType.BOOKLAND_EAN:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_ISBT;
                    return barcodeAsDevice;

                case BarcodeType.CANADIANPOST:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UCC_COUPON;
                    return barcodeAsDevice;

                case BarcodeType.CHINESEPOST:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CHINESE_2_OF_5;
                    return barcodeAsDevice;

                case BarcodeType.CHINESE_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_CHINAPOST;
                    return barcodeAsDevice;

                case BarcodeType.CODABAR:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_A;
                    return barcodeAsDevice;

                case BarcodeType.CODABLOCK:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_CODABLOCK;
                    return barcodeAsDevice;

                case BarcodeType.CODE_11:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_E;
                    return barcodeAsDevice;

                case BarcodeType.CODE_128:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_E1;
                    return barcodeAsDevice;

                case BarcodeType.CODE_16k:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_CODE16K;
                    return barcodeAsDevice;

                case BarcodeType.CODE_32:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_CODE32;
                    return barcodeAsDevice;

                case BarcodeType.CODE_39:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_8;
                    return barcodeAsDevice;

                case BarcodeType.CODE_49:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_13;
                    return barcodeAsDevice;

                case BarcodeType.CODE_93:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BOOKLAND_EAN;
                    return barcodeAsDevice;

                case BarcodeType.COMPOSITE:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_128;
                    return barcodeAsDevice;

                case BarcodeType.COUPON:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_COUPONCODE;
                    return barcodeAsDevice;

                case BarcodeType.COUPON_CODE:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_128;
                    return barcodeAsDevice;

                case BarcodeType.EAN_128:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_GS1_128;
                    return barcodeAsDevice;

                case BarcodeType.DUTCHPOST:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_DUTCHPOST;
                    return barcodeAsDevice;

                case BarcodeType.EAN_13:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_39;
                    return barcodeAsDevice;

                case BarcodeType.EAN_8:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.ISBT_128;
                    return barcodeAsDevice;

                case BarcodeType.HANXIN:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_HANXIN;
                    return barcodeAsDevice;

                case BarcodeType.IDTAG:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_IDTAG;
                    return barcodeAsDevice;

                case BarcodeType.INTERLEAVED_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.TRIOPTIC_CODE_39;
                    return barcodeAsDevice;

                case BarcodeType.JAPANESEPOST_KIX:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_JAPOST;
                    return barcodeAsDevice;

                case BarcodeType.KOREANPOST:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_KOREAPOST;
                    return barcodeAsDevice;

                case BarcodeType.MATRIX_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_MATRIX25;
                    return barcodeAsDevice;

                case BarcodeType.MAXICODE:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_93;
                    return barcodeAsDevice;

                case BarcodeType.MICROPDF417:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_11;
                    return barcodeAsDevice;

                case BarcodeType.MSI_PLESSEY:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_MSI;
                    return barcodeAsDevice;

                case BarcodeType.NEC_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.INTERLEAVED_2_OF_5;
                    return barcodeAsDevice;

                case BarcodeType.PHARMACODE:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.DISCRETE_2_OF_5;
                    return barcodeAsDevice;

                case BarcodeType.PLANET:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_PLANET;
                    return barcodeAsDevice;

                case BarcodeType.PLESSEY:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_PLESSEY;
                    return barcodeAsDevice;

                case BarcodeType.POSTNET:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_POSICODE;
                    return barcodeAsDevice;

                case BarcodeType.QR_CODE:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODABAR;
                    return barcodeAsDevice;

                case BarcodeType.MSI:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.MSI;
                    return barcodeAsDevice;

                case BarcodeType.RSS_14:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_14;
                    return barcodeAsDevice;

                case BarcodeType.STANDARD_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_STRT25;
                    return barcodeAsDevice;

                case BarcodeType.CODE_32_PHARMA:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_32;
                    return barcodeAsDevice;

                case BarcodeType.TELEPEN:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_TELEPEN;
                    return barcodeAsDevice;

                case BarcodeType.TLCODE_39:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_TLCODE39;
                    return barcodeAsDevice;

                case BarcodeType.TRIOPTIC_CODE_39:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_TRIOPTIC;
                    return barcodeAsDevice;

                case BarcodeType.UPC_A:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_LIMITED;
                    return barcodeAsDevice;

                case BarcodeType.UPC_E:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_EXPANDED;
                    return barcodeAsDevice;

                case BarcodeType.UPC_E1:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_UPCE1;
                    return barcodeAsDevice;

                case BarcodeType.USPOSTNET:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_SYM_USPS4CB;
                    return barcodeAsDevice;
            }
            // Reached only when no case matched; the value is still BAR_TYPE_ERROR.
            return barcodeAsDevice;
        }

        /// <summary>
        /// Converting SDK barcodes to Alnotor IS4813 format
        /// </summary>
        /// <param name="type">SDK BarcodeType</param>
        /// <returns>Alnotor BAR_TYPE</returns>
        private HoneywellScanner.BAR_TYPE GetDeviceBarcodeTypeFromCommonIS4813(Alnotor.Barcoding.BarcodeType type)
        {
            // Used for the IS4813; only the 21 BarcodeType values listed below produce a device
            // value, and every other input returns BAR_TYPE_ERROR.
            var barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_TYPE_ERROR;

            // Each case returns immediately, so at most one assignment takes effect per call.
            switch (type)
            {
                case BarcodeType.MSI_PLESSEY:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_39;
                    return barcodeAsDevice;

                case BarcodeType.PDF417:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_14;
                    return barcodeAsDevice;

                case BarcodeType.PLESSEY:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.TRIOPTIC_CODE_39;
                    return barcodeAsDevice;

                case BarcodeType.TELEPEN:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_LIMITED;
                    return barcodeAsDevice;

                case BarcodeType.TRIOPTIC_CODE_39:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.GS1_DATABAR_EXPANDED;
                    return barcodeAsDevice;

                case BarcodeType.UPC_A:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_A;
                    return barcodeAsDevice;

                case BarcodeType.UPC_E:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_E;
                    return barcodeAsDevice;

                case BarcodeType.CODABAR:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.ISBT_128;
                    return barcodeAsDevice;

                case BarcodeType.CODE_11:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_93;
                    return barcodeAsDevice;

                case BarcodeType.CODE_128:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_128;
                    return barcodeAsDevice;

                case BarcodeType.CODE_39:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_13;
                    return barcodeAsDevice;

                case BarcodeType.CODE_93:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BOOKLAND_EAN;
                    return barcodeAsDevice;

                case BarcodeType.DISCRETE_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.INTERLEAVED_2_OF_5;
                    return barcodeAsDevice;

                case BarcodeType.EAN_13:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.EAN_8;
                    return barcodeAsDevice;

                case BarcodeType.EAN_8:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UPC_E1;
                    return barcodeAsDevice;

                case BarcodeType.GS1_DATABAR_EXPANDED:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.BAR_ALL;
                    return barcodeAsDevice;

                case BarcodeType.GS1_DATABAR_LIMITED:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CHINESE_2_OF_5;
                    return barcodeAsDevice;

                case BarcodeType.GS1_DATABAR_OMNIDIRECTIONAL:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.UCC_COUPON;
                    return barcodeAsDevice;

                case BarcodeType.INTERLEAVED_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_128;
                    return barcodeAsDevice;

                case BarcodeType.MATRIX_2_OF_5:
                    barcodeAsDevice = HoneywellScanner.BAR_TYPE.CODE_11;
                    return barcodeAsDevice;
            }
            // Reached only for unlisted inputs, with the value still BAR_TYPE_ERROR.
            return barcodeAsDevice;
        }

        /// <summary>
        /// Disable all barcodes except one
        /// </summary>
        /// <param name="exceptType"></param>
        /// <param name="enableValue"></param>
        internal void BarcodeOneExceptAll(Alnotor.Barcoding.BarcodeType exceptType, bool enableValue)
        {
            // NONE is rejected before the module check, so it is logged even on a device without a
            // scanner.
            if (exceptType == BarcodeType.NONE)
            {
                // The numeric value is logged because NONE carries no device mapping to report.
                Alnotor.Log.Write("Unknown barcode type: " + (int)exceptType);
                return;
            }

            // With no module, array is null and nothing is written.
            if (!NoScannerModule)
            {
                // Every entry of the model's list receives a write. Example on an SE955 with
                // exceptType CODE_39 and enableValue true: 23 entries are written false and
                // CODE_39 is written true. With enableValue false the pattern inverts, leaving
                // only CODE_39 disabled.
                foreach (HoneywellScanner.BAR_TYPE type in array)
                {
                    // The translation depends only on exceptType, so each pass computes the same
                    // code. If it comes back BAR_TYPE_ERROR, it equals a list entry only in
                    // array2D, whose first element is BAR_TYPE_ERROR.
                    var code = GetDeviceBarcodeTypeFromCommon(exceptType);

                    // Disable all barcodes except one
                    if (code != type)
                        WriteEnable(type, !enableValue);
                    else
                        WriteEnable(type, enableValue);
                }
            }
        }

        /// <summary>
        ///  Control of barcodes chosen in settings - enable one barcode
        /// </summary>      
        internal void BarcodeTypeEnable(Alnotor.Barcoding.BarcodeType type, bool enableValue)
        {
            // One translated write; other symbologies are left as they are.
            if (!NoScannerModule)
            {
                // If the type has no mapping for this model, BAR_TYPE_ERROR is what gets written.
                HoneywellScanner.BAR_TYPE barcodeType = GetDeviceBarcodeTypeFromCommon(type);
                // Failures are logged inside WriteEnable and are not reported back to the caller.
                WriteEnable(barcodeType, enableValue);
            }
        }

        /// <summary>
        ///  Control of barcodes chosen in settings - enable or disable all barcodes
        /// </summary>     
        internal void BarcodeAll(bool enableValue)
        {
            // Unlike the other controls, this does not walk array or translate types; it hands the
            // whole change to the scanner in one call.
            if (!NoScannerModule)
            {
                try
                {
                    // The exception is logged with its full text and swallowed, so callers see no
                    // sign of failure.
                    scanner.EnableALLBarcode(enableValue);
                }
                catch (Exception e)
                {
                    Alnotor.Log.Write("BarcodeAll: Can't set all barcode: " + e);
                }
            }
        }

        /// <summary>
        /// Get current value of the scanner parameter
        /// </summary>
        /// <param name="type">barcode type</param>
        /// <returns>current barcode type setting</returns>
        private bool ReadEnable(HoneywellScanner.BAR_TYPE type)
        {
            // False is also the result when the native call throws, so an error and a disabled
            // symbology look the same to callers.
            bool result = false;
            try
            {
                // The enum's numeric value is passed as the native mode argument. A missing
                // BCDCore.dll or entry point raises an exception at this call, and the catch below
                // handles it.
                result = BcdIsBarcodeEnabled((int)type);
            }
            catch (Exception e)
            {                
                // The log line carries the exception text but not which BAR_TYPE was being read.
                Alnotor.Log.Write("ReadEnable: " + e);
            }
            // Returns the native answer, or false if the call failed.
            return result;
        }

        /// <summary>
        /// Control of scanner barcode parameters
        /// </summary>
        /// <param name="type">barcode type</param>
        /// <param name="enable">barcode type enable/disable</param>
        private void WriteEnable(HoneywellScanner.BAR_TYPE type, bool enable)
        {
            // Every write in this class except BarcodeAll goes through here, so failures are
            // logged in one place rather than stopping a loop partway through.
            try
            {
                // The BAR_TYPE's numeric value is passed as the scanner's barcode identifier, the
                // same number ReadEnable sends to the native query.
                scanner.EnableBarcode((int)type, enable);
            }
            catch (Exception e)
            {
                // The exception is swallowed, so Restore, ResetSettings and the barcode loops
                // carry on with the next symbology.
                Alnotor.Log.Write("WriteEnable: " + e);
            }
        }
        #endregion
    }
}
