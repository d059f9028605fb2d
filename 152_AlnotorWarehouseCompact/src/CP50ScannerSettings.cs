/*
 * Loads barcode symbology settings from an INI text file into one private struct per symbology,
 * then sends those values to the scanner engine. The constructor asks the engine for its reader
 * type once, and that stored type picks which loader and which sender run. `LoadScannerSettings`
 * must run before `SetScannerSettings`, because until then every struct field is zero and zeros
 * are what would be sent. Both public methods log and return false for an unrecognised reader type
 * or any exception; failures reported by individual engine calls are only logged.
 */
using System;
using Alnotor;

namespace Alnotor.Warehouse.Compact
{
    public class CP50ScannerSettings
    {
        /// <summary>
        /// First argument to every engine call in both sender methods; the log text marks these
        /// calls with ('w').
        /// </summary>
        private const int DoSetUp = 119;
        /// <summary>
        /// Only a result equal to this value is treated as a failed engine call and logged; any
        /// other result counts as success and passes silently.
        /// </summary>
        private const int DoSetupError = 1;

        /// <summary>
        /// Reads the reader type once, so the same instance keeps that type for all later load and
        /// set calls.
        /// </summary>
        public CP50ScannerSettings()
        {
            // Casting the engine's int to the enum does not check it against the members, so an
            // unmatched value is stored as is and later hits the default branches.
            _typeReader = (ReaderType)Reader.ReaderEngineAPI.GetReaderType();
        }

