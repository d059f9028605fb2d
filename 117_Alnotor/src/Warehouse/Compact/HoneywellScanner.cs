/*
 * Drives the Honeywell barcode engine through the BCD.net CBScanner wrapper and two BCDCore.dll
 * exports. Initialize creates the scanner object with beep, auto-scan and continuous mode off, and
 * with the engine disabled. TurnOn subscribes to OnScanned and enables the engine. A good read
 * turns it off again before raising OnScan, so one TurnOn normally yields one scan. The scanner
 * model, read through UnitApi and cached in IsLaser, selects which of the three symbology
 * numbering sets in BAR_TYPE applies. Symbology enabling, backup and restore are handed to a
 * Honeywell5100Settings object built around the same scanner.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using BCD.net;

namespace Alnotor.Warehouse.Compact
{
    public class HoneywellScanner : BarcodeScanner
    {
        /// <summary>
        /// Only a successful Initialize creates this. Every method in the ISettableBarcodesScanner
        /// region dereferences it.
        /// </summary>
        private Honeywell5100Settings settings;

        /// <summary>
        /// Switches the engine's continuous mode. Initialize passes false.
        /// </summary>
        [DllImport("BCDCore.dll", SetLastError = true)]
        private static extern void BcdSetContinuousMode(bool v);

        /// <summary>
        /// Sets the flag given by param on the symbology numbered nBarType. The number must come
        /// from the BAR_TYPE set that matches the installed scanner type.
        /// </summary>
        [DllImport("BCDCore.dll", SetLastError = true)]
        private static extern void BcdSetBarFlag(int nBarType, int param, bool bEnable);

        /// <summary>
        /// Null until Initialize succeeds, and null again after Dispose, which lets a later
        /// Initialize rebuild it.
        /// </summary>
        CBScanner scanner;

        public HoneywellScanner() : base()
        {
            Initialize();
        }

        public CBScanner CBScanner
        {
            get { return scanner; }
        }

        #region Constants obtained from the Honeywell Scanner SDK

        /// <summary>
        /// These are flag values passed as the param argument of BcdSetBarFlag. Each one asks for
        /// the check digit to be sent with the data for its symbology.
        /// </summary>
        const int EAN13_TX_CHK_DIGIT = 4;
        const int UPC_A_TX_CHK_DIGIT = 32;
        const int EAN8_TX_CHK_DIGIT = 128;
        
        /// <summary>
        /// Three numbering sets share this enum, and their values overlap. The plain names serve
        /// the SE955, the BAR_SYM_ names serve imagers, and the IS4813_ names serve that scanner.
        /// For example, EAN_13, BAR_SYM_EAN13 and IS4813_EAN_13 are 5, 10 and 4. A raw barType from
        /// the engine therefore means nothing without the scanner type.
        /// </summary>
        internal enum BAR_TYPE
        {
            BAR_TYPE_ERROR = (int)0,
            BAR_UNKNOWN = (int)0,
            UPC_A = (int)1,
            UPC_E = (int)2,
            UPC_E1 = (int)3,
            EAN_8 = (int)4,
            EAN_13 = (int)5,
            BOOKLAND_EAN = (int)6,
            CODE_128 = (int)7,
            EAN_128 = (int)8,
            ISBT_128 = (int)9,
            CODE_39 = (int)10,
            TRIOPTIC_CODE_39 = (int)11,
            CODE_93 = (int)12,
            CODE_11 = (int)13,
            INTERLEAVED_2_OF_5 = (int)14,
            DISCRETE_2_OF_5 = (int)15,
            CODABAR = (int)16,
            MSI = (int)17,
            GS1_DATABAR_14 = (int)18,
            GS1_DATABAR_LIMITED = (int)19,
            GS1_DATABAR_EXPANDED = (int)20,
            UCC_COUPON = (int)21,
            CHINESE_2_OF_5 = (int)22,
            BAR_ALL = (int)23,
            CODE_32 = (int)24,
            BAR_SYM_AZTEC = (int)0,
            BAR_SYM_CODABAR = (int)1,
            BAR_SYM_CODE11 = (int)2,
            BAR_SYM_CODE128 = (int)3,
            BAR_SYM_CODE39 = (int)4,
            BAR_SYM_CODE49 = (int)5,
            BAR_SYM_CODE93 = (int)6,
            BAR_SYM_COMPOSITE = (int)7,
            BAR_SYM_DATAMATRIX = (int)8,
            BAR_SYM_EAN8 = (int)9,
            BAR_SYM_EAN13 = (int)10,
            BAR_SYM_INT25 = (int)11,
            BAR_SYM_MAXICODE = (int)12,
            BAR_SYM_MICROPDF = (int)13,
            BAR_SYM_OCR = (int)14,
            BAR_SYM_PDF417 = (int)15,
            BAR_SYM_POSTNET = (int)16,
            BAR_SYM_QR = (int)17,
            BAR_SYM_RSS = (int)18,
            BAR_SYM_UPCA = (int)19,
            BAR_SYM_UPCE0 = (int)20,
            BAR_SYM_BPO = (int)21,
            BAR_SYM_CANPOST = (int)22,
            BAR_SYM_AUSPOST = (int)23,
            BAR_SYM_IATA25 = (int)24,
            BAR_SYM_CODABLOCK = (int)25,
            BAR_SYM_JAPOST = (int)26,
            BAR_SYM_PLANET = (int)27,
            BAR_SYM_DUTCHPOST = (int)28,
            BAR_SYM_MSI = (int)29,
            BAR_SYM_TLCODE39 = (int)30,
            BAR_SYM_TRIOPTIC = (int)31,
            BAR_SYM_CODE32 = (int)32,
            BAR_SYM_MATRIX25 = (int)33,
            BAR_SYM_PLESSEY = (int)34,
            BAR_SYM_CHINAPOST = (int)35,
            BAR_SYM_KOREAPOST = (int)36,
            BAR_SYM_TELEPEN = (int)37,
            BAR_SYM_CODE16K = (int)38,
            BAR_SYM_POSICODE = (int)39,
            BAR_SYM_GS1_128 = (int)40,
            BAR_SYM_USPS4CB = (int)41,
            BAR_SYM_IDTAG = (int)42,
            BAR_SYM_ISBT = (int)43,
            BAR_SYM_STRT25 = (int)44,
            BAR_SYM_COUPONCODE = (int)45,
            BAR_SYM_LABEL = (int)46,
            BAR_SYM_HANXIN = (int)47,
            BAR_SYM_GRIDMATRIX = (int)48,
            BAR_SYM_UPCE1 = (int)49,
            BAR_NUM_SYMBOLOGIES = (int)50,
            IS4813_BAR_UNKNOWN = (int)0,
            IS4813_UPC_A = (int)1,
            IS4813_UPC_E = (int)2,
            IS4813_EAN_8 = (int)3,
            IS4813_EAN_13 = (int)4,
            IS4813_CODE_39 = (int)5,
            IS4813_CODE_93 = (int)6,
            IS4813_CODE_ITF_2OF5 = (int)7,
            IS4813_CODE_128 = (int)8,
            IS4813_CODABAR = (int)9,
            IS4813_MSI_PLESSEY = (int)10,
            IS4813_UK_PLESSEY = (int)11,
            IS4813_CODE_11 = (int)12,
            IS4813_MATRIX_2OF5 = (int)13,
            IS4813_STANDARD_2OF5 = (int)14,
            IS4813_AIRLINE_2OF5_13_DIGIT = (int)15,
            IS4813_AIRLINE_2OF5_15_DIGIT = (int)16,
            IS4813_HONGKONG_2OF5 = (int)17,
            IS4813_NEC_2OF5 = (int)18,
            IS4813_TELEPEN = (int)19,
            IS4813_TRIOPTIC = (int)20,
            IS4813_GS1_DATABAR_14 = (int)21,
            IS4813_GS1_DATABAR_LIMITED = (int)22,
            IS4813_GS1_DATABAR_EXPANDED = (int)23,
            IS4813_BAR_ALL = (int)24,
        }
        /// <summary>
        /// Values read by UnitApi's GetScannerType. SCANNER_TYPE_UNKNOWN is produced only by the
        /// method below, when that read fails.
        /// </summary>
        internal enum SCANNER_TYPE
        {
            SCANNER_TYPE_UNKNOWN = -1,
            SCANNER_TYPE_NONE = 0,
            SCANNER_TYPE_IT4000 = 5,
            SCANNER_TYPE_IT4100 = 6,
            SCANNER_TYPE_IT4300 = 7,
            SCANNER_TYPE_IT5100 = 8,
            SCANNER_TYPE_IT5300 = 9,
            SCANNER_TYPE_IS4813 = 14,
            SCANNER_TYPE_SE955 = 20,
        }


        #endregion

        internal static SCANNER_TYPE GetScannerType()
        {
            IntPtr buf = IntPtr.Zero;
            try
            {
                // The native call fills a 4-byte buffer. Its value is cast straight to
                // SCANNER_TYPE, so an unlisted number stays an unnamed enum value and falls into
                // the callers' default branches.
                buf = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));
                if (!UnitApi.Functions.GetScannerType(buf))
                    throw new Exception("UnitApi::Functions:GetScannerType failed");
                return (SCANNER_TYPE)Marshal.ReadInt32(buf);

            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't get the exact scanner type, imager or laser."), ex);
                // The failure is logged and reported as UNKNOWN. Both callers treat UNKNOWN the
                // same as an imager.
                return SCANNER_TYPE.SCANNER_TYPE_UNKNOWN;
            }
            finally
            {
                // AllocHGlobal may have thrown before buf was assigned, hence the zero check.
                if (buf != IntPtr.Zero)
                    Marshal.FreeHGlobal(buf);
            }
        }

        /// <summary>
        /// Null until first read. After that the cached answer is used, even when it came from a
        /// failed GetScannerType.
        /// </summary>
        bool? islaser;
        public bool IsLaser
        {
            get
            {
                if (islaser.HasValue) return islaser.Value;

                var type = GetScannerType();
                // Example: a type of 20 (SE955) or 14 (IS4813) gives true. A type of 8 (IT5100) or
                // UNKNOWN gives false.
                switch (type)
                {
                    case SCANNER_TYPE.SCANNER_TYPE_IS4813: //non-Windows-Mobile Honeywell 1911
                    case SCANNER_TYPE.SCANNER_TYPE_SE955: //builtin scanner of 5100 model
                        islaser = true;
                        break;
                    default:
                        islaser = false;
                        break;
                }

                return islaser.Value;
            }
        }

        /// <summary>
        /// Инициализировать параметры сканера
        /// </summary>
        /// <returns>были ли параметры сканера установлены</returns>
        private bool Initialize()
        {
            // An existing scanner is reported as ready without being reconfigured, so repeated
            // TurnOn calls don't reset it.
            if (scanner != null) return true;

            try
            {
                scanner = new CBScanner();
                scanner.EnableBeep(false);
                scanner.EnableAutoScan(false);
                // The engine's own beep is off, so the only success tone is the PlayBuzzer call in
                // scanner_OnScanned.
                BcdSetContinuousMode(false);
                // The engine is left disabled here. Only TurnOn enables it.
                scanner.Enable(false);

                // Settings are built only after every call above succeeds. A throw above leaves
                // settings null and the method returns false.
                settings = new Honeywell5100Settings(scanner);
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Failed to activate the Honeywell 5100 scanner"), ex);
                return false;
            }

            return true;
        }

        private void SetDefaultParams()
        {
            //попытка считать из реестра признак того, что первоначальные параметры сканера уже установлены

            Microsoft.Win32.RegistryKey rk = null;
            try
            {
                // The ScanParams value under this key records that defaults were applied. Any
                // value above zero skips the whole setup, so after one success the defaults are
                // not applied again on that device.
                rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Apps\\Alnotor ZalvaVik", true);
                if (rk != null)
                {
                    // GetValue returns the fallback 0 when the value is absent. This try has no
                    // catch, so a non-integer value fails the cast and propagates to the caller.
                    int nInit = (int)rk.GetValue("ScanParams", 0);
                    if (nInit > 0) return;
                }
            }
            finally
            {
                if (rk != null)
                {
                    rk.Close();
                    // Cleared so the later write opens the key afresh.
                    rk = null;
                }
            }

            //установка первоначальных параметров сканера

            try
            {
                var barType = GetScannerType();
                // Each branch uses the BAR_TYPE set for its scanner family. Only the imager branch
                // also enables QR.
                switch (barType)
                {
                    case SCANNER_TYPE.SCANNER_TYPE_IS4813: //non-Windows-Mobile Honeywell 1911
                        // enable EAN13 and set transmit checkdigit flag
                        scanner.EnableBarcode((int)BAR_TYPE.IS4813_EAN_13, true);
                        BcdSetBarFlag((int)BAR_TYPE.IS4813_EAN_13, EAN13_TX_CHK_DIGIT, true);
                        // enable EAN8 and set transmit checkdigit flag
                        scanner.EnableBarcode((int)BAR_TYPE.IS4813_EAN_8, true);
                        BcdSetBarFlag((int)BAR_TYPE.IS4813_EAN_8, EAN8_TX_CHK_DIGIT, true);
                        // enable UPC_A and set transmit checkdigit flag
                        scanner.EnableBarcode((int)BAR_TYPE.IS4813_UPC_A, true);
                        BcdSetBarFlag((int)BAR_TYPE.IS4813_UPC_A, UPC_A_TX_CHK_DIGIT, true);
                        break;
                    case SCANNER_TYPE.SCANNER_TYPE_SE955: //builtin scanner of 5100 model
                        // enable EAN13 and set transmit checkdigit flag
                        scanner.EnableBarcode((int)BAR_TYPE.EAN_13, true);
                        BcdSetBarFlag((int)BAR_TYPE.EAN_13, EAN13_TX_CHK_DIGIT, true);
                        // enable EAN8 and set transmit checkdigit flag
                        scanner.EnableBarcode((int)BAR_TYPE.EAN_8, true);
                        BcdSetBarFlag((int)BAR_TYPE.EAN_8, EAN8_TX_CHK_DIGIT, true);
                        // enable UPC_A and set transmit checkdigit flag
                        scanner.EnableBarcode((int)BAR_TYPE.UPC_A, true);
                        BcdSetBarFlag((int)BAR_TYPE.UPC_A, UPC_A_TX_CHK_DIGIT, true);
                        break;
                    default:
                        // enable EAN13 and EAN13 checkdigit transmit flag support
                        scanner.EnableBarcode((int)BAR_TYPE.BAR_SYM_EAN13, true);
                        BcdSetBarFlag((int)BAR_TYPE.BAR_SYM_EAN13, EAN13_TX_CHK_DIGIT, true);
                        // enable EAN8 and set transmit checkdigit flag
                        scanner.EnableBarcode((int)BAR_TYPE.BAR_SYM_EAN8, true);
                        BcdSetBarFlag((int)BAR_TYPE.BAR_SYM_EAN8, EAN8_TX_CHK_DIGIT, true);
                        // enable UPC_A and UPC_A checkdigit transmit flag support
                        scanner.EnableBarcode((int)BAR_TYPE.BAR_SYM_UPCA, true);
                        BcdSetBarFlag((int)BAR_TYPE.BAR_SYM_UPCA, UPC_A_TX_CHK_DIGIT, true);
                        // enable QR
                        scanner.EnableBarcode((int)BAR_TYPE.BAR_SYM_QR, true);
                        break;
                }

                // сохраняем в реестре признак того, что первоначальные параметры сканера уже установлены

                try
                {
                    rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Apps\\Alnotor ZalvaVik", true);
                    // The flag is written only after all symbology calls succeed. If any of them
                    // throws, it stays unset and the next call tries the setup again.
                    rk.SetValue("ScanParams", 1, Microsoft.Win32.RegistryValueKind.DWord);
                }
                finally
                {
                    if (rk != null)
                        rk.Close();
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't set default settings for the Honeywell 5100 scanner"), ex);
                return;
            }
        }

        private void scanner_OnScanned(string strScanData, uint nLen, int barType, int errCode)
        {
            if (strScanData == null) return;

            // Whitespace and line endings at either end are removed before the emptiness test, so
            // a read of only a line break is ignored.
            strScanData = strScanData.Trim().TrimEnd(new char[] { '\r', '\n' });

            // A read with a non-zero errCode, or with only whitespace, is dropped and the scanner
            // stays on for another attempt. An accepted read first calls TurnOff, which disables
            // the engine and detaches this handler. The read is then delivered once, and the next
            // scan needs another TurnOn.
            if (errCode == 0 && strScanData.Trim() != "")
            {
                // выключить сканер
                TurnOff();

                // The GS1-128 code differs by family: EAN_128 (8) on lasers and BAR_SYM_GS1_128
                // (40) on imagers.
                int laserType = 0;
                if (IsLaser)
                    laserType = (int)BAR_TYPE.EAN_128;
                else
                    laserType = (int)BAR_TYPE.BAR_SYM_GS1_128;

                // -1 marks an unclassified type, since GS1-128 is the only type recognised.
                // Example: an imager reporting 40 gives Ean128, while a laser reporting 40, or any
                // EAN-13 read, gives -1.
                BarcodeType symb = (BarcodeType)(-1);
                if (barType == laserType)
                    symb = BarcodeType.Ean128;

                // The success tone is played here because Initialize disabled the engine's beep.
                UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_C5, 60);

                OnScan(strScanData, symb);
            }
        }

        private bool turnedOn;
        public override bool IsTurnedOn
        {
            get { return turnedOn; }
        }

        public override void TurnOn()
        {
            // Calls made while the scanner is on do nothing, which also stops the handler from
            // being subscribed twice.
            if (turnedOn) return;

            // Initialize recreates the scanner if Dispose cleared it. If Initialize fails, the
            // scanner stays off.
            bool setDefaultParams = Initialize();

            if (!setDefaultParams) return;

            try
            {
                scanner.OnScanned += new BCD.net.ScannerEventHandler(scanner_OnScanned);

                //здесь используем настройки Honeywell сканера по умолчанию
                if (!IsLaser)
                {
                    // Image mode and lights mode are set only on imagers. Laser engines keep their
                    // current settings.
                    scanner.SetScanImageMode(0);
                    scanner.SetScanLightsMode(3);
                }

                // включить сканер
                scanner.Enable(true);

                // Set only after Enable succeeds. An exception leaves turnedOn false and is only
                // logged.
                turnedOn = true;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't activate the scanner on a Honeywell 5100"), ex);
                return;
            }
        }

        public override void TurnOff()
        {
            // Does nothing when the scanner is already off or has been disposed.
            if (!turnedOn || scanner == null) return;

            try
            {
                // выключить сканер
                scanner.Enable(false);

                scanner.OnScanned -= scanner_OnScanned;

                // If Enable or the unsubscribe throws, turnedOn stays true, so IsTurnedOn still
                // reports on.
                turnedOn = false;
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't deactivate the scanner on the Honeywell 5100"), ex);
                return;
            }
        }

        public override void Dispose()
        {
            // Base cleanup runs first. Each scanner step then has its own try, so a failure in one
            // does not skip the others, and the handler is detached between them.
            base.Dispose();

            if (scanner != null)
            {
                try
                {
                    scanner.Enable(false);
                }
                catch { /* silence is golden */ }

                scanner.OnScanned -= scanner_OnScanned;
            	try
            	{
            		scanner.Close();
            	}
            	catch {/* silence is golden */ }
                try
                {
                    scanner.Dispose();
                }
                catch { /* caterwauling is not */ }

                // Nulling the field makes TurnOff return early and lets a later Initialize build a
                // new scanner.
                scanner = null;
            }
        }

        #region ISettableBarcodesScanner implementation

        /// <summary>
        /// Every method in this region passes straight to settings, so each needs a successful
        /// Initialize first.
        /// </summary>
        public override void BackupSymbologySettings()
        {
            settings.Backup();
        }

        public override void RestoreSymbologySettings()
        {
            settings.Restore();
        }

        public override void EnableDefaultBarcodeTypes()
        {
            settings.ResetSettings();
        }

        /// <summary>
        /// enableOnlyThis routes the call to BarcodeOneExceptAll instead of BarcodeTypeEnable. Both
        /// calls pass true.
        /// </summary>
        public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
            if (enableOnlyThis)
                settings.BarcodeOneExceptAll(type, true);
            else
                settings.BarcodeTypeEnable(type, true);
        }

        public override void DisableBarcodeType(BarcodeType type)
        {
            settings.BarcodeTypeEnable(type, false);
        }

        #endregion

    }
}
