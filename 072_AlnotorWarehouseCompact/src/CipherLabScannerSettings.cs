/*
 * Reads barcode symbology options for the device's built-in scan engine from ReaderCfgINI.txt and
 * passes them to that engine through the Reader library. The constructor asks ReaderEngineAPI
 * which engine is fitted and keeps the answer in _typeReader, and both public methods switch on
 * it. The ID_MOD_1D engine uses its own family of *_1D2D structs. The other three engine types
 * share one set of structs (upc, eanjan, code39 and so on), filled by a single loader and sent by
 * three engine-specific writers. LoadScannerSettings has to run before SetScannerSettings, because
 * the writers send whatever the private struct fields hold at that moment.
 */
using Alnotor.Common;
using Reader;
using System;
using System.IO;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Keeps one private instance of each option struct as a field. The loaders overwrite these
    /// fields in place, and the writers pass their members by ref, so the struct fields are the
    /// only channel between the two public methods. Each instance keeps its own copy of the values
    /// and its own reader type.
    /// </summary>
    public class CipherLabScannerSettings
    {
        #region Constructors

        /// <summary>
        /// Queries the engine type once, at construction. The int from GetReaderType is cast with
        /// no range check, so a value other than 1, 2, 64 or 128 is stored as it is. That value
        /// then sends both public methods to their unknown-type branch.
        /// </summary>
        public CipherLabScannerSettings()
        {
            _typeReader = (ReaderType)ReaderEngineAPI.GetReaderType();
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// Returns true when the matching loader ran to the end. Returns false for an unknown
        /// reader type, or when an exception escapes the loader, for example while reading the INI
        /// file. The exception is logged together with the type's numeric value and is not
        /// rethrown. On false, fields assigned before the failure keep their new values and the
        /// rest keep their old ones.
        /// </summary>
        public bool LoadScannerSettings()
        {
            try
            {
                switch (_typeReader)
                {
                    // The plain 1D engine is the only type that fills the *_1D2D structs.
                    case ReaderType.ID_MOD_1D:
                        _LoadScannerSettings();
                        break;

                    // Three types fall through to one loader, so ID_MOD_2D_44507, ID_MOD_1D_955
                    // and ID_MOD_2D start from identical values. They differ only in which writer
                    // SetScannerSettings later picks and which fields that writer sends.
                    case ReaderType.ID_MOD_2D_44507:
                    case ReaderType.ID_MOD_1D_955:
                    case ReaderType.ID_MOD_2D:
                        _LoadScannerSettings955_44507();
                        break;

                    default:
                        // Logs the raw int so that a type missing from the enum can still be
                        // identified. For example, a reported value of 4 logs "Unknown reader
                        // type: 4".
                        Log.Write("Unknown reader type: " + (int)_typeReader);
                        return false;
                }

                // Reached only after the loader returned normally; a missing key does not stop it,
                // since every GetValue call carries its own literal.
                return true;
            }
            catch (Exception ex)
            {
                // Catching Exception keeps an INI or IO failure from propagating to the caller;
                // the caller only sees false and must check it.
                Log.Write("LoadScannerSettings, Reader type = " + (int)_typeReader, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns false only for an unknown reader type or an exception thrown inside a writer. A
        /// native call that returns 1 is logged inside the writer and does not change the result.
        /// So true means every call was made, not that every call succeeded. Nothing checks that
        /// LoadScannerSettings ran first; without it, every int sent is the struct default 0.
        /// </summary>
        public bool SetScannerSettings()
        {
            try
            {
                switch (_typeReader)
                {
                    // The 1D engine is written from the *_1D2D structs, which only
                    // _LoadScannerSettings fills.
                    case ReaderType.ID_MOD_1D:
                        _SetScannerSettings1D();
                        break;

                    // ID_MOD_2D shares its loader with the 955 and 44507 types but has its own
                    // writer. That writer sends a different set of arguments; see
                    // _SetScannerSettings2D.
                    case ReaderType.ID_MOD_2D:
                        _SetScannerSettings2D();
                        break;

                    // The 1D_955 writer sends the fullest set of shared fields, including both
                    // securityLevel values.
                    case ReaderType.ID_MOD_1D_955:
                        _SetScannerSettings1D_955();
                        break;

                    // Unlike LoadScannerSettings, each of the three shared-struct types gets its
                    // own case here, because each engine has its own call family.
                    case ReaderType.ID_MOD_2D_44507:
                        _SetScannerSettings2D_44507();
                        break;
                    default:
                        // Same message as the loader's unknown branch, so a log reader cannot tell
                        // from this line alone which public method rejected the type.
                        Log.Write("Unknown reader type: " + (int)_typeReader);
                        return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Only exceptions reach this catch; per-call failures reported through return
                // codes were already logged and skipped.
                Log.Write("SetScannerSettings, Reader type = " + (int)_typeReader, ex);
                return false;
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Fills the nineteen *_1D2D structs, one INI section per struct, with section names ending
        /// in " ccd/laser". Each value lands in the field that _SetScannerSettings1D later passes
        /// to the matching engine1D call. Adding a key here therefore needs a matching struct field
        /// and argument there as well.
        /// </summary>
        private void _LoadScannerSettings()
        {
            Alnotor.IniFile ini = new IniFile();
            string paths = Helper.GetCurrentDirectory();
            paths = Path.Combine(paths, "ReaderCfgINI.txt");
            // The copy in the application directory is preferred. The \DiskOnChip path is used
            // only when that copy is missing, and it is not checked for existence before ini.Read.
            if (!File.Exists(paths))
            {
                paths = "\\DiskOnChip\\ReaderCfgINI.txt";
            }

            // Read has to come before any GetValue, since every value comes from what Read loaded
            // into ini.
            ini.Read(paths);

            // blockName is reassigned before each group. A GetValue call has to stay below its own
            // group's assignment, or it reads from the previous section.
            String blockName = null;

            blockName = "codabar ccd/laser";
            // Each GetValue passes the section, a lower-case key and a literal int; these literals
            // differ from section to section, so copying a line between sections can change
            // behaviour.
            codabar_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            codabar_1D2D.startStopChar = ini.GetValue(blockName, "startstopchar", 0);
            codabar_1D2D.transmitStartStopChar = ini.GetValue(blockName, "transmitstartstopchar", 0);

            blockName = "isbt128 ccd/laser";
            isbt128_1D2D.enable = ini.GetValue(blockName, "enable", 1);

            blockName = "code128 ccd/laser";
            code128_1D2D.enable = ini.GetValue(blockName, "enable", 1);

            blockName = "ean128 ccd/laser";
            ean128_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            ean128_1D2D.wantCodeId = ini.GetValue(blockName, "wantcodeid", 0);
            // The key is ean128fieldseparator while the field is named GS1_128FieldSeparator, so
            // the INI file has to use the key spelling.
            ean128_1D2D.GS1_128FieldSeparator = ini.GetValue(blockName, "ean128fieldseparator", 0);

            blockName = "code39 ccd/laser";
            code39_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            code39_1D2D.checkDigitVerification = ini.GetValue(blockName, "checkdigitverification", 0);
            code39_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            code39_1D2D.fullASCII = ini.GetValue(blockName, "fullascii", 0);
            code39_1D2D.transmitStartStopChar = ini.GetValue(blockName, "transmitstartstopchar", 0);

            blockName = "code93 ccd/laser";
            code93_1D2D.enable = ini.GetValue(blockName, "enable", 1);

            blockName = "ean-13,upc-a ccd/laser";
            ean13upca_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            ean13upca_1D2D.enableAddon2 = ini.GetValue(blockName, "enableaddon2", 0);
            ean13upca_1D2D.enableAddon5 = ini.GetValue(blockName, "enableaddon5", 0);
            ean13upca_1D2D.enableISBN = ini.GetValue(blockName, "enableisbn", 0);
            ean13upca_1D2D.enableISSN = ini.GetValue(blockName, "enableissn", 0);
            ean13upca_1D2D.transmitEan13CheckDigit = ini.GetValue(blockName, "transmitean13checkdigit", 1);
            ean13upca_1D2D.convertToEan13 = ini.GetValue(blockName, "converttoean13", 1);
            ean13upca_1D2D.transmitUpcACheckDigit = ini.GetValue(blockName, "transmitupcacheckdigit", 1);
            ean13upca_1D2D.transmitSystemNumber = ini.GetValue(blockName, "transmitsystemnumber", 1);

            blockName = "ean-8 ccd/laser";
            ean8_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            ean8_1D2D.enableAddon2 = ini.GetValue(blockName, "enableaddon2", 0);
            ean8_1D2D.enableAddon5 = ini.GetValue(blockName, "enableaddon5", 0);
            ean8_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            ean8_1D2D.convertToEan13 = ini.GetValue(blockName, "converttoean13", 0);

            blockName = "gtin ccd/laser";
            // gtin is one of the few sections here whose enable key comes with 0 rather than 1,
            // alongside msi, negative barcode, pharmacode, plessey and telepen.
            gtin_1D2D.enable = ini.GetValue(blockName, "enable", 0);

            blockName = "industrial25 ccd/laser";
            industrial25_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            industrial25_1D2D.checkDigitVerification = ini.GetValue(blockName, "checkdigitverification", 0);
            industrial25_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            industrial25_1D2D.startStopPattern = ini.GetValue(blockName, "startstoppattern", 0);
            industrial25_1D2D.isMaxMinLengthFormat = ini.GetValue(blockName, "ismaxminlengthformat", 1);
            // The length1 and length2 pair comes with 127 and 4, next to ismaxminlengthformat. The
            // same three keys recur for the interleaved, matrix and MSI sections, and all of them
            // reach the engine as one group of arguments.
            industrial25_1D2D.length1 = ini.GetValue(blockName, "length1", 127);
            industrial25_1D2D.length2 = ini.GetValue(blockName, "length2", 4);

            blockName = "interleaved25 ccd/laser";
            interleaved25_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            interleaved25_1D2D.checkDigitVerification = ini.GetValue(blockName, "checkdigitverification", 0);
            interleaved25_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            // startstoppattern comes with 1 here, against 0 for industrial25 and 2 for matrix25,
            // so the three 2 of 5 sections are not interchangeable.
            interleaved25_1D2D.startStopPattern = ini.GetValue(blockName, "startstoppattern", 1);
            interleaved25_1D2D.isMaxMinLengthFormat = ini.GetValue(blockName, "ismaxminlengthformat", 1);
            interleaved25_1D2D.length1 = ini.GetValue(blockName, "length1", 127);
            interleaved25_1D2D.length2 = ini.GetValue(blockName, "length2", 4);

            blockName = "matrix25 ccd/laser";
            matrix25_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            matrix25_1D2D.checkDigitVerification = ini.GetValue(blockName, "checkdigitverification", 0);
            matrix25_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            // Matrix 2 of 5 is the third variant, with startstoppattern at 2; the other keys match
            // the interleaved section line for line.
            matrix25_1D2D.startStopPattern = ini.GetValue(blockName, "startstoppattern", 2);
            matrix25_1D2D.isMaxMinLengthFormat = ini.GetValue(blockName, "ismaxminlengthformat", 1);
            matrix25_1D2D.length1 = ini.GetValue(blockName, "length1", 127);
            matrix25_1D2D.length2 = ini.GetValue(blockName, "length2", 4);

            blockName = "msi ccd/laser";
            // MSI in the ccd/laser family has no startstoppattern key, so Msi_1D takes one
            // argument fewer than the 2 of 5 calls.
            msi_1D2D.enable = ini.GetValue(blockName, "enable", 0);
            msi_1D2D.checkDigitVerification = ini.GetValue(blockName, "checkdigitverification", 0);
            msi_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            msi_1D2D.isMaxMinLengthFormat = ini.GetValue(blockName, "ismaxminlengthformat", 1);
            msi_1D2D.length1 = ini.GetValue(blockName, "length1", 127);
            msi_1D2D.length2 = ini.GetValue(blockName, "length2", 4);

            blockName = "negative barcode ccd/laser";
            negative_1D2D.enable = ini.GetValue(blockName, "enable", 0);

            blockName = "pharmacode ccd/laser";
            pharmacode_1D2D.enable = ini.GetValue(blockName, "enable", 0);
            // enablecip39 and transmitcip39checkdigit sit in the pharmacode section and are sent
            // in the same I_F_Pharmacode_1D call as the pharmacode flags.
            pharmacode_1D2D.enableCIP39 = ini.GetValue(blockName, "enablecip39", 0);
            pharmacode_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            pharmacode_1D2D.transmitCIP39CheckDigit = ini.GetValue(blockName, "transmitcip39checkdigit", 1);

            blockName = "plessey ccd/laser";
            plessey_1D2D.enable = ini.GetValue(blockName, "enable", 0);
            plessey_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            // converttoukplessey comes with 0 and is the last of the three Plessey arguments.
            plessey_1D2D.convertToUKPlessey = ini.GetValue(blockName, "converttoukplessey", 0);

            blockName = "rss ccd/laser";
            // This section has no enable key. Each DataBar variant is switched by its own key, and
            // both enable keys come with 0.
            rss_1D2D.enableGS1_DataBarLimited = ini.GetValue(blockName, "enablelimited", 0);
            // The key names use rss14 and plain rss while the fields use GS1 DataBar names.
            // enablerss14 fills GS1_DataBarOmndirectionalAndExpanded, and the keys without rss14
            // or expanded (transmitrsscodeid and the like) fill the Limited fields.
            rss_1D2D.GS1_DataBarOmndirectionalAndExpanded = ini.GetValue(blockName, "enablerss14", 0);
            rss_1D2D.transmitDataBarOmndirectionalCodeID = ini.GetValue(blockName, "transmitrss14codeid", 1);
            rss_1D2D.transmitDataBarOmndirectionalApplicationID = ini.GetValue(blockName, "transmitrss14applicationid", 1);
            rss_1D2D.transmitDataBarOmndirectionalCheckDigit = ini.GetValue(blockName, "transmitrss14checkdigit", 1);
            rss_1D2D.transmitGS1_DataBarLimitedCodeID = ini.GetValue(blockName, "transmitrsscodeid", 1);
            rss_1D2D.transmitGS1_DataBarLimitedApplicationID = ini.GetValue(blockName, "transmitrssapplicationid", 1);
            rss_1D2D.transmitGS1_DataBarLimitedCheckDigit = ini.GetValue(blockName, "transmitrsscheckdigit", 1);
            // Only the Expanded code ID has its own key; the Omnidirectional and Expanded pair
            // shares one enable key.
            rss_1D2D.transmitGS1_DataBarExpandedCodeID = ini.GetValue(blockName, "transmitrssexpandedcodeid", 1);

            blockName = "telepen ccd/laser";
            telepen_1D2D.enable = ini.GetValue(blockName, "enable", 0);
            telepen_1D2D.enableAIM = ini.GetValue(blockName, "enableaim", 1);

            blockName = "upc-e ccd/laser";
            upce_1D2D.enable = ini.GetValue(blockName, "enable", 1);
            upce_1D2D.enableAddon2 = ini.GetValue(blockName, "enableaddon2", 0);
            upce_1D2D.enableAddon5 = ini.GetValue(blockName, "enableaddon5", 0);
            // enableupce1 comes with 0 here but with 1 in the shared UPC section, so the two
            // engine families start from different UPC-E1 states.
            upce_1D2D.enableUpcE1 = ini.GetValue(blockName, "enableupce1", 0);
            upce_1D2D.convertToUpcA = ini.GetValue(blockName, "converttoupca", 0);
            upce_1D2D.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 1);
            upce_1D2D.transmitSystemNumber = ini.GetValue(blockName, "transmitsystemnumber", 0);
            // The key upce1triplecheck has no enable prefix, although it fills
            // enableUpcE1TripleCheck.
            upce_1D2D.enableUpcE1TripleCheck = ini.GetValue(blockName, "upce1triplecheck", 0);
        }

        /// <summary>
        /// Fills the eleven shared structs used by the 2D, 2D_44507 and 1D_955 writers. Section
        /// names end in " 2D/1D_LR", except for "Chinese 2 Of 5" and "Code11 2D". The INI path is
        /// resolved exactly as in _LoadScannerSettings, so a change to the file name or the
        /// fallback has to be made in both places.
        /// </summary>
        private void _LoadScannerSettings955_44507()
        {
            Alnotor.IniFile ini = new IniFile();
            string paths = Helper.GetCurrentDirectory();
            paths = Path.Combine(paths, "ReaderCfgINI.txt");
            if (!System.IO.File.Exists(paths))
            {
                paths = "\\DiskOnChip\\ReaderCfgINI.txt";
            }

            ini.Read(paths);

            String blockName = "";

            // The UPC and EAN,JAN sections each hold their own copies of the supplementals,
            // redundancy, coupon and security keys. A file has to set a key in both sections to
            // give upc and eanjan the same value.
            blockName = "UPC 2D/1D_LR";
            upc.enableUpcA = ini.GetValue(blockName, "enableupc_a", 1);
            upc.enableUpcE = ini.GetValue(blockName, "enableupc_e", 1);
            upc.enableUpcE1 = ini.GetValue(blockName, "enableupc_e1", 1);
            upc.enableAddons = ini.GetValue(blockName, "upc_ean_jan_decodesupplementals", 0);
            // addonsRedundancy comes with 7, and the EAN,JAN section repeats the same literal for
            // its own copy.
            upc.addonsRedundancy = ini.GetValue(blockName, "upc_ean_jan_supplementalsredundancy", 7);
            upc.transmitUpcACheckDigit = ini.GetValue(blockName, "transmitupc_acheckdigit", 1);
            upc.transmitUpcECheckDigit = ini.GetValue(blockName, "transmitupc_echeckdigit", 1);
            upc.transmitUpcE1CheckDigit = ini.GetValue(blockName, "transmitupc_e1checkdigit", 1);
            // The three preamble keys come with 2 each and are sent as three separate arguments,
            // one per UPC variant.
            upc.preambleUpcA = ini.GetValue(blockName, "preambleupc_a", 2);
            upc.preambleUpcE = ini.GetValue(blockName, "preambleupc_e", 2);
            upc.preambleUpcE1 = ini.GetValue(blockName, "preambleupc_e1", 2);
            upc.convertUpcEtoA = ini.GetValue(blockName, "convertupc_etoa", 0);
            upc.convertUpcE1toA = ini.GetValue(blockName, "convertupc_e1toa", 0);
            upc.uccCouponExtendedCode = ini.GetValue(blockName, "ucccouponextendedcode", 0);
            // securityLevel is read for every shared type. Only the 1D_955 writer sends
            // upc.securityLevel and eanjan.securityLevel to the engine.
            upc.securityLevel = ini.GetValue(blockName, "upceansecuritylevel", 0);

            blockName = "EAN,JAN 2D/1D_LR";
            eanjan.enableEanJan8 = ini.GetValue(blockName, "enableean8_jan8", 1);
            eanjan.enableEanJan13 = ini.GetValue(blockName, "enableean13_jan13", 1);
            eanjan.enableBooklandEan = ini.GetValue(blockName, "enablebooklandean", 1);
            eanjan.enableAddons = ini.GetValue(blockName, "upc_ean_jan_decodesupplementals", 0);
            eanjan.addonsRedundancy = ini.GetValue(blockName, "upc_ean_jan_supplementalsredundancy", 7);
            // The key ean8_jan8_extend fills enableEanJan8Extended; key and field are spelled
            // differently.
            eanjan.enableEanJan8Extended = ini.GetValue(blockName, "ean8_jan8_extend", 0);
            eanjan.uccCouponExtendedCode = ini.GetValue(blockName, "ucccouponextendedcode", 0);
            eanjan.securityLevel = ini.GetValue(blockName, "upceansecuritylevel", 0);

            blockName = "Code39 2D/1D_LR";
            code39.enable = ini.GetValue(blockName, "enable", 1);
            code39.enableTrioptic = ini.GetValue(blockName, "trioptic", 0);
            code39.convertToCode32 = ini.GetValue(blockName, "code39tocode32", 0);
            // The key code32prefix fills prefixCode32, and code39tocode32 above fills
            // convertToCode32.
            code39.prefixCode32 = ini.GetValue(blockName, "code32prefix", 0);
            code39.checkDigitVerification = ini.GetValue(blockName, "checkdigitverification", 0);
            code39.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 0);
            code39.fullASCII = ini.GetValue(blockName, "fullascii", 0);
            // Length pairs in this family come with 4 and 55, unlike the 127 and 4 of the
            // ccd/laser family; every section here that has lengths uses these same two literals.
            code39.length1 = ini.GetValue(blockName, "length1", 4);
            code39.length2 = ini.GetValue(blockName, "length2", 55);

            blockName = "Code93 2D/1D_LR";
            code93.enable = ini.GetValue(blockName, "enable", 1);
            code93.length1 = ini.GetValue(blockName, "length1", 4);
            code93.length2 = ini.GetValue(blockName, "length2", 55);

            blockName = "Interleaved25 2D/1D_LR";
            interleaved2of5.enable = ini.GetValue(blockName, "enable", 1);
            interleaved2of5.length1 = ini.GetValue(blockName, "length1", 4);
            interleaved2of5.length2 = ini.GetValue(blockName, "length2", 55);
            interleaved2of5.checkDigitVerification = ini.GetValue(blockName, "checkdigitverification", 0);
            interleaved2of5.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 0);
            // convertToEAN13 is the last Interleaved2Of5 argument in every writer, after the two
            // check-digit flags.
            interleaved2of5.convertToEAN13 = ini.GetValue(blockName, "converttoean13", 0);

            blockName = "Discrete25 2D/1D_LR";
            // The "Discrete25" section fills industrial2of5, so the section name and the field
            // name differ.
            industrial2of5.enable = ini.GetValue(blockName, "enable", 1);
            industrial2of5.length1 = ini.GetValue(blockName, "length1", 4);
            industrial2of5.length2 = ini.GetValue(blockName, "length2", 55);

            blockName = "Chinese 2 Of 5";
            // The value reaches an engine only on the 1D_955 and 2D_44507 paths, since
            // _SetScannerSettings2D makes no Chinese 2 of 5 call.
            chinese2of5.enable = ini.GetValue(blockName, "enable", 1);

            blockName = "Codabar 2D/1D_LR";
            codabar.enable = ini.GetValue(blockName, "enable", 1);
            codabar.length1 = ini.GetValue(blockName, "length1", 4);
            codabar.length2 = ini.GetValue(blockName, "length2", 55);
            // The CLSI and NOTIS editing flags both come with 0 and follow the two lengths in
            // every Codabar call.
            codabar.enableCLSI_Editing = ini.GetValue(blockName, "clsiediting", 0);
            codabar.enableNOTIS_Editing = ini.GetValue(blockName, "notisediting", 0);

            blockName = "MSI 2D/1D_LR";
            msi.enable = ini.GetValue(blockName, "enable", 1);
            msi.length1 = ini.GetValue(blockName, "length1", 4);
            msi.length2 = ini.GetValue(blockName, "length2", 55);
            msi.checkDigitVerification = ini.GetValue(blockName, "checkdigitverification", 0);
            msi.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 0);
            // checkdigitalgorithm comes with 1, while the check-digit flags beside it come with 0.
            msi.checkDigitAlgorithm = ini.GetValue(blockName, "checkdigitalgorithm", 1);

            blockName = "Code128 2D/1D_LR";
            // The keys enable, uccean128 and isbt128 fill enableCode128, enableGS1_128 and
            // enableISBT128, each coming with 1.
            code128.enableCode128 = ini.GetValue(blockName, "enable", 1);
            code128.enableGS1_128 = ini.GetValue(blockName, "uccean128", 1);
            code128.enableISBT128 = ini.GetValue(blockName, "isbt128", 1);

            blockName = "Code11 2D";
            code11.enable = ini.GetValue(blockName, "enable", 1);
            // numberOfCheckDigits is read from the key checkdigitverification, so in this section
            // that key fills a field with a different name.
            code11.numberOfCheckDigits = ini.GetValue(blockName, "checkdigitverification", 0);
            code11.transmitCheckDigit = ini.GetValue(blockName, "transmitcheckdigit", 0);
            code11.length1 = ini.GetValue(blockName, "length1", 4);
            code11.length2 = ini.GetValue(blockName, "length2", 55);
        }

        /// <summary>
        /// Makes nineteen engine1D calls, one per *_1D2D struct, in the same order
        /// _LoadScannerSettings reads them. Each call passes 119, the character code of the 'w'
        /// quoted in the log messages, followed by the struct's members by ref. The callee can
        /// therefore also write values back into the stored fields. All arguments are ints, so a
        /// swapped pair still compiles but sends the wrong option.
        /// </summary>
        private void _SetScannerSettings1D()
        {
            // ret is reused for every call, and each result is checked right after its call.
            int ret;

            ret = Reader.engine1D.CodaBar_1D(
                119, ref codabar_1D2D.enable, 
                ref codabar_1D2D.startStopChar, ref codabar_1D2D.transmitStartStopChar);
            // Only a return of exactly 1 counts as a failure. The error code is fetched right
            // after the failing call, and execution goes on to the next symbology, so one rejected
            // setting does not keep the others from being sent.
            if (ret == 1)
                Log.Write("CodaBar_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.ISBT128_1D(119, ref isbt128_1D2D.enable);
            if (ret == 1)
                Log.Write("ISBT128_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.Code128_1D(119, ref code128_1D2D.enable);
            if (ret == 1)
                Log.Write("Code128_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // The three GS1-128 arguments follow the order of the ean128 section: enable,
            // wantCodeId, then the field separator.
            ret = Reader.engine1D.GS1_128_1D(
                119, ref ean128_1D2D.enable, 
                ref ean128_1D2D.wantCodeId, ref ean128_1D2D.GS1_128FieldSeparator);
            if (ret == 1)
                Log.Write("GS1_128_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Code39_1D takes five flags, in the same order as the code39 ccd/laser keys.
            ret = Reader.engine1D.Code39_1D(
                119, ref code39_1D2D.enable, 
                ref code39_1D2D.checkDigitVerification, ref code39_1D2D.transmitCheckDigit, 
                ref code39_1D2D.fullASCII, ref code39_1D2D.transmitStartStopChar);
            if (ret == 1)
                Log.Write("Code39_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.Code93_1D(119, ref code93_1D2D.enable);
            if (ret == 1)
                Log.Write("Code93_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Nine Ean13UpcA fields are passed, in the order of the struct declaration, with the
            // EAN-13 flags before the UPC-A ones.
            ret = Reader.engine1D.Ean13UpcA_1D(119, ref ean13upca_1D2D.enable, ref ean13upca_1D2D.enableAddon2, ref ean13upca_1D2D.enableAddon5, ref ean13upca_1D2D.enableISBN, ref ean13upca_1D2D.enableISSN, ref ean13upca_1D2D.transmitEan13CheckDigit, ref ean13upca_1D2D.convertToEan13, ref ean13upca_1D2D.transmitUpcACheckDigit, ref ean13upca_1D2D.transmitSystemNumber);
            if (ret == 1)
                Log.Write("Ean13UpcA_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.Ean8_1D(119, ref ean8_1D2D.enable, ref ean8_1D2D.enableAddon2, ref ean8_1D2D.enableAddon5, ref ean8_1D2D.transmitCheckDigit, ref ean8_1D2D.convertToEan13);
            if (ret == 1)
                Log.Write("Ean8_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.Gtin_1D(119, ref gtin_1D2D.enable);
            if (ret == 1)
                Log.Write("Gtin_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // The seven 2 of 5 arguments run enable, check-digit verification, transmit check
            // digit, start/stop pattern, length format flag, length1, length2. Interleaved25_1D
            // and Matrix25_1D below use the same order.
            ret = Reader.engine1D.Industrial25_1D(119, ref industrial25_1D2D.enable, ref industrial25_1D2D.checkDigitVerification, ref industrial25_1D2D.transmitCheckDigit, ref industrial25_1D2D.startStopPattern, ref industrial25_1D2D.isMaxMinLengthFormat, ref industrial25_1D2D.length1, ref industrial25_1D2D.length2);
            if (ret == 1)
                Log.Write("Industrial25_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.Interleaved25_1D(119, ref interleaved25_1D2D.enable, ref interleaved25_1D2D.checkDigitVerification, ref interleaved25_1D2D.transmitCheckDigit, ref interleaved25_1D2D.startStopPattern, ref interleaved25_1D2D.isMaxMinLengthFormat, ref interleaved25_1D2D.length1, ref interleaved25_1D2D.length2);
            if (ret == 1)
                Log.Write("Interleaved25_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.Matrix25_1D(119, ref matrix25_1D2D.enable, ref matrix25_1D2D.checkDigitVerification, ref matrix25_1D2D.transmitCheckDigit, ref matrix25_1D2D.startStopPattern, ref matrix25_1D2D.isMaxMinLengthFormat, ref matrix25_1D2D.length1, ref matrix25_1D2D.length2);
            if (ret == 1)
                Log.Write("Matrix25_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Msi_1D takes the same sequence without the start/stop pattern, six arguments in all.
            ret = Reader.engine1D.Msi_1D(119, ref msi_1D2D.enable, ref msi_1D2D.checkDigitVerification, ref msi_1D2D.transmitCheckDigit, ref msi_1D2D.isMaxMinLengthFormat, ref msi_1D2D.length1, ref msi_1D2D.length2);
            if (ret == 1)
                Log.Write("Msi_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.NegativeBarcode_1D(119, ref negative_1D2D.enable);
            if (ret == 1)
                Log.Write("NegativeBarcode_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.I_F_Pharmacode_1D(119, ref pharmacode_1D2D.enable, ref pharmacode_1D2D.enableCIP39, ref pharmacode_1D2D.transmitCheckDigit, ref pharmacode_1D2D.transmitCIP39CheckDigit);
            if (ret == 1)
                Log.Write("I_F_Pharmacode_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.Plessey_1D(119, ref plessey_1D2D.enable, ref plessey_1D2D.transmitCheckDigit, ref plessey_1D2D.convertToUKPlessey);
            if (ret == 1)
                Log.Write("Plessey_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // GS1_DataBar_1D takes nine arguments, none named enable. The two enable flags come
            // first, then the Omnidirectional, Limited and Expanded transmit flags.
            ret = Reader.engine1D.GS1_DataBar_1D(119, ref rss_1D2D.enableGS1_DataBarLimited, ref rss_1D2D.GS1_DataBarOmndirectionalAndExpanded, ref rss_1D2D.transmitDataBarOmndirectionalCodeID, ref rss_1D2D.transmitDataBarOmndirectionalApplicationID, ref rss_1D2D.transmitDataBarOmndirectionalCheckDigit, ref rss_1D2D.transmitGS1_DataBarLimitedCodeID, ref rss_1D2D.transmitGS1_DataBarLimitedApplicationID, ref rss_1D2D.transmitGS1_DataBarLimitedCheckDigit, ref rss_1D2D.transmitGS1_DataBarExpandedCodeID);
            if (ret == 1)
                Log.Write("GS1_DataBar_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D.Telepen_1D(119, ref telepen_1D2D.enable, ref telepen_1D2D.enableAIM);
            if (ret == 1)
                Log.Write("Telepen_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // UpcE_1D is the last call. Its eight arguments end with the triple-check flag read
            // from the upce1triplecheck key.
            ret = Reader.engine1D.UpcE_1D(119, ref upce_1D2D.enable, ref upce_1D2D.enableAddon2, ref upce_1D2D.enableAddon5, ref upce_1D2D.enableUpcE1, ref upce_1D2D.convertToUpcA, ref upce_1D2D.transmitCheckDigit, ref upce_1D2D.transmitSystemNumber, ref upce_1D2D.enableUpcE1TripleCheck);
            if (ret == 1)
                Log.Write("UpcE_1D ('w') failed: " + ReaderEngineAPI.GetErrorCode());
        }

        /// <summary>
        /// Writes ten symbologies through engine2D. Unlike the other two shared-struct writers it
        /// makes no Chinese 2 of 5 call, so chinese2of5.enable is loaded but not sent for
        /// ID_MOD_2D.
        /// </summary>
        private void _SetScannerSettings2D()
        {
            int ret;
            // bo starts at 0 and is passed by ref as the last argument of Upc_2D and EanJan_2D, in
            // place of the securityLevel fields. So Upc_2D receives 0 there whatever the INI says,
            // and anything Upc_2D writes back into bo is what EanJan_2D then receives.
            int bo = 0;

            // The fourteen upc fields go in the same order as in Upc_1D_SE955, with bo in the last
            // position.
            ret = Reader.engine2D.Upc_2D(119, ref upc.enableUpcA, ref upc.enableUpcE, ref upc.enableUpcE1, ref upc.enableAddons, ref upc.addonsRedundancy, ref upc.transmitUpcACheckDigit, ref upc.transmitUpcECheckDigit, ref upc.transmitUpcE1CheckDigit, ref upc.preambleUpcA, ref upc.preambleUpcE, ref upc.preambleUpcE1, ref upc.convertUpcEtoA, ref upc.convertUpcE1toA, ref upc.uccCouponExtendedCode, ref bo);

            if (ret == 1)
                Log.Write("Upc_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // EanJan_2D takes seven eanjan fields, then bo.
            ret = Reader.engine2D.EanJan_2D(119, ref eanjan.enableEanJan8, ref eanjan.enableEanJan13, ref eanjan.enableBooklandEan, ref eanjan.enableAddons, ref eanjan.addonsRedundancy, ref eanjan.enableEanJan8Extended, ref eanjan.uccCouponExtendedCode, ref bo);
            if (ret == 1)
                Log.Write("EanJan_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // From here on, each call matches the one in _SetScannerSettings1D_955 argument for
            // argument; only the engine class and method suffix differ.
            ret = Reader.engine2D.Code39_2D(119, ref code39.enable, ref code39.enableTrioptic, ref code39.convertToCode32, ref code39.prefixCode32, ref code39.checkDigitVerification, ref code39.transmitCheckDigit, ref code39.fullASCII, ref code39.length1, ref code39.length2);
            if (ret == 1)
                Log.Write("Code39_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D.Code93_2D(119, ref code93.enable, ref code93.length1, ref code93.length2);
            if (ret == 1)
                Log.Write("Code93_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D.Interleaved2Of5_2D(119, ref interleaved2of5.enable, ref interleaved2of5.length1, ref interleaved2of5.length2, ref interleaved2of5.checkDigitVerification, ref interleaved2of5.transmitCheckDigit, ref interleaved2of5.convertToEAN13);
            if (ret == 1)
                Log.Write("Interleaved2Of5_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D.Industrial2Of5_2D(119, ref industrial2of5.enable, ref industrial2of5.length1, ref industrial2of5.length2);
            if (ret == 1)
                Log.Write("Industrial2Of5_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D.Codabar_2D(119, ref codabar.enable, ref codabar.length1, ref codabar.length2, ref codabar.enableCLSI_Editing, ref codabar.enableNOTIS_Editing);
            if (ret == 1)
                Log.Write("Codabar_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D.Msi_2D(119, ref msi.enable, ref msi.length1, ref msi.length2, ref msi.checkDigitVerification, ref msi.transmitCheckDigit, ref msi.checkDigitAlgorithm);
            if (ret == 1)
                Log.Write("Msi_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Code128_2D sends three independent flags for Code 128, GS1-128 and ISBT 128.
            ret = Reader.engine2D.Code128_2D(119, ref code128.enableCode128, ref code128.enableGS1_128, ref code128.enableISBT128);
            if (ret == 1)
                Log.Write("Code128_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Code11_2D is the last call, with the check-digit count before the transmit flag and
            // the two lengths.
            ret = Reader.engine2D.Code11_2D(119, ref code11.enable, ref code11.numberOfCheckDigits, ref code11.transmitCheckDigit, ref code11.length1, ref code11.length2);
            if (ret == 1)
                Log.Write("Code11_2D ('w') failed: " + ReaderEngineAPI.GetErrorCode());
        }

        /// <summary>
        /// Writes all eleven shared structs through engine1D_SE955. It is the only writer that
        /// passes the loaded upc.securityLevel and eanjan.securityLevel to its engine.
        /// </summary>
        private void _SetScannerSettings1D_955()
        {
            int ret;

            // Fifteen upc fields in declaration order, ending with securityLevel.
            ret = Reader.engine1D_SE955.Upc_1D_SE955(119, ref upc.enableUpcA, ref upc.enableUpcE, ref upc.enableUpcE1, ref upc.enableAddons, ref upc.addonsRedundancy, ref upc.transmitUpcACheckDigit, ref upc.transmitUpcECheckDigit, ref upc.transmitUpcE1CheckDigit, ref upc.preambleUpcA, ref upc.preambleUpcE, ref upc.preambleUpcE1, ref upc.convertUpcEtoA, ref upc.convertUpcE1toA, ref upc.uccCouponExtendedCode, ref upc.securityLevel);
            if (ret == 1)
                Log.Write("Upc_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Eight eanjan fields in declaration order, ending with securityLevel.
            ret = Reader.engine1D_SE955.EanJan_1D_SE955(119, ref eanjan.enableEanJan8, ref eanjan.enableEanJan13, ref eanjan.enableBooklandEan, ref eanjan.enableAddons, ref eanjan.addonsRedundancy, ref eanjan.enableEanJan8Extended, ref eanjan.uccCouponExtendedCode, ref eanjan.securityLevel);
            if (ret == 1)
                Log.Write("EanJan_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D_SE955.Code39_1D_SE955(119, ref code39.enable, ref code39.enableTrioptic, ref code39.convertToCode32, ref code39.prefixCode32, ref code39.checkDigitVerification, ref code39.transmitCheckDigit, ref code39.fullASCII, ref code39.length1, ref code39.length2);
            if (ret == 1)
                Log.Write("Code39_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D_SE955.Code93_1D_SE955(119, ref code93.enable, ref code93.length1, ref code93.length2);
            if (ret == 1)
                Log.Write("Code93_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D_SE955.Interleaved2Of5_1D_SE955(119, ref interleaved2of5.enable, ref interleaved2of5.length1, ref interleaved2of5.length2, ref interleaved2of5.checkDigitVerification, ref interleaved2of5.transmitCheckDigit, ref interleaved2of5.convertToEAN13);
            if (ret == 1)
                Log.Write("Interleaved2Of5_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D_SE955.Industrial2Of5_1D_SE955(119, ref industrial2of5.enable, ref industrial2of5.length1, ref industrial2of5.length2);
            if (ret == 1)
                Log.Write("Industrial2Of5_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // The Chinese 2 of 5 call carries only its enable flag.
            ret = Reader.engine1D_SE955.Chinese2Of5_1D_SE955(119, ref chinese2of5.enable);
            if (ret == 1)
                Log.Write("Chinese2Of5_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D_SE955.Codabar_1D_SE955(119, ref codabar.enable, ref codabar.length1, ref codabar.length2, ref codabar.enableCLSI_Editing, ref codabar.enableNOTIS_Editing);
            if (ret == 1)
                Log.Write("Codabar_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D_SE955.Msi_1D_SE955(119, ref msi.enable, ref msi.length1, ref msi.length2, ref msi.checkDigitVerification, ref msi.transmitCheckDigit, ref msi.checkDigitAlgorithm);
            if (ret == 1)
                Log.Write("Msi_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine1D_SE955.Code128_1D_SE955(119, ref code128.enableCode128, ref code128.enableGS1_128, ref code128.enableISBT128);
            if (ret == 1)
                Log.Write("Code128_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Code11_1D_SE955 closes the sequence, matching Code11_2D argument for argument.
            ret = Reader.engine1D_SE955.Code11_1D_SE955(119, ref code11.enable, ref code11.numberOfCheckDigits, ref code11.transmitCheckDigit, ref code11.length1, ref code11.length2);
            if (ret == 1)
                Log.Write("Code11_1D_SE955 ('w') failed: " + ReaderEngineAPI.GetErrorCode());
        }

        /// <summary>
        /// Writes the eleven shared structs through engine2D_4507. Its Upc and EanJan calls end at
        /// uccCouponExtendedCode with no security argument, so the securityLevel values have no
        /// effect for this engine type.
        /// </summary>
        private void _SetScannerSettings2D_44507()
        {
            int ret;

            // Fourteen upc arguments, stopping before securityLevel.
            ret = Reader.engine2D_4507.Upc_2D_4507(119, ref upc.enableUpcA, ref upc.enableUpcE, ref upc.enableUpcE1, ref upc.enableAddons, ref upc.addonsRedundancy, ref upc.transmitUpcACheckDigit, ref upc.transmitUpcECheckDigit, ref upc.transmitUpcE1CheckDigit, ref upc.preambleUpcA, ref upc.preambleUpcE, ref upc.preambleUpcE1, ref upc.convertUpcEtoA, ref upc.convertUpcE1toA, ref upc.uccCouponExtendedCode);
            if (ret == 1)
                Log.Write("Upc_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Seven eanjan arguments, stopping before securityLevel.
            ret = Reader.engine2D_4507.EanJan_2D_4507(119, ref eanjan.enableEanJan8, ref eanjan.enableEanJan13, ref eanjan.enableBooklandEan, ref eanjan.enableAddons, ref eanjan.addonsRedundancy, ref eanjan.enableEanJan8Extended, ref eanjan.uccCouponExtendedCode);
            if (ret == 1)
                Log.Write("EanJan_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D_4507.Code39_2D_4507(119, ref code39.enable, ref code39.enableTrioptic, ref code39.convertToCode32, ref code39.prefixCode32, ref code39.checkDigitVerification, ref code39.transmitCheckDigit, ref code39.fullASCII, ref code39.length1, ref code39.length2);
            if (ret == 1)
                Log.Write("Code39_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D_4507.Code93_2D_4507(119, ref code93.enable, ref code93.length1, ref code93.length2);
            if (ret == 1)
                Log.Write("Code93_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D_4507.Interleaved2Of5_2D_4507(119, ref interleaved2of5.enable, ref interleaved2of5.length1, ref interleaved2of5.length2, ref interleaved2of5.checkDigitVerification, ref interleaved2of5.transmitCheckDigit, ref interleaved2of5.convertToEAN13);
            if (ret == 1)
                Log.Write("Interleaved2Of5_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D_4507.Industrial2Of5_2D_4507(119, ref industrial2of5.enable, ref industrial2of5.length1, ref industrial2of5.length2);
            if (ret == 1)
                Log.Write("Industrial2Of5_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            // Like the 955 writer, this path sends chinese2of5.enable.
            ret = Reader.engine2D_4507.Chinese2Of5_2D_4507(119, ref chinese2of5.enable);
            if (ret == 1)
                Log.Write("Chinese2Of5_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D_4507.Codabar_2D_4507(119, ref codabar.enable, ref codabar.length1, ref codabar.length2, ref codabar.enableCLSI_Editing, ref codabar.enableNOTIS_Editing);
            if (ret == 1)
                Log.Write("Codabar_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D_4507.Msi_2D_4507(119, ref msi.enable, ref msi.length1, ref msi.length2, ref msi.checkDigitVerification, ref msi.transmitCheckDigit, ref msi.checkDigitAlgorithm);
            if (ret == 1)
                Log.Write("Msi_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D_4507.Code128_2D_4507(119, ref code128.enableCode128, ref code128.enableGS1_128, ref code128.enableISBT128);
            if (ret == 1)
                Log.Write("Code128_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());

            ret = Reader.engine2D_4507.Code11_2D_4507(119, ref code11.enable, ref code11.numberOfCheckDigits, ref code11.transmitCheckDigit, ref code11.length1, ref code11.length2);
            if (ret == 1)
                Log.Write("Code11_2D_4507 ('w') failed: " + ReaderEngineAPI.GetErrorCode());
        }

        #endregion Private methods

        /// <summary>
        /// Codabar options for the shared-struct engines. Unlike Codabar_1D2D it holds two lengths
        /// and two editing flags, and no start/stop settings.
        /// </summary>
        public struct Codabar
        {
            public int enable;
            public int length1;
            public int length2;
            public int enableCLSI_Editing;
            public int enableNOTIS_Editing;
        }

        /// <summary>
        /// Codabar options for the ID_MOD_1D engine, filled from the "codabar ccd/laser" section.
        /// </summary>
        public struct Codabar_1D2D
        {
            public int enable;
            public int startStopChar;
            public int transmitStartStopChar;
        }

        /// <summary>
        /// Filled only from the "Code11 2D" section and sent on all three shared-struct paths; the
        /// ID_MOD_1D engine has no Code 11 struct.
        /// </summary>
        public struct Code11
        {
            public int enable;
            public int numberOfCheckDigits;
            public int transmitCheckDigit;
            public int length1;
            public int length2;
        }

        /// <summary>
        /// A single flag, sent only by the 955 and 44507 writers.
        /// </summary>
        public struct Chinese2Of5
        {
            public int enable;
        }

        /// <summary>
        /// The values are not consecutive (1, 2, 64, 128). Both switches name every member, so a
        /// new member needs a case in each switch; otherwise it falls into the unknown-type branch
        /// and both methods return false.
        /// </summary>
        public enum ReaderType
        {
            ID_MOD_1D = 1,
            ID_MOD_2D = 2,
            ID_MOD_2D_44507 = 64,
            ID_MOD_1D_955 = 128,
        };

        /// <summary>
        /// Three flags sent together in one Code128 call on every shared-struct path.
        /// </summary>
        public struct Code128
        {
            public int enableCode128;
            public int enableGS1_128;
            public int enableISBT128;
        }

        /// <summary>
        /// The layout matches the nine int arguments of the three Code39 calls in declaration
        /// order.
        /// </summary>
        public struct Code39
        {
            public int enable;
            public int enableTrioptic;
            public int convertToCode32;
            public int prefixCode32;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int fullASCII;
            public int length1;
            public int length2;
        }

        /// <summary>
        /// The ID_MOD_1D Code 39 options; unlike Code39 it has a start/stop transmit flag and no
        /// length limits.
        /// </summary>
        public struct Code39_1D2D
        {
            public int enable;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int fullASCII;
            public int transmitStartStopChar;
        }

        /// <summary>
        /// ID_MOD_1D keeps Code 128, GS1-128 and ISBT 128 in three separate structs, where the
        /// shared family uses the single Code128 struct.
        /// </summary>
        public struct Code128_1D2D
        {
            public int enable;
        }

        /// <summary>
        /// Enable flag plus the two length limits, sent in that order.
        /// </summary>
        public struct Code93
        {
            public int enable;
            public int length1;
            public int length2;
        }

        public struct Code93_1D2D
        {
            public int enable;
        }

        /// <summary>
        /// Shared by the three shared-struct writers. securityLevel is the only member that not
        /// every writer sends.
        /// </summary>
        public struct EanJan
        {
            public int enableEanJan8;
            public int enableEanJan13;
            public int enableBooklandEan;
            public int enableAddons;
            public int addonsRedundancy;
            public int enableEanJan8Extended;
            public int uccCouponExtendedCode;
            public int securityLevel;
        }

        /// <summary>
        /// Sent in one GS1_128_1D call; wantCodeId comes from the key of the same name.
        /// </summary>
        public struct Ean128_1D2D
        {
            public int enable;
            public int wantCodeId;
            public int GS1_128FieldSeparator;
        }

        /// <summary>
        /// The member order is the argument order of Ean13UpcA_1D, so reordering members here would
        /// not affect the call but renaming them would.
        /// </summary>
        public struct Ean13UpcA_1D2D
        {
            public int enable;
            public int enableAddon2;
            public int enableAddon5;
            public int enableISBN;
            public int enableISSN;
            public int transmitEan13CheckDigit;
            public int convertToEan13;
            public int transmitUpcACheckDigit;
            public int transmitSystemNumber;
        }

        /// <summary>
        /// Passed to Ean8_1D as five ints; convertToEan13 comes with 0, while in the EAN-13/UPC-A
        /// section it comes with 1.
        /// </summary>
        public struct Ean8_1D2D
        {
            public int enable;
            public int enableAddon2;
            public int enableAddon5;
            public int transmitCheckDigit;
            public int convertToEan13;
        }

        public struct Gtin_1D2D
        {
            public int enable;
        }

        /// <summary>
        /// Identical layout to Interleaved25_1D2D and Matrix25_1D2D. Only the start/stop literal in
        /// the loader differs between them.
        /// </summary>
        public struct Industrial25_1D2D
        {
            public int enable;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int startStopPattern;
            public int isMaxMinLengthFormat;
            public int length1;
            public int length2;
        }

        /// <summary>
        /// The shared family's industrial 2 of 5 options, filled from the "Discrete25 2D/1D_LR"
        /// section.
        /// </summary>
        public struct Industrial2Of5
        {
            public int enable;
            public int length1;
            public int length2;
        }

        public struct Interleaved25_1D2D
        {
            public int enable;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int startStopPattern;
            public int isMaxMinLengthFormat;
            public int length1;
            public int length2;
        }

        /// <summary>
        /// The member order differs from the call argument order only in name, not in position:
        /// lengths come before the check-digit flags in both.
        /// </summary>
        public struct Interleaved2Of5
        {
            public int enable;
            public int length1;
            public int length2;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int convertToEAN13;
        }

        public struct Isbt128_1D2D
        {
            public int enable;
        }

        public struct Matrix25_1D2D
        {
            public int enable;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int startStopPattern;
            public int isMaxMinLengthFormat;
            public int length1;
            public int length2;
        }

        /// <summary>
        /// Shared-family MSI options. checkDigitAlgorithm has no counterpart in Msi_1D2D.
        /// </summary>
        public struct Msi
        {
            public int enable;
            public int length1;
            public int length2;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int checkDigitAlgorithm;
        }

        /// <summary>
        /// ID_MOD_1D MSI options, read from "msi ccd/laser" with lengths 127 and 4.
        /// </summary>
        public struct Msi_1D2D
        {
            public int enable;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int isMaxMinLengthFormat;
            public int length1;
            public int length2;
        }

        public struct Negative_1D2D
        {
            public int enable;
        }

        /// <summary>
        /// Pharmacode and CIP39 flags sent together in one call on the 1D engine.
        /// </summary>
        public struct Pharmacode_1D2D
        {
            public int enable;
            public int enableCIP39;
            public int transmitCheckDigit;
            public int transmitCIP39CheckDigit;
        }

        public struct Plessey_1D2D
        {
            public int enable;
            public int transmitCheckDigit;
            public int convertToUKPlessey;
        }

        /// <summary>
        /// The members follow GS1_DataBar_1D's argument order. The INI keys behind them use rss
        /// names rather than these GS1 names.
        /// </summary>
        public struct Rss_1D2D
        {
            public int enableGS1_DataBarLimited;
            public int GS1_DataBarOmndirectionalAndExpanded;
            public int transmitDataBarOmndirectionalCodeID;
            public int transmitDataBarOmndirectionalApplicationID;
            public int transmitDataBarOmndirectionalCheckDigit;
            public int transmitGS1_DataBarLimitedCodeID;
            public int transmitGS1_DataBarLimitedApplicationID;
            public int transmitGS1_DataBarLimitedCheckDigit;
            public int transmitGS1_DataBarExpandedCodeID;
        }

        /// <summary>
        /// Telepen_1D takes the enable and AIM flags; enableaim comes with 1 in the loader.
        /// </summary>
        public struct Telepen_1D2D
        {
            public int enable;
            public int enableAIM;
        }

        /// <summary>
        /// Holds fifteen ints. The 955 writer sends all fifteen, the 2D writer sends fourteen plus
        /// bo, and the 44507 writer sends fourteen.
        /// </summary>
        public struct Upc
        {
            public int enableUpcA;
            public int enableUpcE;
            public int enableUpcE1;
            public int enableAddons;
            public int addonsRedundancy;
            public int transmitUpcACheckDigit;
            public int transmitUpcECheckDigit;
            public int transmitUpcE1CheckDigit;
            public int preambleUpcA;
            public int preambleUpcE;
            public int preambleUpcE1;
            public int convertUpcEtoA;
            public int convertUpcE1toA;
            public int uccCouponExtendedCode;
            public int securityLevel;
        }

        /// <summary>
        /// Eight UPC-E options for the ID_MOD_1D engine, sent in one UpcE_1D call.
        /// </summary>
        public struct UpcE_1D2D
        {
            public int enable;
            public int enableAddon2;
            public int enableAddon5;
            public int enableUpcE1;
            public int convertToUpcA;
            public int transmitCheckDigit;
            public int transmitSystemNumber;
            public int enableUpcE1TripleCheck;
        }

        /// <summary>
        /// Set once in the constructor and only read afterwards; both public methods switch on it.
        /// </summary>
        private ReaderType _typeReader;

        /// <summary>
        /// Option structs for the ID_MOD_1D engine. Every member is 0 until _LoadScannerSettings
        /// runs. They are fields rather than locals, so the ref arguments in the writer reach these
        /// stored values and not copies.
        /// </summary>
        private Codabar_1D2D codabar_1D2D = new Codabar_1D2D();
        private Isbt128_1D2D isbt128_1D2D = new Isbt128_1D2D();
        private Code128_1D2D code128_1D2D = new Code128_1D2D();
        private Ean128_1D2D ean128_1D2D = new Ean128_1D2D();
        private Code39_1D2D code39_1D2D = new Code39_1D2D();
        private Code93_1D2D code93_1D2D = new Code93_1D2D();
        private Ean13UpcA_1D2D ean13upca_1D2D = new Ean13UpcA_1D2D();
        private Ean8_1D2D ean8_1D2D = new Ean8_1D2D();
        private Gtin_1D2D gtin_1D2D = new Gtin_1D2D();
        private Industrial25_1D2D industrial25_1D2D = new Industrial25_1D2D();
        private Interleaved25_1D2D interleaved25_1D2D = new Interleaved25_1D2D();
        private Matrix25_1D2D matrix25_1D2D = new Matrix25_1D2D();
        private Msi_1D2D msi_1D2D = new Msi_1D2D();
        
        /// <summary>
        /// The gap above splits nothing functionally: these six structs are also filled by
        /// _LoadScannerSettings and sent only by _SetScannerSettings1D.
        /// </summary>
        private Negative_1D2D negative_1D2D = new Negative_1D2D();
        private Pharmacode_1D2D pharmacode_1D2D = new Pharmacode_1D2D();
        private Plessey_1D2D plessey_1D2D = new Plessey_1D2D();
        private Rss_1D2D rss_1D2D = new Rss_1D2D();
        private Telepen_1D2D telepen_1D2D = new Telepen_1D2D();
        private UpcE_1D2D upce_1D2D = new UpcE_1D2D();
        /// <summary>
        /// Shared option structs for the ID_MOD_2D, ID_MOD_2D_44507 and ID_MOD_1D_955 engines.
        /// _LoadScannerSettings955_44507 fills them, and the writer chosen by _typeReader sends
        /// them.
        /// </summary>
        private Upc upc = new Upc();
        private EanJan eanjan = new EanJan();
        private Code39 code39 = new Code39();
        private Code93 code93 = new Code93();
        private Interleaved2Of5 interleaved2of5 = new Interleaved2Of5();
        private Industrial2Of5 industrial2of5 = new Industrial2Of5();
        private Chinese2Of5 chinese2of5 = new Chinese2Of5();
        private Codabar codabar = new Codabar();
        private Msi msi = new Msi();
        private Code128 code128 = new Code128();
        private Code11 code11 = new Code11();
    }
}