        /// <summary>
        /// Returns true only when the shared loader ran to the end without an exception; an unknown
        /// reader type returns false without reading any file.
        /// </summary>
        public bool LoadScannerSettings()
        {
            try
            {
                switch (_typeReader)
                {
                    // Both reader types fall through to one loader, so both engines get their
                    // settings from the same INI sections.
                    case ReaderType.ID_MOD_2D_44507:
                    case ReaderType.ID_MOD_1D_955:
                        _LoadScannerSettings955_44507();
                        break;
                    default:
                        // Logs the raw number, so an engine value of 0x20 shows as "Unknown reader
                        // type: 32".
                        Log.Write("Unknown reader type: " + ((int)_typeReader));
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Catches anything the INI read or the path lookup throws, so the struct fields
                // may be only partly filled when false is returned.
                Log.Write("LoadScannerSettings, Reader type = " + ((int)_typeReader), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The return value shows only whether a sender was chosen and finished without throwing;
        /// it stays true even if some engine calls returned DoSetupError.
        /// </summary>
        public bool SetScannerSettings()
        {
            try
            {
                switch (_typeReader)
                {
                    // The 2D engine gets its own sender because several of its calls take a
                    // different set of fields than the 1D calls.
                    case ReaderType.ID_MOD_2D_44507: _SetScannerSettings2D_44507();
                        break;
                    case ReaderType.ID_MOD_1D_955:
                        _SetScannerSettings1D_955();
                        break;
                    default:
                        // Nothing is sent to the engine for an unrecognised type, so the scanner
                        // keeps its current configuration.
                        Log.Write("Unknown reader type: " + ((int)_typeReader));
                        return false;
                }
            }
            catch (Exception ex)
            {
                // An exception stops the sequence partway, so symbologies sent before the throw
                // keep their new values and the rest are unchanged.
                Log.Write("SetScannerSettings, Reader type = " + ((int)_typeReader), ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The values must equal the ints returned by GetReaderType, because the constructor casts
        /// that result directly to this enum.
        /// </summary>
        public enum ReaderType
        {
            ID_MOD_2D_44507 = 0x40,
            ID_MOD_1D_955 = 0x80
        }

        /// <summary>
        /// Set only in the constructor and read by both public methods to choose a code path.
        /// </summary>
        private ReaderType _typeReader;

        /// <summary>
        /// Each struct field is passed by ref to the engine, so a call may write values back into
        /// these instances.
        /// </summary>
        private Upc upc = new Upc();

        /// <summary>
        /// All fields are ints, which lets them be passed by ref to the engine calls; securityLevel
        /// is sent only by the 1D sender, since the 2D UPC call takes the other fourteen fields.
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
        /// Like the UPC struct, it holds values loaded from the INI file until the sender passes
        /// them to the engine.
        /// </summary>
        private EanJan eanjan = new EanJan();

        /// <summary>
        /// securityLevel is sent only to the 1D engine; the 2D EAN/JAN call takes the other seven
        /// fields.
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
        /// Filled from the "Code39" section; with no key in the file, length1 and length2 take the
        /// values 4 and 55 passed to GetValue.
        /// </summary>
        private Code39 code39 = new Code39();

        /// <summary>
        /// Both engines receive all nine fields, in the same order, through their Code 39 calls.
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

        private Code93 code93 = new Code93();

        public struct Code93
        {
            public int enable;
            public int length1;
            public int length2;
        }

        /// <summary>
        /// Sent with all six fields to both engines.
        /// </summary>
        private Interleaved2Of5 interleaved2of5 = new Interleaved2Of5();

        public struct Interleaved2Of5
        {
            public int enable;
            public int length1;
            public int length2;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int convertToEAN13;
        }

        private Industrial2Of5 industrial2of5 = new Industrial2Of5();

        public struct Industrial2Of5
        {
            public int enable;
            public int length1;
            public int length2;
        }

        /// <summary>
        /// Holds a single flag, the only value either engine's Chinese 2 of 5 call receives.
        /// </summary>
        private Chinese2Of5 chinese2of5 = new Chinese2Of5();

        public struct Chinese2Of5
        {
            public int enable;
        }

        /// <summary>
        /// The CLSI and NOTIS flags are loaded from the keys "clsiediting" and "notisediting" and
        /// sent to both engines.
        /// </summary>
        private Codabar codabar = new Codabar();

        public struct Codabar
        {
            public int enable;
            public int length1;
            public int length2;
            public int enableCLSI_Editing;
            public int enableNOTIS_Editing;
        }

        /// <summary>
        /// checkDigitAlgorithm gets 1 when the loader finds no key, unlike the other check-digit
        /// fields, which get 0.
        /// </summary>
        private Msi msi = new Msi();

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
        /// Filled from the "Code128" section like the other structs, but the 1D sender uses only
        /// its first three fields.
        /// </summary>
        private Code128 code128 = new Code128();

        /// <summary>
        /// enableIsbtConcatenation and isbtConcatenationRedundancy are loaded for both reader types
        /// but sent only by the 2D sender.
        /// </summary>
        public struct Code128
        {
            public int enableCode128;
            public int enableGS1_128;
            public int enableISBT128;
            public int enableIsbtConcatenation;
            public int isbtConcatenationRedundancy;
        }

        private Code11 code11 = new Code11();

        /// <summary>
        /// numberOfCheckDigits is filled from the INI key "checkdigitverification", not from a key
        /// named after the field.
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
        /// Fills every struct from one INI file and makes no engine calls, so the engine is
        /// unchanged until SetScannerSettings runs.
        /// </summary>
        private void _LoadScannerSettings955_44507()
        {
            var ini = new IniFile();

            // The file next to the running program comes first, and the fixed path below is used
            // only when that file does not exist.
            var swDir = Common.Helper.GetCurrentDirectory();
            var path = System.IO.Path.Combine(swDir, "ReaderCfgINI.txt");
            // The fallback path is not checked for existence here, so the outcome when neither
            // file exists depends on IniFile.Read.
            if (!System.IO.File.Exists(path)) path = @"\Program Files\CipherLab\ReaderCfgINI.txt";

            // The file is read once, and every GetValue call below reads from this same IniFile
            // instance.
            ini.Read(path);

            string area;
            
            // Each GetValue call takes a section, a key and an int, and the int serves as the
            // value when the key is missing; for example, with no "enableupc_a" key, enableUpcA
            // becomes 1.
            area = "UPC 2D/1D_LR";
            upc.enableUpcA = ini.GetValue(area, "enableupc_a", 1);
            upc.enableUpcE = ini.GetValue(area, "enableupc_e", 1);
            upc.enableUpcE1 = ini.GetValue(area, "enableupc_e1", 1);
            // The supplementals keys are read separately here and again in the EAN/JAN section, so
            // the UPC and EAN/JAN structs can hold different values if the two sections differ.
            upc.enableAddons = ini.GetValue(area, "upc_ean_jan_decodesupplementals", 0);
            upc.addonsRedundancy = ini.GetValue(area, "upc_ean_jan_supplementalsredundancy", 7);
            upc.transmitUpcACheckDigit = ini.GetValue(area, "transmitupc_acheckdigit", 1);
            upc.transmitUpcECheckDigit = ini.GetValue(area, "transmitupc_echeckdigit", 1);
            upc.transmitUpcE1CheckDigit = ini.GetValue(area, "transmitupc_e1checkdigit", 1);
            upc.preambleUpcA = ini.GetValue(area, "preambleupc_a", 2);
            upc.preambleUpcE = ini.GetValue(area, "preambleupc_e", 2);
            upc.preambleUpcE1 = ini.GetValue(area, "preambleupc_e1", 2);
            upc.convertUpcEtoA = ini.GetValue(area, "convertupc_etoa", 0);
            upc.convertUpcE1toA = ini.GetValue(area, "convertupc_e1toa", 0);
            upc.uccCouponExtendedCode = ini.GetValue(area, "ucccouponextendedcode", 0);
            // The same security level key is read again under the EAN/JAN section, and only the 1D
            // sender sends either value.
            upc.securityLevel = ini.GetValue(area, "upceansecuritylevel", 0);

            // The section name contains a comma, so it must match the INI header exactly, comma
            // included.
            area = "EAN,JAN 2D/1D_LR";
            eanjan.enableEanJan8 = ini.GetValue(area, "enableean8_jan8", 1);
            eanjan.enableEanJan13 = ini.GetValue(area, "enableean13_jan13", 1);
            eanjan.enableBooklandEan = ini.GetValue(area, "enablebooklandean", 1);
            eanjan.enableAddons = ini.GetValue(area, "upc_ean_jan_decodesupplementals", 0);
            eanjan.addonsRedundancy = ini.GetValue(area, "upc_ean_jan_supplementalsredundancy", 7);
            eanjan.enableEanJan8Extended = ini.GetValue(area, "ean8_jan8_extend", 0);
            eanjan.uccCouponExtendedCode = ini.GetValue(area, "ucccouponextendedcode", 0);
            eanjan.securityLevel = ini.GetValue(area, "upceansecuritylevel", 0);

            area = "Code39 2D/1D_LR";
            code39.enable = ini.GetValue(area, "enable", 1);
            code39.enableTrioptic = ini.GetValue(area, "trioptic", 0);
            code39.convertToCode32 = ini.GetValue(area, "code39tocode32", 0);
            code39.prefixCode32 = ini.GetValue(area, "code32prefix", 0);
            code39.checkDigitVerification = ini.GetValue(area, "checkdigitverification", 0);
            code39.transmitCheckDigit = ini.GetValue(area, "transmitcheckdigit", 0);
            code39.fullASCII = ini.GetValue(area, "fullascii", 0);
            // A missing length range defaults to 4 through 55; the same pair of defaults is used
            // for every symbology that has lengths.
            code39.length1 = ini.GetValue(area, "length1", 4);
            code39.length2 = ini.GetValue(area, "length2", 55);

            area = "Code93 2D/1D_LR";
            code93.enable = ini.GetValue(area, "enable", 1);
            code93.length1 = ini.GetValue(area, "length1", 4);
            code93.length2 = ini.GetValue(area, "length2", 55);

            // Interleaved 2 of 5 is read from a section named "Interleaved25", and the Discrete25
            // section below fills the industrial2of5 struct.
            area = "Interleaved25 2D/1D_LR";
            interleaved2of5.enable = ini.GetValue(area, "enable", 1);
            interleaved2of5.length1 = ini.GetValue(area, "length1", 4);
            interleaved2of5.length2 = ini.GetValue(area, "length2", 55);
            interleaved2of5.checkDigitVerification = ini.GetValue(area, "checkdigitverification", 0);
            interleaved2of5.transmitCheckDigit = ini.GetValue(area, "transmitcheckdigit", 0);
            interleaved2of5.convertToEAN13 = ini.GetValue(area, "converttoean13", 0);

            area = "Discrete25 2D/1D_LR";
            industrial2of5.enable = ini.GetValue(area, "enable", 1);
            industrial2of5.length1 = ini.GetValue(area, "length1", 4);
            industrial2of5.length2 = ini.GetValue(area, "length2", 55);

            // Unlike the others, this section name has no "2D/1D_LR" suffix, so the INI file must
            // use exactly this header.
            area = "Chinese 2 Of 5";
            chinese2of5.enable = ini.GetValue(area, "enable", 1);
            
            area = "Codabar 2D/1D_LR";
            codabar.enable = ini.GetValue(area, "enable", 1);
            codabar.length1 = ini.GetValue(area, "length1", 4);
            codabar.length2 = ini.GetValue(area, "length2", 55);
            codabar.enableCLSI_Editing = ini.GetValue(area, "clsiediting", 0);
            codabar.enableNOTIS_Editing = ini.GetValue(area, "notisediting", 0);

            area = "MSI 2D/1D_LR";
            msi.enable = ini.GetValue(area, "enable", 1);
            msi.length1 = ini.GetValue(area, "length1", 4);
            msi.length2 = ini.GetValue(area, "length2", 55);
            msi.checkDigitVerification = ini.GetValue(area, "checkdigitverification", 0);
            msi.transmitCheckDigit = ini.GetValue(area, "transmitcheckdigit", 0);
            msi.checkDigitAlgorithm = ini.GetValue(area, "checkdigitalgorithm", 1);

            area = "Code128 2D/1D_LR";
            // The enable key here is plain "enable", and it goes into enableCode128.
            code128.enableCode128 = ini.GetValue(area, "enable", 1);
            code128.enableGS1_128 = ini.GetValue(area, "uccean128", 1);
            code128.enableISBT128 = ini.GetValue(area, "isbt128", 1);
            code128.enableIsbtConcatenation = ini.GetValue(area, "enableisbtconcatenation", 0);
            // isbtConcatenationRedundancy defaults to 10, while the supplementals redundancy
            // defaults to 7.
            code128.isbtConcatenationRedundancy = ini.GetValue(area, "isbtconcatenationredundancy", 10);

            // This section name ends in "2D" only, yet its values are sent by both the 1D and 2D
            // senders.
            area = "Code11 2D";
            code11.enable = ini.GetValue(area, "enable", 1);
            code11.numberOfCheckDigits = ini.GetValue(area, "checkdigitverification", 0);
            code11.transmitCheckDigit = ini.GetValue(area, "transmitcheckdigit", 0);
            code11.length1 = ini.GetValue(area, "length1", 4);
            code11.length2 = ini.GetValue(area, "length2", 55);
        }

        /// <summary>
        /// Sends eleven symbology blocks to the 1D engine one after another. A failed call is
        /// logged with the engine's error code and the next call still runs, so one rejected block
        /// does not stop the others.
        /// </summary>
        private void _SetScannerSettings1D_955()
        {
            int result;
            
            // This call takes all fifteen UPC fields, including securityLevel, which the 2D call
            // leaves out.
            result = Reader.engine1D_SE955.Upc_1D_SE955(DoSetUp, 
                ref upc.enableUpcA,
                ref upc.enableUpcE,
                ref upc.enableUpcE1,
                ref upc.enableAddons,
                ref upc.addonsRedundancy,
                ref upc.transmitUpcACheckDigit,
                ref upc.transmitUpcECheckDigit,
                ref upc.transmitUpcE1CheckDigit,
                ref upc.preambleUpcA,
                ref upc.preambleUpcE,
                ref upc.preambleUpcE1,
                ref upc.convertUpcEtoA,
                ref upc.convertUpcE1toA,
                ref upc.uccCouponExtendedCode,
                ref upc.securityLevel);
            // GetErrorCode is read right after the failed call, before the next engine call runs.
            if (result == DoSetupError)
                Log.Write("Upc_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            // Includes eanjan.securityLevel, so here the EAN/JAN security level read from the INI
            // file reaches the engine.
            result = Reader.engine1D_SE955.EanJan_1D_SE955(DoSetUp, 
                ref eanjan.enableEanJan8, 
                ref eanjan.enableEanJan13, 
                ref eanjan.enableBooklandEan, 
                ref eanjan.enableAddons, 
                ref eanjan.addonsRedundancy, 
                ref eanjan.enableEanJan8Extended, 
                ref eanjan.uccCouponExtendedCode, 
                ref eanjan.securityLevel);
            if (result == DoSetupError)
                Log.Write("EanJan_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine1D_SE955.Code39_1D_SE955(DoSetUp, 
                ref code39.enable, 
                ref code39.enableTrioptic, 
                ref code39.convertToCode32, 
                ref code39.prefixCode32, 
                ref code39.checkDigitVerification, 
                ref code39.transmitCheckDigit, 
                ref code39.fullASCII, 
                ref code39.length1, 
                ref code39.length2);
            if (result == DoSetupError)
                Log.Write("Code39_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine1D_SE955.Code93_1D_SE955(DoSetUp, 
                ref code93.enable, 
                ref code93.length1, 
                ref code93.length2);
            if (result == DoSetupError)
                Log.Write("Code93_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine1D_SE955.Interleaved2Of5_1D_SE955(DoSetUp, 
                ref interleaved2of5.enable,
                ref interleaved2of5.length1,
                ref interleaved2of5.length2,
                ref interleaved2of5.checkDigitVerification,
                ref interleaved2of5.transmitCheckDigit,
                ref interleaved2of5.convertToEAN13);
            if (result == DoSetupError)
                Log.Write("Interleaved2Of5_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine1D_SE955.Industrial2Of5_1D_SE955(DoSetUp, 
                ref industrial2of5.enable, 
                ref industrial2of5.length1, 
                ref industrial2of5.length2);
            if (result == DoSetupError)
                Log.Write("Industrial2Of5_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

            // Sends only the single enable flag; Chinese 2 of 5 has no length or check-digit
            // settings in either engine call.
            result = Reader.engine1D_SE955.Chinese2Of5_1D_SE955(DoSetUp,
                ref chinese2of5.enable);
            if (result == DoSetupError)
                Log.Write("Chinese2Of5_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

            result = Reader.engine1D_SE955.Codabar_1D_SE955(DoSetUp, 
                ref codabar.enable, 
                ref codabar.length1,
                ref codabar.length2, 
                ref codabar.enableCLSI_Editing, 
                ref codabar.enableNOTIS_Editing);
            if (result == DoSetupError)
                Log.Write("Codabar_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine1D_SE955.Msi_1D_SE955(DoSetUp, 
                ref msi.enable, 
                ref msi.length1, 
                ref msi.length2, 
                ref msi.checkDigitVerification, 
                ref msi.transmitCheckDigit, 
                ref msi.checkDigitAlgorithm);
            if (result == DoSetupError)
                Log.Write("Msi_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            // Only three Code 128 fields go to the 1D engine; the ISBT concatenation values loaded
            // from the INI file are not used on this path.
            result = Reader.engine1D_SE955.Code128_1D_SE955(DoSetUp, 
                ref code128.enableCode128, 
                ref code128.enableGS1_128, 
                ref code128.enableISBT128);
            if (result == DoSetupError)
                Log.Write("Code128_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            // The last call in the sequence; if it fails, only a log line records it and the
            // method returns normally.
            result = Reader.engine1D_SE955.Code11_1D_SE955(DoSetUp, 
                ref code11.enable, 
                ref code11.numberOfCheckDigits,
                ref code11.transmitCheckDigit, 
                ref code11.length1, 
                ref code11.length2);
            if (result == DoSetupError)
                Log.Write("Code11_1D_SE955 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
        }

        /// <summary>
        /// Sends the same eleven blocks in the same order as the 1D sender, but through the 2D
        /// engine's calls and with some field lists different.
        /// </summary>
        private void _SetScannerSettings2D_44507()
        {
            int result;
            
            // The 2D UPC call takes fourteen fields and leaves out securityLevel, so the loaded
            // upc.securityLevel has no effect for this reader type.
            result = Reader.engine2D_4507.Upc_2D_4507(DoSetUp, 
                ref upc.enableUpcA,
                ref upc.enableUpcE,
                ref upc.enableUpcE1,
                ref upc.enableAddons,
                ref upc.addonsRedundancy,
                ref upc.transmitUpcACheckDigit,
                ref upc.transmitUpcECheckDigit,
                ref upc.transmitUpcE1CheckDigit,
                ref upc.preambleUpcA,
                ref upc.preambleUpcE,
                ref upc.preambleUpcE1,
                ref upc.convertUpcEtoA,
                ref upc.convertUpcE1toA,
                ref upc.uccCouponExtendedCode);
            if (result == DoSetupError)
                Log.Write("Upc_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            // Likewise leaves out eanjan.securityLevel, sending seven fields.
            result = Reader.engine2D_4507.EanJan_2D_4507(DoSetUp, 
                ref eanjan.enableEanJan8, 
                ref eanjan.enableEanJan13, 
                ref eanjan.enableBooklandEan, 
                ref eanjan.enableAddons, 
                ref eanjan.addonsRedundancy, 
                ref eanjan.enableEanJan8Extended, 
                ref eanjan.uccCouponExtendedCode);
            if (result == DoSetupError)
                Log.Write("EanJan_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine2D_4507.Code39_2D_4507(DoSetUp, 
                ref code39.enable, 
                ref code39.enableTrioptic, 
                ref code39.convertToCode32, 
                ref code39.prefixCode32, 
                ref code39.checkDigitVerification, 
                ref code39.transmitCheckDigit, 
                ref code39.fullASCII, 
                ref code39.length1, 
                ref code39.length2);
            if (result == DoSetupError)
                Log.Write("Code39_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine2D_4507.Code93_2D_4507(DoSetUp, 
                ref code93.enable, 
                ref code93.length1, 
                ref code93.length2);
            if (result == DoSetupError)
                Log.Write("Code93_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine2D_4507.Interleaved2Of5_2D_4507(DoSetUp, 
                ref interleaved2of5.enable,
                ref interleaved2of5.length1,
                ref interleaved2of5.length2,
                ref interleaved2of5.checkDigitVerification,
                ref interleaved2of5.transmitCheckDigit,
                ref interleaved2of5.convertToEAN13);
            if (result == DoSetupError)
                Log.Write("Interleaved2Of5_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine2D_4507.Industrial2Of5_2D_4507(DoSetUp, 
                ref industrial2of5.enable, 
                ref industrial2of5.length1, 
                ref industrial2of5.length2);
            if (result == DoSetupError)
                Log.Write("Industrial2Of5_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

            result = Reader.engine2D_4507.Chinese2Of5_2D_4507(DoSetUp,
                ref chinese2of5.enable);
            if (result == DoSetupError)
                Log.Write("Chinese2Of5_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());

            result = Reader.engine2D_4507.Codabar_2D_4507(DoSetUp, 
                ref codabar.enable, 
                ref codabar.length1, 
                ref codabar.length2, 
                ref codabar.enableCLSI_Editing, 
                ref codabar.enableNOTIS_Editing);
            if (result == DoSetupError)
                Log.Write("Codabar_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            result = Reader.engine2D_4507.Msi_2D_4507(DoSetUp, 
                ref msi.enable, 
                ref msi.length1, 
                ref msi.length2, 
                ref msi.checkDigitVerification, 
                ref msi.transmitCheckDigit, 
                ref msi.checkDigitAlgorithm);
            if (result == DoSetupError)
                Log.Write("Msi_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            // This is the only call that sends the ISBT concatenation flag and its redundancy,
            // which default to 0 and 10 when the INI keys are missing.
            result = Reader.engine2D_4507.Code128_2D_4507(DoSetUp, 
                ref code128.enableCode128, 
                ref code128.enableGS1_128, 
                ref code128.enableISBT128, 
                ref code128.enableIsbtConcatenation, 
                ref code128.isbtConcatenationRedundancy);
            if (result == DoSetupError)
                Log.Write("Code128_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
            
            // The Code 11 call is identical to the 1D one, passing numberOfCheckDigits as loaded
            // from the "checkdigitverification" key.
            result = Reader.engine2D_4507.Code11_2D_4507(DoSetUp, 
                ref code11.enable, 
                ref code11.numberOfCheckDigits,
                ref code11.transmitCheckDigit, 
                ref code11.length1, 
                ref code11.length2);
            if (result == DoSetupError)
                Log.Write("Code11_2D_4507 ('w') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
        }
    }
}
