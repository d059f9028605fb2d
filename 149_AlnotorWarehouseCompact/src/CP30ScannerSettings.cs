/*
 * Holds a scanner engine's barcode symbology settings as groups of int fields and moves them to
 * and from the engine with one engine call per group. The constructor reads the reader type once.
 * That type picks the list of supported barcode types and whether each group call goes to the 1D
 * or the 2D engine. LoadScannerSettings reads every supported group into the working structs and
 * snapshots them. The Barcode... methods change single fields, mark the changed groups with Ready
 * flags, and PostAllFunction writes only the marked groups back. Two further struct copies let a
 * whole state be written back later.
 */
namespace Alnotor.Warehouse.Compact
{
    using System;
    using System.IO;

    using Alnotor.Barcoding;

    using Alnotor.Common;

    /// <summary>
    /// The working structs (upc, eanjan, ...) are the state that engine calls read into and write
    /// from. The C copies hold what LoadScannerSettings read, and the B copies hold what BackUp
    /// captured. Because every group is a struct, each assignment between these sets copies the
    /// values, so editing the working set never changes a saved copy.
    /// </summary>
    public class CP30ScannerSettings
    {
        /// <summary>
        /// The values are compared with the integer returned by GetReaderType after a cast. A
        /// reader reporting any other value still gets stored, but every switch on it falls to a
        /// default branch that logs "Unknown reader type" and makes no engine call.
        /// </summary>
        public enum ReaderType
        {
            /// <summary>
            /// Selects SupportedBarcodes2D_44507 and the engine2D_4507 branch of every group
            /// function.
            /// </summary>
            ID_MOD_2D_44507 = 64,
            /// <summary>
            /// Selects SupportedBarcodes1D_955 and the engine1D_SE955 branch of the group functions
            /// that have one.
            /// </summary>
            ID_MOD_1D_955 = 128
        }

        /// <summary>
        /// Queries the engine only here, so a reader that changes after construction is not
        /// noticed. No settings are read until LoadScannerSettings is called.
        /// </summary>
        public CP30ScannerSettings()
        {
            this._typeReader = (ReaderType)Reader.ReaderEngineAPI.GetReaderType();
        }

        /// <summary>
        /// Read-only view of the type captured by the constructor. It drives the choice of
        /// supported list in BarcodeAll, CallFunctionAll and BarcodeOneExceptAll.
        /// </summary>
        public ReaderType TypeOfReader { get { return _typeReader; } }

        /// <summary>
        /// Reads the engine's current settings for all supported groups into the working structs,
        /// then copies them into the C snapshot that ResetSettings later writes back. It returns
        /// false only when an exception escapes this block. Failing engine calls are logged inside
        /// CallReaderFunction and still leave the result true. An unknown reader type also returns
        /// true, with all-default structs snapshotted.
        /// </summary>
        public bool LoadScannerSettings()
        {
            var result = true;
            try
            {
                // Passing false makes every group call use the read mode, so the ref fields can be
                // filled from the engine. The snapshot below must come after this call, or it
                // would capture the values held before the read.
                this.CallFunctionAll(false);
                // Struct assignment copies the field values, so upcC stays fixed when upc is
                // edited later. The same holds for each line of this block.
                this.upcC = this.upc;
                this.eanjanC = this.eanjan;
                this.code39C = this.code39;
                this.code93C = this.code93;
                this.interleaved2of5C = this.interleaved2of5;
                this.industrial2of5C = this.industrial2of5;
                this.chinese2of5C = this.chinese2of5;
                this.codabarC = this.codabar;
                this.msiC = this.msi;
                this.code128C = this.code128;
                this.code11C = this.code11;
                this.gs1C = this.gs1;
                this.matrix25C = this.matrix25;
                this.postalCodeC = this.postalCode;
                this.compositeC = this.composite;
                this.symbologiesC = this.symbologies;
            }
            catch (Exception ex)
            {
                // The log carries the reader type as a number, because an unknown type is one way
                // this path can be reached with unexpected state.
                Log.Write("LoadScannerSettings, Reader type = " + (int)TypeOfReader, ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the engine to the state captured by the last LoadScannerSettings. It copies each
        /// C snapshot into the working structs and then writes every supported group. Called before
        /// any load, it writes the default-valued structs, with every int at zero.
        /// </summary>
        public void ResetSettings()
        {
            this.upc = this.upcC;
            this.eanjan = this.eanjanC;
            this.code39 = this.code39C;
            this.code93 = this.code93C;
            this.interleaved2of5 = this.interleaved2of5C;
            this.industrial2of5 = this.industrial2of5C;
            this.chinese2of5 = this.chinese2of5C;
            this.codabar = this.codabarC;
            this.msi = this.msiC;
            this.code128 = this.code128C;
            this.code11 = this.code11C;
            this.gs1 = this.gs1C;
            this.matrix25 = this.matrix25C;
            this.postalCode = this.postalCodeC;
            this.composite = this.compositeC;
            this.symbologies = this.symbologiesC;
            // The write must follow the copies, because each group call passes the working structs
            // by ref and sends whatever they hold at that moment.
            this.CallFunctionAll(true);
        }

        /// <summary>
        /// Returns true and touches no field, so it loads nothing for the 2D reader.
        /// </summary>
        private bool _LoadScannerSettings44507()
        {
            return true;
        }

        /// <summary>
        /// Finds the reader configuration text file. It tries the program's current directory first
        /// and then a fixed fallback path. It returns null when neither exists, and callers must
        /// treat null as "no configuration".
        /// </summary>
        private string ReaderCfgFileName()
        {
            var fileName = Alnotor.Common.Helper.GetCurrentDirectory();
            fileName = Path.Combine(fileName, "ReaderCfgINI.txt");
            // A file in the current directory takes precedence, so a local copy overrides the
            // fallback location.
            if (!File.Exists(fileName))
            {
                fileName = @"\Program Files\CipherLab\ReaderCfgINI.txt";
            }
            // This second check covers the fallback path. Reaching here with the local file
            // present means it was found, so the check passes and the local path is returned.
            if (!File.Exists(fileName))
            {
                fileName = null;
            }
            return fileName;
        }

        /// <summary>
        /// Fills the working structs from the INI file for the 1D reader. It changes memory only:
        /// nothing is written to the engine until a later write pass such as ResetSettings or
        /// PostAllFunction. It returns false only when no configuration file exists, and then
        /// leaves every struct untouched. GS1 DataBar, Matrix 2 of 5, postal, composite and 2D
        /// symbology groups are not read here.
        /// </summary>
        private bool _LoadScannerSettings955()
        {
            var ini = new IniFile();

            // ReaderCfgFileName signals "no file" with null, which must be checked before Read is
            // called.
            var fileName = ReaderCfgFileName();
            if (fileName == null)
            {
                return false;
            }
            ini.Read(fileName);

            // Each section name selects one group, and the third argument of every GetValue call
            // is the default handed to it. Example: a file whose UPC section lacks "preambleupc_a"
            // still passes 2 to GetValue for upc.preambleUpcA.
            var section = "UPC 2D/1D_LR";
            this.upc.enableUpcA = ini.GetValue(section, "enableupc_a", 1);
            this.upc.enableUpcE = ini.GetValue(section, "enableupc_e", 1);
            this.upc.enableUpcE1 = ini.GetValue(section, "enableupc_e1", 1);
            // The supplemental keys appear under both the UPC and the EAN/JAN sections and are
            // read separately into upc and eanjan. The two structs can therefore end up with
            // different values for the same key name.
            this.upc.enableAddons = ini.GetValue(section, "upc_ean_jan_decodesupplementals", 0);
            this.upc.addonsRedundancy = ini.GetValue(section, "upc_ean_jan_supplementalsredundancy", 7);
            this.upc.transmitUpcACheckDigit = ini.GetValue(section, "transmitupc_acheckdigit", 1);
            this.upc.transmitUpcECheckDigit = ini.GetValue(section, "transmitupc_echeckdigit", 1);
            this.upc.transmitUpcE1CheckDigit = ini.GetValue(section, "transmitupc_e1checkdigit", 1);
            this.upc.preambleUpcA = ini.GetValue(section, "preambleupc_a", 2);
            this.upc.preambleUpcE = ini.GetValue(section, "preambleupc_e", 2);
            this.upc.preambleUpcE1 = ini.GetValue(section, "preambleupc_e1", 2);
            this.upc.convertUpcEtoA = ini.GetValue(section, "convertupc_etoa", 0);
            this.upc.convertUpcE1toA = ini.GetValue(section, "convertupc_e1toa", 0);
            this.upc.uccCouponExtendedCode = ini.GetValue(section, "ucccouponextendedcode", 0);
            // securityLevel is later sent only by the 1D UPC and EAN/JAN calls; the 2D variants do
            // not take it.
            this.upc.securityLevel = ini.GetValue(section, "upceansecuritylevel", 0);

            // Uses the same key names as the UPC section for supplementals, coupon code and
            // security level, but each is read from this section.
            section = "EAN,JAN 2D/1D_LR";
            this.eanjan.enableEanJan8 = ini.GetValue(section, "enableean8_jan8", 1);
            this.eanjan.enableEanJan13 = ini.GetValue(section, "enableean13_jan13", 1);
            this.eanjan.enableBooklandEan = ini.GetValue(section, "enablebooklandean", 1);
            this.eanjan.enableAddons = ini.GetValue(section, "upc_ean_jan_decodesupplementals", 0);
            this.eanjan.addonsRedundancy = ini.GetValue(section, "upc_ean_jan_supplementalsredundancy", 7);
            this.eanjan.enableEanJan8Extended = ini.GetValue(section, "ean8_jan8_extend", 0);
            this.eanjan.uccCouponExtendedCode = ini.GetValue(section, "ucccouponextendedcode", 0);
            this.eanjan.securityLevel = ini.GetValue(section, "upceansecuritylevel", 0);

            // Code 39 keys cover Trioptic and Code 32 conversion too, because those options share
            // one engine call with Code 39 itself.
            section = "Code39 2D/1D_LR";
            this.code39.enable = ini.GetValue(section, "enable", 1);
            this.code39.enableTrioptic = ini.GetValue(section, "trioptic", 0);
            this.code39.convertToCode32 = ini.GetValue(section, "code39tocode32", 0);
            this.code39.prefixCode32 = ini.GetValue(section, "code32prefix", 0);
            this.code39.checkDigitVerification = ini.GetValue(section, "checkdigitverification", 0);
            this.code39.transmitCheckDigit = ini.GetValue(section, "transmitcheckdigit", 0);
            this.code39.fullASCII = ini.GetValue(section, "fullascii", 0);
            // The length pair defaults to 4 and 55. These same defaults recur in every group below
            // that has a length1 and length2.
            this.code39.length1 = ini.GetValue(section, "length1", 4);
            this.code39.length2 = ini.GetValue(section, "length2", 55);

            section = "Code93 2D/1D_LR";
            this.code93.enable = ini.GetValue(section, "enable", 1);
            this.code93.length1 = ini.GetValue(section, "length1", 4);
            this.code93.length2 = ini.GetValue(section, "length2", 55);

            // Interleaved 2 of 5 adds check digit and EAN-13 conversion keys, each defaulting to
            // 0.
            section = "Interleaved25 2D/1D_LR";
            this.interleaved2of5.enable = ini.GetValue(section, "enable", 1);
            this.interleaved2of5.length1 = ini.GetValue(section, "length1", 4);
            this.interleaved2of5.length2 = ini.GetValue(section, "length2", 55);
            this.interleaved2of5.checkDigitVerification = ini.GetValue(section, "checkdigitverification", 0);
            this.interleaved2of5.transmitCheckDigit = ini.GetValue(section, "transmitcheckdigit", 0);
            this.interleaved2of5.convertToEAN13 = ini.GetValue(section, "converttoean13", 0);

            // The "Discrete25" section feeds the industrial2of5 struct, so the section name and
            // the field name differ.
            section = "Discrete25 2D/1D_LR";
            this.industrial2of5.enable = ini.GetValue(section, "enable", 1);
            this.industrial2of5.length1 = ini.GetValue(section, "length1", 4);
            this.industrial2of5.length2 = ini.GetValue(section, "length2", 55);

            // This section has no "2D/1D_LR" suffix and holds only the enable flag.
            section = "Chinese 2 Of 5";
            this.chinese2of5.enable = ini.GetValue(section, "enable", 1);

            // The two editing flags default to 0, and the section fills all five Codabar fields.
            section = "Codabar 2D/1D_LR";
            this.codabar.enable = ini.GetValue(section, "enable", 1);
            this.codabar.length1 = ini.GetValue(section, "length1", 4);
            this.codabar.length2 = ini.GetValue(section, "length2", 55);
            this.codabar.enableCLSI_Editing = ini.GetValue(section, "clsiediting", 0);
            this.codabar.enableNOTIS_Editing = ini.GetValue(section, "notisediting", 0);

            section = "MSI 2D/1D_LR";
            this.msi.enable = ini.GetValue(section, "enable", 1);
            this.msi.length1 = ini.GetValue(section, "length1", 4);
            this.msi.length2 = ini.GetValue(section, "length2", 55);
            this.msi.checkDigitVerification = ini.GetValue(section, "checkdigitverification", 0);
            this.msi.transmitCheckDigit = ini.GetValue(section, "transmitcheckdigit", 0);
            // checkDigitAlgorithm is the only MSI key defaulting to 1 besides enable.
            this.msi.checkDigitAlgorithm = ini.GetValue(section, "checkdigitalgorithm", 1);

            // Code 128, GS1-128 and ISBT-128 each have their own key here, but they share one
            // engine call later. The two ISBT concatenation fields are only passed to the 2D
            // engine.
            section = "Code128 2D/1D_LR";
            this.code128.enableCode128 = ini.GetValue(section, "enable", 1);
            this.code128.enableGS1_128 = ini.GetValue(section, "uccean128", 1);
            this.code128.enableISBT128 = ini.GetValue(section, "isbt128", 1);
            this.code128.enableIsbtConcatenation = ini.GetValue(section, "enableisbtconcatenation", 0);
            // The default for isbtConcatenationRedundancy is 10, the only default of that size in
            // this method.
            this.code128.isbtConcatenationRedundancy = ini.GetValue(section, "isbtconcatenationredundancy", 10);

            // The "checkdigitverification" key is stored in code11.numberOfCheckDigits. The key
            // name and the field name do not match.
            section = "Code11 2D";
            this.code11.enable = ini.GetValue(section, "enable", 1);
            this.code11.numberOfCheckDigits = ini.GetValue(section, "checkdigitverification", 0);
            this.code11.transmitCheckDigit = ini.GetValue(section, "transmitcheckdigit", 0);
            this.code11.length1 = ini.GetValue(section, "length1", 4);
            this.code11.length2 = ini.GetValue(section, "length2", 55);

            // Reaching this point means the file existed. A missing key falls back to its default
            // instead of failing the load.
            return true;
        }

        /// <summary>
        /// Writes every group whose Ready flag is set, in the fixed order below, and logs a summary
        /// when the pass looks failed. Callers clear the flags with ResetReady and let
        /// BarcodeTypeEnable set them for groups whose values changed. PostAllFunction does not
        /// clear the flags itself. The order matters for logging: functionName keeps the last
        /// string-returning group's outcome and result keeps the last int-returning group's return
        /// value.
        /// </summary>
        private void PostAllFunction()
        {
            // Always true here, because this method only writes. The value also goes into both log
            // lines.
            var write = true;
            // Starts at 1 so that a pass with no int-returning group does not count as failed
            // through result alone.
            var result = 1;
            string functionName = null;
            string name = null;
            try
            {
                // name is set before each call, so the catch below reports the group whose call
                // threw.
                if (this.upcReady)
                {
                    name = "upc";
                    // The string-returning group functions give null on failure or for an unknown
                    // reader. A later successful group overwrites an earlier null, so only the
                    // last one decides the check after the try.
                    functionName = this.FunctionUPC(write);
                }
                if (this.postalReady)
                {
                    name = "postal";
                    // The int-returning group functions always call the 2D engine. Their return
                    // value lands in result, and zero means failure.
                    result = this.FunctionPostalCode(write);
                }
                if (this.gs1Ready)
                {
                    name = "upc";
                    functionName = this.FunctionGS1_DataBar(write);
                }
                if (this.eanReady)
                {
                    name = "ean";
                    functionName = this.FunctionEanJan(write);
                }
                if (this.compositeReady)
                {
                    name = "composite";
                    result = this.FunctionComposite(write);
                }
                if (this.code39Ready)
                {
                    name = "code39";
                    functionName = this.FunctionCode39(write);
                }
                if (this.code128Ready)
                {
                    name = "code128";
                    functionName = this.FunctionCode128(write);
                }
                if (this.chineseReady)
                {
                    name = "chinese";
                    functionName = this.FunctionChinese(write);
                }
                if (this.codabarReady)
                {
                    name = "codabar";
                    functionName = this.FunctionCodabar(write);
                }
                if (this.code11Ready)
                {
                    name = "code11";
                    functionName = this.FunctionCode11(write);
                }
                if (this.code93Ready)
                {
                    name = "code93";
                    functionName = this.FunctionCode93(write);
                }
                if (this.industrialReady)
                {
                    name = "industrial";
                    functionName = this.FunctionIndustrial2Of5(write);
                }
                if (this.interleavedReady)
                {
                    name = "interleaved";
                    functionName = this.FunctionInterleaved2Of5(write);
                }
                if (this.matrix25Ready)
                {
                    name = "matrix25";
                    result = this.FunctionMatrix2Of5(write);
                }
                if (this.msiReady)
                {
                    name = "msi";
                    functionName = this.FunctionMsi(write);
                }
                if (this.symbologiesReady)
                {
                    name = "symbologies";
                    // Symbologies comes last, so a pass that includes it ends with name set to
                    // "symbologies". That exempts the pass from the summary log below.
                    result = this.FunctionSymbologies(write);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the pass, so groups later in the order are not written. The
                // log shows the group being written and the last barcode type set through
                // BarcodeTypeEnable.
                Log.Write("PostAllFunction: UnknownException: "
                    + "BarcodeName " + this.BarcodeName
                    + " name " + name + " "
                    + write
                    + " errorCode = " + Reader.ReaderEngineAPI.GetErrorCode()
                    , ex);
            }
            // A null functionName forces result to 0. This happens when no string-returning group
            // ran or when the last one that ran failed. For example, a pass that only writes
            // postal codes ends with result 0 even if FunctionPostalCode returned nonzero.
            if (functionName == null)
            {
                result = 0;
            }
            // name stays null when no Ready flag was set and no call was made. The placeholder
            // keeps the log line readable.
            if (name == null)
            {
                name = "No name";
            }
            // The log dumps every 2D symbology field, whichever group failed, together with the
            // engine's error code. A pass whose last group was symbologies is never logged here;
            // FunctionSymbologies logs its own failures.
            if ((result == 0) && (name != "symbologies"))
            {
                Log.Write("PostAllFunction: UnknowError: "
                    + "BarcodeName " + this.BarcodeName
                    + " " + result
                    + " name " + name + " "
                    + write
                    + " params " + this.symbologies.enablePDF417
                    + this.symbologies.enableMicroPDF417
                    + this.symbologies.enableCode128Emulation
                    + this.symbologies.enableDataMatrix
                    + this.symbologies.enableDataMatrixInverse
                    + this.symbologies.decodeMirrorImage
                    + this.symbologies.enableMaxiCode
                    + this.symbologies.enableQRCode
                    + this.symbologies.enableQRCodeInverse
                    + this.symbologies.enableMicroQR
                    + this.symbologies.enableAztec
                    + this.symbologies.enableAztecInverse
                    + " errorCode = " + Reader.ReaderEngineAPI.GetErrorCode()
                    );
            }
        }

        /// <summary>
        /// Copies each B backup into the working structs and writes every supported group,
        /// returning the engine to the state saved by BackUp. Before any BackUp call, the B structs
        /// hold their defaults, with every int at zero, and those defaults are what gets written.
        /// </summary>
        internal void Restore()
        {
            this.upc = this.upcB;
            this.eanjan = this.eanjanB;
            this.code39 = this.code39B;
            this.code93 = this.code93B;
            this.interleaved2of5 = this.interleaved2of5B;
            this.industrial2of5 = this.industrial2of5B;
            this.chinese2of5 = this.chinese2of5B;
            this.codabar = this.codabarB;
            this.msi = this.msiB;
            this.code128 = this.code128B;
            this.code11 = this.code11B;
            this.gs1 = this.gs1B;
            this.matrix25 = this.matrix25B;
            this.postalCode = this.postalCodeB;
            this.composite = this.compositeB;
            this.symbologies = this.symbologiesB;
            // The write comes last, so the engine receives the restored values and not the ones
            // they replaced.
            this.CallFunctionAll(true);
        }

        /// <summary>
        /// Saves the working structs into the B copies for a later Restore. It copies only and
        /// makes no engine call. Call it after the working structs hold the engine's values, for
        /// example after LoadScannerSettings, or it saves stale values.
        /// </summary>
        internal void BackUp()
        {
            this.upcB = this.upc;
            this.eanjanB = this.eanjan;
            this.code39B = this.code39;
            this.code93B = this.code93;
            this.interleaved2of5B = this.interleaved2of5;
            this.industrial2of5B = this.industrial2of5;
            this.chinese2of5B = this.chinese2of5;
            this.codabarB = this.codabar;
            this.msiB = this.msi;
            this.code128B = this.code128;
            this.code11B = this.code11;
            this.gs1B = this.gs1;
            this.matrix25B = this.matrix25;
            this.postalCodeB = this.postalCode;
            this.compositeB = this.composite;
            this.symbologiesB = this.symbologies;
        }

        /// <summary>
        /// Sets every supported barcode type to the same enable value, then writes only the groups
        /// where a value changed. Example: with all UPC types already enabled, BarcodeAll(true)
        /// leaves upcReady false, and FunctionUPC is not called.
        /// </summary>
        internal void BarcodeAll(bool enableValue)
        {
            // Clears every flag left by the previous pass. Without this, groups changed earlier
            // would be written again, and unchanged ones could be reported as ready.
            this.ResetReady();
            BarcodeType[] supported = null;
            var readerType = this.TypeOfReader;
            // The supported list limits the pass to types the reader can handle. The 1D list has
            // no postal, composite, Matrix 2 of 5 or 2D matrix types, so their 2D-only groups are
            // never marked from here on a 1D reader.
            switch (readerType)
            {
                case ReaderType.ID_MOD_2D_44507:
                    supported = CP30ScannerSettings.SupportedBarcodes2D_44507;
                    break;
                case ReaderType.ID_MOD_1D_955:
                    supported = CP30ScannerSettings.SupportedBarcodes1D_955;
                    break;
                // An unknown reader returns before anything is changed or written.
                default:
                    this.LogErrorUnknownReader();
                    return;
            }
            foreach (var type in supported)
            {
                // Skips the placeholder type in case it appears in a list. Neither list declared
                // below contains it.
                if (type != BarcodeType.NotSupported)
                {
                    this.BarcodeTypeEnable(type, enableValue);
                }
            }
            // One write pass after all changes, so each changed group is written once even when
            // several of its types changed.
            this.PostAllFunction();
        }

        /// <summary>
        /// Reads or writes every group that has a supported barcode type, depending on isWrite. The
        /// Ready flags mean "already handled in this pass" here, so groups shared by several types
        /// are called once. Example: the 1D list holds UPCA, UPCE and UPCE1, but FunctionUPC runs
        /// once.
        /// </summary>
        private void CallFunctionAll(bool isWrite)
        {
            // The flags must start cleared, or groups marked by an earlier enable pass would be
            // skipped in this read or write.
            this.ResetReady();
            BarcodeType[] supported = null;
            var readerType = this.TypeOfReader;
            switch (readerType)
            {
                case ReaderType.ID_MOD_2D_44507:
                    supported = CP30ScannerSettings.SupportedBarcodes2D_44507;
                    break;
                case ReaderType.ID_MOD_1D_955:
                    supported = CP30ScannerSettings.SupportedBarcodes1D_955;
                    break;
                default:
                    this.LogErrorUnknownReader();
                    return;
            }
            // Each type is handed to CallReaderFunction, which does its own error logging. No
            // result comes back, so callers cannot tell from here whether a group failed.
            foreach (var type in supported)
            {
                this.CallReaderFunction(type, isWrite);
            }
        }

        /// <summary>
        /// Gives exceptType enableValue and every other supported type the opposite value, then
        /// writes the changed groups. Example: QRCode with true enables QR Code and disables every
        /// other supported type. If exceptType is not in the reader's list, every listed type gets
        /// !enableValue and exceptType itself is left alone.
        /// </summary>
        internal void BarcodeOneExceptAll(BarcodeType exceptType, bool enableValue)
        {
            // The placeholder type is rejected before any flag is reset or any field is changed.
            if (exceptType == BarcodeType.NotSupported)
            {
                Log.Write("Unknown barcode type: " + (int)exceptType);
                return;
            }
            this.ResetReady();
            BarcodeType[] supported = null;
            var readerType = this.TypeOfReader;
            switch (readerType)
            {
                case ReaderType.ID_MOD_2D_44507:
                    supported = CP30ScannerSettings.SupportedBarcodes2D_44507;
                    break;
                case ReaderType.ID_MOD_1D_955:
                    supported = CP30ScannerSettings.SupportedBarcodes1D_955;
                    break;
                default:
                    this.LogErrorUnknownReader();
                    return;
            }
            // The comparison is on the whole enum value. Types that share a group, such as UPCA
            // and UPCE, still get opposite values when only one of them is excepted.
            foreach (var type in supported)
            {
                if (type != exceptType)
                {
                    this.BarcodeTypeEnable(type, !enableValue);
                }
                else
                {
                    this.BarcodeTypeEnable(type, enableValue);
                }
            }
            // A single write pass sends every group touched above, including the group of the
            // excepted type.
            this.PostAllFunction();
        }

        /// <summary>
        /// Reads or writes all twelve 2D symbology fields in one 2D engine call, whatever the
        /// reader type. It returns the engine's result, where zero means failure. An exception is
        /// logged with the field values and leaves result at 0, so the check after the catch logs a
        /// second line for the same failure.
        /// </summary>
        private int FunctionSymbologies(bool isWrite)
        {
            var result = 0;
            try
            {
                // Mode turns isWrite into the engine's read or write code. Every field goes by
                // ref, so a read can store the engine's values directly in symbologies.
                result = Reader.engine2D_4507.Symbologies_2D_4507(
                    this.Mode(isWrite),
                    ref this.symbologies.enablePDF417,
                    ref this.symbologies.enableMicroPDF417,
                    ref this.symbologies.enableCode128Emulation,
                    ref this.symbologies.enableDataMatrix,
                    ref this.symbologies.enableDataMatrixInverse,
                    ref this.symbologies.decodeMirrorImage,
                    ref this.symbologies.enableMaxiCode,
                    ref this.symbologies.enableQRCode,
                    ref this.symbologies.enableQRCodeInverse,
                    ref this.symbologies.enableMicroQR,
                    ref this.symbologies.enableAztec,
                    ref this.symbologies.enableAztecInverse);
            }
            catch (Exception ex)
            {
                // The field values are concatenated with no separator, so the log shows one run of
                // digits in field order.
                Log.Write("Symbologies2DFunction error: "
                    + isWrite
                    + " params " + this.symbologies.enablePDF417
                    + this.symbologies.enableMicroPDF417
                    + this.symbologies.enableCode128Emulation
                    + this.symbologies.enableDataMatrix
                    + this.symbologies.enableDataMatrixInverse
                    + this.symbologies.decodeMirrorImage
                    + this.symbologies.enableMaxiCode
                    + this.symbologies.enableQRCode
                    + this.symbologies.enableQRCodeInverse
                    + this.symbologies.enableMicroQR
                    + this.symbologies.enableAztec
                    + this.symbologies.enableAztecInverse
                    + " errorCode = " + Reader.ReaderEngineAPI.GetErrorCode()
                    , ex);
            }
            // Covers both an engine return of zero and an exception caught above. Callers may log
            // again with their own context.
            if (result == 0)
            {
                Log.Write("Symbologies2DFunction error: "
                    + isWrite
                    + " params " + this.symbologies.enablePDF417
                    + this.symbologies.enableMicroPDF417
                    + this.symbologies.enableCode128Emulation
                    + this.symbologies.enableDataMatrix
                    + this.symbologies.enableDataMatrixInverse
                    + this.symbologies.decodeMirrorImage
                    + this.symbologies.enableMaxiCode
                    + this.symbologies.enableQRCode
                    + this.symbologies.enableQRCodeInverse
                    + this.symbologies.enableMicroQR
                    + this.symbologies.enableAztec
                    + this.symbologies.enableAztecInverse
                    + " errorCode = " + Reader.ReaderEngineAPI.GetErrorCode()
                    );
            }
            return result;
        }

        /// <summary>
        /// Reads or writes the Chinese 2 of 5 enable flag through the engine that matches the
        /// reader type. It returns the engine function's name on success and null on failure. This
        /// null-or-name return is shared by the other string-returning group functions, and callers
        /// test it for null.
        /// </summary>
        private string FunctionChinese(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Chinese2Of5_2D_4507";
                    result = Reader.engine2D_4507.Chinese2Of5_2D_4507(this.Mode(isWrite), ref this.chinese2of5.enable);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Chinese2Of5_1D_SE955";
                    result = Reader.engine1D_SE955.Chinese2Of5_1D_SE955(this.Mode(isWrite), ref this.chinese2of5.enable);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            // result stays 0 for an unknown reader, so that case also returns null, after
            // LogErrorUnknownReader has logged.
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Maps one barcode type to its symbology group and calls that group's read or write,
        /// unless the group was already handled in this pass. A failure is logged only when a
        /// string-returning group function gives null. For the int-returning groups, functionName
        /// is set to a fixed name, so their return value never reaches the check at the end.
        /// </summary>
        private void CallReaderFunction(BarcodeType type, bool isWrite)
        {
            var result = 0;
            // Starts as an empty string, not null. Cases that make no call, such as a group
            // already handled, therefore pass the check after the switch without a log.
            var functionName = string.Empty;
            try
            {
                switch (type)
                {
                    // Sets result to 1 so the unsupported type is logged once here and not again
                    // as a failed engine call.
                    case BarcodeType.NotSupported:
                        Log.Write("Unknown barcode type: " + (int)type);
                        result = 1;
                        break;
                    case BarcodeType.AustralianPostal:
                    case BarcodeType.DutchPostal:
                    case BarcodeType.JapanesePostal:
                    case BarcodeType.UKPostal:
                    case BarcodeType.USPostnet:
                    case BarcodeType.PlanetCode:
                        // The six postal types share one engine call, and the flag makes the first
                        // of them do the work for the whole pass.
                        if (!this.postalReady)
                        {
                            functionName = "PostalCode_2D_4507";
                            result = this.FunctionPostalCode(isWrite);
                            this.postalReady = true;
                        }
                        break;
                    case BarcodeType.AztecCode:
                    case BarcodeType.Datamatrix:
                    case BarcodeType.MaxiCode:
                    case BarcodeType.MicroPDF417:
                    case BarcodeType.MicroQRCode:
                    case BarcodeType.PDF417:
                    case BarcodeType.QRCode:
                        // Every 2D matrix and stacked type maps to the single symbologies call, so
                        // one call per pass reads or writes all twelve of its fields.
                        if (!this.symbologiesReady)
                        {
                            functionName = "SetEnableSymbologies_2D_4507";
                            result = this.FunctionSymbologies(isWrite);
                            this.symbologiesReady = true;
                        }
                        break;
                    case BarcodeType.BookLandEAN:
                    case BarcodeType.EAN13:
                    case BarcodeType.EAN8:
                        if (!this.eanReady)
                        {
                            functionName = this.FunctionEanJan(isWrite);
                            this.eanReady = true;
                        }
                        break;
                    case BarcodeType.Chinese25:
                        if (!this.chineseReady)
                        {
                            functionName = this.FunctionChinese(isWrite);
                            this.chineseReady = true;
                        }
                        break;
                    case BarcodeType.CodaBar:
                        if (!this.codabarReady)
                        {
                            functionName = this.FunctionCodabar(isWrite);
                            this.codabarReady = true;
                        }
                        break;
                    case BarcodeType.Code11:
                        if (!this.code11Ready)
                        {
                            functionName = this.FunctionCode11(isWrite);
                            this.code11Ready = true;
                        }
                        break;
                    case BarcodeType.Code128:
                    case BarcodeType.GS1_128:
                    case BarcodeType.ISBT128:
                        if (!this.code128Ready)
                        {
                            functionName = this.FunctionCode128(isWrite);
                            this.code128Ready = true;
                        }
                        break;
                    case BarcodeType.Code39:
                    case BarcodeType.TriopticCode39:
                        if (!this.code39Ready)
                        {
                            functionName = this.FunctionCode39(isWrite);
                            this.code39Ready = true;
                        }
                        break;
                    case BarcodeType.Code93:
                        if (!this.code93Ready)
                        {
                            functionName = this.FunctionCode93(isWrite);
                            this.code93Ready = true;
                        }
                        break;
                    case BarcodeType.CompositeAB:
                    case BarcodeType.CompositeC:
                    case BarcodeType.CompositeTLC39:
                        if (!this.compositeReady)
                        {
                            functionName = "Composite_2D_4507";
                            this.FunctionComposite(isWrite);
                            this.compositeReady = true;
                        }
                        break;
                    // No flag is set in this case. Industrial2of5 appears once in each supported
                    // list, so a list pass still calls this group once.
                    case BarcodeType.Industrial2of5:
                        if (!this.industrialReady)
                        {
                            functionName = this.FunctionIndustrial2Of5(isWrite);
                        }
                        break;
                    case BarcodeType.GS1DatabarLimited:
                    case BarcodeType.GS1DatabarStacked:
                    case BarcodeType.GS1DatabarStackedOmnidirectional:
                        if (!this.gs1Ready)
                        {
                            functionName = this.FunctionGS1_DataBar(isWrite);
                            this.gs1Ready = true;
                        }
                        break;
                    case BarcodeType.Interleaved25:
                        if (!this.interleavedReady)
                        {
                            functionName = this.FunctionInterleaved2Of5(isWrite);
                            this.interleavedReady = true;
                        }
                        break;
                    case BarcodeType.Matrix2of5:
                        if (!this.matrix25Ready)
                        {
                            functionName = "Matrix2Of5_2D_4507";
                            result = this.FunctionMatrix2Of5(isWrite);
                            this.matrix25Ready = true;
                        }
                        break;
                    case BarcodeType.MSI:
                        if (!this.msiReady)
                        {
                            functionName = this.FunctionMsi(isWrite);
                            this.msiReady = true;
                        }
                        break;
                    // UPCE1 has its own case below with the same body. All three UPC types share
                    // upcReady, so FunctionUPC runs once per pass.
                    case BarcodeType.UPCA:
                    case BarcodeType.UPCE:
                        if (!this.upcReady)
                        {
                            functionName = this.FunctionUPC(isWrite);
                            this.upcReady = true;
                        }
                        break;
                    case BarcodeType.UPCE1:
                        if (!this.upcReady)
                        {
                            functionName = this.FunctionUPC(isWrite);
                            this.upcReady = true;
                        }
                        break;
                    // Types with no mapping are logged and count as handled, so they do not also
                    // produce an engine-failure log.
                    default:
                        Log.Write("Not Implemented barcode type: " + (int)type);
                        result = 1;
                        break;
                }
            }
            catch (Exception ex)
            {
                // BarcodeName holds the last type set by BarcodeTypeEnable, not necessarily the
                // type being processed. During a plain read or write pass it can be empty or
                // stale.
                Log.Write("CallReaderFunction: Unknown error! barcodeName " + this.BarcodeName, ex);
            }

            // Any non-null name, including the initial empty string, counts as success. Only a
            // null returned by a string-returning group function leads to the log below.
            if (functionName != null)
            {
                result = 1;
            }
            // functionName is null on this path, so LogErrorReaderFunction logs an empty name
            // followed by the mode and the error code.
            if (result == 0)
            {
                this.LogErrorReaderFunction(functionName, isWrite);
            }
        }

        /// <summary>
        /// Clears all sixteen group flags. Both the list passes and the enable passes depend on
        /// starting from all false: the first uses the flags to skip repeated groups, the second to
        /// mark changed groups for PostAllFunction.
        /// </summary>
        private void ResetReady()
        {
            this.upcReady = false;
            this.eanReady = false;
            this.code39Ready = false;
            this.code128Ready = false;
            this.gs1Ready = false;
            this.postalReady = false;
            this.compositeReady = false;
            this.symbologiesReady = false;
            this.chineseReady = false;
            this.codabarReady = false;
            this.code11Ready = false;
            this.code93Ready = false;
            this.industrialReady = false;
            this.interleavedReady = false;
            this.matrix25Ready = false;
            this.msiReady = false;
        }

        /// <summary>
        /// Changes one barcode type and writes its group if the value changed. If the type maps to
        /// a 2D-only group such as postal, the write goes to the 2D engine even on a 1D reader,
        /// because those group functions do not check the reader type.
        /// </summary>
        internal void BarcodeEnable(BarcodeType type, bool enableValue)
        {
            ResetReady();
            this.BarcodeTypeEnable(type, enableValue);
            this.PostAllFunction();
        }

        /// <summary>
        /// Sets the single int field that a barcode type maps to, storing 1 for true and 0 for
        /// false. The group's Ready flag is set only when the stored value differs, so
        /// PostAllFunction writes only real changes. Example: UPCE with enableUpcE already 1 and
        /// enableValue true changes nothing, and upcReady stays false.
        /// </summary>
        private void BarcodeTypeEnable(BarcodeType type, bool enableValue)
        {
            var value = enableValue ? 1 : 0;
            // Records the type name before the switch, so even a rejected type leaves its name for
            // the exception logs in PostAllFunction and CallReaderFunction.
            this.BarcodeName = type.ToString();
            switch (type)
            {
                // Returns without touching any field or flag. BarcodeName has already been set by
                // this point.
                case BarcodeType.NotSupported:
                    Log.Write("Unknown barcode type: " + (int)type);
                    return;
                case BarcodeType.AustralianPostal:
                    // The comparison is with the exact stored int. A field holding a value other
                    // than 0 or 1, for example one read from the engine, counts as different and
                    // gets overwritten with the new value.
                    if (this.postalCode.enableAustralianPostal != value)
                    {
                        this.postalCode.enableAustralianPostal = value;
                        this.postalReady = true;
                    }
                    break;
                case BarcodeType.AztecCode:
                    if (this.symbologies.enableAztec != value)
                    {
                        this.symbologies.enableAztec = value;
                        this.symbologiesReady = true;
                    }
                    break;
                case BarcodeType.BookLandEAN:
                    if (this.eanjan.enableBooklandEan != value)
                    {
                        this.eanjan.enableBooklandEan = value;
                        this.eanReady = true;
                    }
                    break;
                case BarcodeType.Chinese25:
                    if (this.chinese2of5.enable != value)
                    {
                        this.chinese2of5.enable = value;
                        this.chineseReady = true;
                    }
                    break;
                case BarcodeType.CodaBar:
                    if (this.codabar.enable != value)
                    {
                        this.codabar.enable = value;
                        this.codabarReady = true;
                    }
                    break;
                case BarcodeType.Code11:
                    if (this.code11.enable != value)
                    {
                        this.code11.enable = value;
                        this.code11Ready = true;
                    }
                    break;
                case BarcodeType.Code128:
                    if (this.code128.enableCode128 != value)
                    {
                        this.code128.enableCode128 = value;
                        this.code128Ready = true;
                    }
                    break;
                case BarcodeType.Code39:
                    if (this.code39.enable != value)
                    {
                        this.code39.enable = value;
                        this.code39Ready = true;
                    }
                    break;
                case BarcodeType.Code93:
                    if (this.code93.enable != value)
                    {
                        this.code93.enable = value;
                        this.code93Ready = true;
                    }
                    break;
                // The three composite types set three separate fields, but all of them mark the
                // one compositeReady flag and so share a single write.
                case BarcodeType.CompositeAB:
                    if (this.composite.enableCC_AB != value)
                    {
                        this.composite.enableCC_AB = value;
                        this.compositeReady = true;
                    }
                    break;
                case BarcodeType.CompositeC:
                    if (this.composite.enableCC_C != value)
                    {
                        this.composite.enableCC_C = value;
                        this.compositeReady = true;
                    }
                    break;
                case BarcodeType.CompositeTLC39:
                    if (this.composite.enableTLC39 != value)
                    {
                        this.composite.enableTLC39 = value;
                        this.compositeReady = true;
                    }
                    break;
                case BarcodeType.Datamatrix:
                    if (this.symbologies.enableDataMatrix != value)
                    {
                        this.symbologies.enableDataMatrix = value;
                        this.symbologiesReady = true;
                    }
                    break;
                case BarcodeType.Industrial2of5:
                    if (this.industrial2of5.enable != value)
                    {
                        this.industrial2of5.enable = value;
                        this.industrialReady = true;
                    }
                    break;
                case BarcodeType.DutchPostal:
                    if (this.postalCode.enableDutchPostal != value)
                    {
                        this.postalCode.enableDutchPostal = value;
                        this.postalReady = true;
                    }
                    break;
                case BarcodeType.EAN13:
                    if (this.eanjan.enableEanJan13 != value)
                    {
                        this.eanjan.enableEanJan13 = value;
                        this.eanReady = true;
                    }
                    break;
                case BarcodeType.EAN8:
                    if (this.eanjan.enableEanJan8 != value)
                    {
                        this.eanjan.enableEanJan8 = value;
                        this.eanReady = true;
                    }
                    break;
                case BarcodeType.GS1_128:
                    if (this.code128.enableGS1_128 != value)
                    {
                        this.code128.enableGS1_128 = value;
                        this.code128Ready = true;
                    }
                    break;
                case BarcodeType.GS1DatabarLimited:
                    if (this.gs1.enableGS1_DataBarLimited != value)
                    {
                        this.gs1.enableGS1_DataBarLimited = value;
                        this.gs1Ready = true;
                    }
                    break;
                // GS1DatabarStacked sets enableGS1_DataBarExpanded.
                // GS1DatabarStackedOmnidirectional sets the omnidirectional field below.
                case BarcodeType.GS1DatabarStacked:
                    if (this.gs1.enableGS1_DataBarExpanded != value)
                    {
                        this.gs1.enableGS1_DataBarExpanded = value;
                        this.gs1Ready = true;
                    }
                    break;
                case BarcodeType.GS1DatabarStackedOmnidirectional:
                    if (this.gs1.enableGS1_DataBarOmnidirectional != value)
                    {
                        this.gs1.enableGS1_DataBarOmnidirectional = value;
                        this.gs1Ready = true;
                    }
                    break;
                case BarcodeType.Interleaved25:
                    if (this.interleaved2of5.enable != value)
                    {
                        this.interleaved2of5.enable = value;
                        this.interleavedReady = true;
                    }
                    break;
                case BarcodeType.ISBT128:
                    if (this.code128.enableISBT128 != value)
                    {
                        this.code128.enableISBT128 = value;
                        this.code128Ready = true;
                    }
                    break;
                case BarcodeType.JapanesePostal:
                    if (this.postalCode.enableJapanPostal != value)
                    {
                        this.postalCode.enableJapanPostal = value;
                        this.postalReady = true;
                    }
                    break;
                case BarcodeType.Matrix2of5:
                    if (this.matrix25.enable != value)
                    {
                        this.matrix25.enable = value;
                        this.matrix25Ready = true;
                    }
                    break;
                case BarcodeType.MaxiCode:
                    if (this.symbologies.enableMaxiCode != value)
                    {
                        this.symbologies.enableMaxiCode = value;
                        this.symbologiesReady = true;
                    }
                    break;
                case BarcodeType.MicroPDF417:
                    if (this.symbologies.enableMicroPDF417 != value)
                    {
                        this.symbologies.enableMicroPDF417 = value;
                        this.symbologiesReady = true;
                    }
                    break;
                case BarcodeType.MicroQRCode:
                    if (this.symbologies.enableMicroQR != value)
                    {
                        this.symbologies.enableMicroQR = value;
                        this.symbologiesReady = true;
                    }
                    break;
                case BarcodeType.MSI:
                    if (this.msi.enable != value)
                    {
                        this.msi.enable = value;
                        this.msiReady = true;
                    }
                    break;
                case BarcodeType.PDF417:
                    if (this.symbologies.enablePDF417 != value)
                    {
                        this.symbologies.enablePDF417 = value;
                        this.symbologiesReady = true;
                    }
                    break;
                case BarcodeType.QRCode:
                    if (this.symbologies.enableQRCode != value)
                    {
                        this.symbologies.enableQRCode = value;
                        this.symbologiesReady = true;
                    }
                    break;
                // Trioptic is a field of the Code 39 group, so changing it rewrites the whole Code
                // 39 call, including the main enable flag.
                case BarcodeType.TriopticCode39:
                    if (this.code39.enableTrioptic != value)
                    {
                        this.code39.enableTrioptic = value;
                        this.code39Ready = true;
                    }
                    break;
                case BarcodeType.UKPostal:
                    if (this.postalCode.enableUKPostal != value)
                    {
                        this.postalCode.enableUKPostal = value;
                        this.postalReady = true;
                    }
                    break;
                case BarcodeType.UPCA:
                    if (this.upc.enableUpcA != value)
                    {
                        this.upc.enableUpcA = value;
                        this.upcReady = true;
                    }
                    break;
                case BarcodeType.UPCE:
                    if (this.upc.enableUpcE != value)
                    {
                        this.upc.enableUpcE = value;
                        this.upcReady = true;
                    }
                    break;
                case BarcodeType.UPCE1:
                    if (this.upc.enableUpcE1 != value)
                    {
                        this.upc.enableUpcE1 = value;
                        this.upcReady = true;
                    }
                    break;
                case BarcodeType.USPostnet:
                    if (this.postalCode.enableUSPostnet != value)
                    {
                        this.postalCode.enableUSPostnet = value;
                        this.postalReady = true;
                    }
                    break;
                case BarcodeType.PlanetCode:
                    if (this.postalCode.enableUSPlanet != value)
                    {
                        this.postalCode.enableUSPlanet = value;
                        this.postalReady = true;
                    }
                    break;
                // Logs and changes nothing, so no group gets marked for a type without a mapping.
                default:
                    Log.Write("Not Implemented barcode type: " + (int)type);
                    break;
            }
        }

        /// <summary>
        /// Reads or writes Code 11's five fields through the engine for the reader type. The 1D and
        /// 2D calls take the same argument list. It follows the null-or-name return used by
        /// FunctionChinese.
        /// </summary>
        private string FunctionCode11(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Code11_2D_4507";
                    // numberOfCheckDigits is passed where the Code 11 check digit setting goes. In
                    // _LoadScannerSettings955 it is filled from the "checkdigitverification" key.
                    result = Reader.engine2D_4507.Code11_2D_4507(
                        this.Mode(isWrite), ref this.code11.enable,
                        ref this.code11.numberOfCheckDigits, ref this.code11.transmitCheckDigit,
                        ref this.code11.length1, ref this.code11.length2);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Code11_1D_SE955";
                    result = Reader.engine1D_SE955.Code11_1D_SE955(
                        this.Mode(isWrite), ref this.code11.enable,
                        ref this.code11.numberOfCheckDigits, ref this.code11.transmitCheckDigit,
                        ref this.code11.length1, ref this.code11.length2);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            // A zero from the engine turns the name into null, and callers treat that null as a
            // failed call.
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Every engine call takes this value first. 0x77 selects a write, and 0x72 selects a read
        /// whose results come back through the ref arguments.
        /// </summary>
        private int Mode(bool isWrite)
        {
            return isWrite ? 0x77 : 0x72;
        }

        /// <summary>
        /// Logs the stored reader type as a number. The group functions call this and then return
        /// null, so the caller may log a second failure line for the same call.
        /// </summary>
        private void LogErrorUnknownReader()
        {
            Log.Write("Unknown reader type: " + (int)this._typeReader);
        }

        /// <summary>
        /// Formats one failed group call with its mode letter and the engine's last error code. The
        /// engine is asked for the code only at logging time, so it reflects the most recent engine
        /// call.
        /// </summary>
        private void LogErrorReaderFunction(string functionName, bool isWrite)
        {
            // CallReaderFunction reaches this method only with a null name, so the empty
            // replacement is what normally gets logged.
            if (functionName == null)
            {
                functionName = string.Empty;
            }
            Log.Write(functionName + " ('" + (isWrite ? "w" : "r") + "') failed: " + Reader.ReaderEngineAPI.GetErrorCode());
        }

        /// <summary>
        /// Reads or writes the Code 128 group. The 2D call also carries the two ISBT concatenation
        /// fields, while the 1D call takes only the three enable flags. On a 1D reader those two
        /// fields are never sent or filled.
        /// </summary>
        private string FunctionCode128(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Code128_2D_4507";
                    result = Reader.engine2D_4507.Code128_2D_4507(
                        this.Mode(isWrite), ref this.code128.enableCode128,
                        ref this.code128.enableGS1_128, ref this.code128.enableISBT128,
                        ref this.code128.enableIsbtConcatenation,
                        ref this.code128.isbtConcatenationRedundancy);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Code128_1D_SE955";
                    // The 1D call passes only three fields, so enableIsbtConcatenation and
                    // isbtConcatenationRedundancy keep whatever they held before.
                    result = Reader.engine1D_SE955.Code128_1D_SE955(
                        this.Mode(isWrite), ref this.code128.enableCode128,
                        ref this.code128.enableGS1_128, ref this.code128.enableISBT128);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes the three GS1 DataBar enables and convertToUpcEan, with the same
        /// argument order for both readers. The Expanded field is the one BarcodeTypeEnable changes
        /// for GS1DatabarStacked.
        /// </summary>
        private string FunctionGS1_DataBar(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "GS1_DataBar_2D_4507";
                    result = Reader.engine2D_4507.GS1_DataBar_2D_4507(
                        this.Mode(isWrite), ref this.gs1.enableGS1_DataBarOmnidirectional,
                        ref this.gs1.enableGS1_DataBarLimited, ref this.gs1.enableGS1_DataBarExpanded,
                        ref this.gs1.convertToUpcEan);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "GS1_DataBar_1D_SE955";
                    result = Reader.engine1D_SE955.GS1_DataBar_1D_SE955(
                        this.Mode(isWrite), ref this.gs1.enableGS1_DataBarOmnidirectional,
                        ref this.gs1.enableGS1_DataBarLimited, ref this.gs1.enableGS1_DataBarExpanded,
                        ref this.gs1.convertToUpcEan);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes the six MSI fields. Both readers take them in the same order, so a field
        /// read on one reader type has the same meaning in the struct on the other.
        /// </summary>
        private string FunctionMsi(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Msi_2D_4507";
                    result = Reader.engine2D_4507.Msi_2D_4507(
                        this.Mode(isWrite), ref this.msi.enable,
                        ref this.msi.length1, ref this.msi.length2,
                        ref this.msi.checkDigitVerification,
                        ref this.msi.transmitCheckDigit,
                        ref this.msi.checkDigitAlgorithm);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Msi_1D_SE955";
                    result = Reader.engine1D_SE955.Msi_1D_SE955(
                        this.Mode(isWrite), ref this.msi.enable,
                        ref this.msi.length1, ref this.msi.length2,
                        ref this.msi.checkDigitVerification,
                        ref this.msi.transmitCheckDigit,
                        ref this.msi.checkDigitAlgorithm);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes the Codabar enable flag, its length pair and the two editing flags, with
        /// identical arguments for both readers.
        /// </summary>
        private string FunctionCodabar(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Codabar_2D_4507";
                    result = Reader.engine2D_4507.Codabar_2D_4507(
                        this.Mode(isWrite), ref this.codabar.enable,
                        ref this.codabar.length1, ref this.codabar.length2,
                        ref this.codabar.enableCLSI_Editing,
                        ref this.codabar.enableNOTIS_Editing);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Codabar_1D_SE955";
                    result = Reader.engine1D_SE955.Codabar_1D_SE955(
                        this.Mode(isWrite), ref this.codabar.enable,
                        ref this.codabar.length1, ref this.codabar.length2,
                        ref this.codabar.enableCLSI_Editing,
                        ref this.codabar.enableNOTIS_Editing);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes the Industrial 2 of 5 enable flag and its length pair.
        /// _LoadScannerSettings955 fills these from its "Discrete25" section.
        /// </summary>
        private string FunctionIndustrial2Of5(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Industrial2Of5_2D_4507";
                    result = Reader.engine2D_4507.Industrial2Of5_2D_4507(
                        this.Mode(isWrite), ref this.industrial2of5.enable,
                        ref this.industrial2of5.length1, ref this.industrial2of5.length2);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Industrial2Of5_1D_SE955";
                    result = Reader.engine1D_SE955.Industrial2Of5_1D_SE955(
                        this.Mode(isWrite), ref this.industrial2of5.enable,
                        ref this.industrial2of5.length1, ref this.industrial2of5.length2);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes the Interleaved 2 of 5 group, including its check digit and EAN-13
        /// conversion flags, with the same argument list for both readers.
        /// </summary>
        private string FunctionInterleaved2Of5(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Interleaved2Of5_2D_4507";
                    result = Reader.engine2D_4507.Interleaved2Of5_2D_4507(
                        this.Mode(isWrite), ref this.interleaved2of5.enable,
                        ref this.interleaved2of5.length1, ref this.interleaved2of5.length2,
                        ref this.interleaved2of5.checkDigitVerification,
                        ref this.interleaved2of5.transmitCheckDigit,
                        ref this.interleaved2of5.convertToEAN13);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Interleaved2Of5_1D_SE955";
                    result = Reader.engine1D_SE955.Interleaved2Of5_1D_SE955(
                        this.Mode(isWrite), ref this.interleaved2of5.enable,
                        ref this.interleaved2of5.length1, ref this.interleaved2of5.length2,
                        ref this.interleaved2of5.checkDigitVerification,
                        ref this.interleaved2of5.transmitCheckDigit,
                        ref this.interleaved2of5.convertToEAN13);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes the Code 93 enable flag and its length pair.
        /// </summary>
        private string FunctionCode93(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Code93_2D_4507";
                    result = Reader.engine2D_4507.Code93_2D_4507(
                        this.Mode(isWrite), ref this.code93.enable,
                        ref this.code93.length1, ref this.code93.length2);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Code93_1D_SE955";
                    result = Reader.engine1D_SE955.Code93_1D_SE955(
                        this.Mode(isWrite), ref this.code93.enable,
                        ref this.code93.length1, ref this.code93.length2);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes all nine Code 39 fields in one call. Changing Trioptic alone through
        /// BarcodeTypeEnable therefore sends the Code 39 enable and length settings again as well.
        /// </summary>
        private string FunctionCode39(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Code39_2D_4507";
                    result = Reader.engine2D_4507.Code39_2D_4507(
                        this.Mode(isWrite), ref this.code39.enable,
                        ref this.code39.enableTrioptic, ref this.code39.convertToCode32,
                        ref this.code39.prefixCode32, ref this.code39.checkDigitVerification,
                        ref this.code39.transmitCheckDigit, ref this.code39.fullASCII,
                        ref this.code39.length1, ref this.code39.length2);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Code39_1D_SE955";
                    result = Reader.engine1D_SE955.Code39_1D_SE955(
                        this.Mode(isWrite), ref this.code39.enable,
                        ref this.code39.enableTrioptic, ref this.code39.convertToCode32,
                        ref this.code39.prefixCode32, ref this.code39.checkDigitVerification,
                        ref this.code39.transmitCheckDigit, ref this.code39.fullASCII,
                        ref this.code39.length1, ref this.code39.length2);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes the EAN/JAN group. Only the 1D call takes securityLevel, so on a 2D
        /// reader that field is neither sent nor refreshed from the engine.
        /// </summary>
        private string FunctionEanJan(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "EanJan_2D_4507";
                    result = Reader.engine2D_4507.EanJan_2D_4507(
                        this.Mode(isWrite), ref this.eanjan.enableEanJan8,
                        ref this.eanjan.enableEanJan13, ref this.eanjan.enableBooklandEan,
                        ref this.eanjan.enableAddons, ref this.eanjan.addonsRedundancy,
                        ref this.eanjan.enableEanJan8Extended, ref this.eanjan.uccCouponExtendedCode);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "EanJan_1D_SE955";
                    // The extra securityLevel argument at the end is the only difference from the
                    // 2D call.
                    result = Reader.engine1D_SE955.EanJan_1D_SE955(
                        this.Mode(isWrite), ref this.eanjan.enableEanJan8,
                        ref this.eanjan.enableEanJan13, ref this.eanjan.enableBooklandEan,
                        ref this.eanjan.enableAddons, ref this.eanjan.addonsRedundancy,
                        ref this.eanjan.enableEanJan8Extended, ref this.eanjan.uccCouponExtendedCode,
                        ref this.eanjan.securityLevel);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Reads or writes the UPC group. As with EAN/JAN, securityLevel is part of the 1D call
        /// only, and the other fourteen fields go to both engines in the same order.
        /// </summary>
        private string FunctionUPC(bool isWrite)
        {
            var result = 0;
            string name = null;
            switch (this._typeReader)
            {
                case ReaderType.ID_MOD_2D_44507:
                    name = "Upc_2D_4507";
                    result = Reader.engine2D_4507.Upc_2D_4507(
                        this.Mode(isWrite), ref this.upc.enableUpcA,
                        ref this.upc.enableUpcE, ref this.upc.enableUpcE1,
                        ref this.upc.enableAddons, ref this.upc.addonsRedundancy,
                        ref this.upc.transmitUpcACheckDigit, ref this.upc.transmitUpcECheckDigit,
                        ref this.upc.transmitUpcE1CheckDigit,
                        ref this.upc.preambleUpcA, ref this.upc.preambleUpcE,
                        ref this.upc.preambleUpcE1, ref this.upc.convertUpcEtoA,
                        ref this.upc.convertUpcE1toA, ref this.upc.uccCouponExtendedCode);
                    break;
                case ReaderType.ID_MOD_1D_955:
                    name = "Upc_1D_SE955";
                    // The 1D call appends securityLevel after uccCouponExtendedCode.
                    result = Reader.engine1D_SE955.Upc_1D_SE955(
                        this.Mode(isWrite), ref this.upc.enableUpcA,
                        ref this.upc.enableUpcE, ref this.upc.enableUpcE1,
                        ref this.upc.enableAddons, ref this.upc.addonsRedundancy,
                        ref this.upc.transmitUpcACheckDigit, ref this.upc.transmitUpcECheckDigit,
                        ref this.upc.transmitUpcE1CheckDigit,
                        ref this.upc.preambleUpcA, ref this.upc.preambleUpcE,
                        ref this.upc.preambleUpcE1, ref this.upc.convertUpcEtoA,
                        ref this.upc.convertUpcE1toA, ref this.upc.uccCouponExtendedCode,
                        ref this.upc.securityLevel);
                    break;
                default:
                    this.LogErrorUnknownReader();
                    break;
            }
            if (result == 0)
            {
                name = null;
            }
            return name;
        }

        /// <summary>
        /// Calls the 2D engine directly, whatever the reader type, and returns its raw result,
        /// where zero means failure. It has no name and no exception handling, so an exception
        /// passes to the caller's catch.
        /// </summary>
        private int FunctionMatrix2Of5(bool isWrite)
        {
            return Reader.engine2D_4507.Matrix2Of5_2D_4507(
                this.Mode(isWrite), ref this.matrix25.enable,
                ref this.matrix25.length1, ref this.matrix25.length2,
                ref this.matrix25.redundancy, ref this.matrix25.checkDigitVerification,
                ref this.matrix25.transmitCheckDigit);
        }

        /// <summary>
        /// Sends or reads all eight postal fields through the 2D engine only. Its raw result is
        /// returned, but CallReaderFunction does not log its failures; PostAllFunction can log
        /// them.
        /// </summary>
        private int FunctionPostalCode(bool isWrite)
        {
            return Reader.engine2D_4507.PostalCode_2D_4507(
                this.Mode(isWrite), ref this.postalCode.enableUSPostnet,
                ref this.postalCode.enableUSPlanet, ref this.postalCode.enableUKPostal,
                ref this.postalCode.transmitUKCheckDigit,
                ref this.postalCode.enableJapanPostal, ref this.postalCode.enableAustralianPostal,
                ref this.postalCode.enableDutchPostal, ref this.postalCode.transmitUSCheckDigit);
        }

        /// <summary>
        /// Calls the 2D engine for the three composite enables and the three mode flags.
        /// CallReaderFunction discards the return value.
        /// </summary>
        private int FunctionComposite(bool isWrite)
        {
            return Reader.engine2D_4507.Composite_2D_4507(
                this.Mode(isWrite), ref this.composite.enableCC_C,
                ref this.composite.enableCC_AB, ref this.composite.enableTLC39,
                ref this.composite.enableUpcMode, ref this.composite.enableBeepMode,
                ref this.composite.enableEmulationMode);
        }

        /// <summary>
        /// Group structs mirror the ref argument lists of the engine calls. Their int fields hold 1
        /// or 0 after BarcodeTypeEnable, and whatever the engine returns after a read.
        /// </summary>
        public struct Chinese2Of5
        {
            public int enable;
        }

        /// <summary>
        /// length1 and length2 default to 4 and 55 when loaded from the INI file.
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
        /// numberOfCheckDigits is loaded from the "checkdigitverification" INI key.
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
        /// One struct serves three barcode types, Code 128, GS1-128 and ISBT-128, which is why they
        /// share code128Ready.
        /// </summary>
        public struct Code128
        {
            public int enableCode128;
            public int enableGS1_128;
            public int enableISBT128;
            public int enableIsbtConcatenation;
            public int isbtConcatenationRedundancy;
        }

        /// <summary>
        /// Holds Code 39 and Trioptic Code 39 options together, because the engine configures them
        /// in one call.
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

        public struct Code93
        {
            public int enable;
            public int length1;
            public int length2;
        }

        /// <summary>
        /// enableCC_AB, enableCC_C and enableTLC39 are the fields BarcodeTypeEnable changes; the
        /// three mode flags are only read or written as a whole.
        /// </summary>
        public struct Composite
        {
            public int enableCC_C;
            public int enableCC_AB;
            public int enableTLC39;
            public int enableUpcMode;
            public int enableBeepMode;
            public int enableEmulationMode;
        }

        /// <summary>
        /// securityLevel is passed only to the 1D engine.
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
        /// The Expanded field is the one BarcodeTypeEnable changes for the GS1DatabarStacked type.
        /// </summary>
        public struct GS1_DataBar
        {
            public int enableGS1_DataBarOmnidirectional;
            public int enableGS1_DataBarLimited;
            public int enableGS1_DataBarExpanded;
            public int convertToUpcEan;
        }

        public struct Industrial2Of5
        {
            public int enable;
            public int length1;
            public int length2;
        }

        public struct Interleaved2Of5
        {
            public int enable;
            public int length1;
            public int length2;
            public int checkDigitVerification;
            public int transmitCheckDigit;
            public int convertToEAN13;
        }

        /// <summary>
        /// Used only through the 2D engine. The INI loader leaves it at its defaults.
        /// </summary>
        public struct Matrix25
        {
            public int enable;
            public int length1;
            public int length2;
            public int redundancy;
            public int checkDigitVerification;
            public int transmitCheckDigit;
        }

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
        /// Six enable flags map to six postal barcode types; the two transmit flags are changed
        /// only through engine reads or whole-struct copies.
        /// </summary>
        public struct PostalCode
        {
            public int enableUSPostnet;
            public int enableUSPlanet;
            public int enableUKPostal;
            public int transmitUKCheckDigit;
            public int enableJapanPostal;
            public int enableAustralianPostal;
            public int enableDutchPostal;
            public int transmitUSCheckDigit;
        }

        /// <summary>
        /// The field order matches the ref order of the 2D symbologies call and of the log lines
        /// that dump it. The inverse and mirror flags have no barcode type of their own.
        /// </summary>
        public struct Symbologies
        {
            public int enablePDF417;
            public int enableMicroPDF417;
            public int enableCode128Emulation;
            public int enableDataMatrix;
            public int enableDataMatrixInverse;
            public int decodeMirrorImage;
            public int enableMaxiCode;
            public int enableQRCode;
            public int enableQRCodeInverse;
            public int enableMicroQR;
            public int enableAztec;
            public int enableAztecInverse;
        }

        /// <summary>
        /// securityLevel is sent only by the 1D engine call; the other fields go to both engines.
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
        /// B copies are filled by BackUp and written back by Restore. They keep default values
        /// until BackUp runs.
        /// </summary>
        private Upc upcB = new Upc();
        private EanJan eanjanB = new EanJan();
        private Code39 code39B = new Code39();
        private Code93 code93B = new Code93();
        private Interleaved2Of5 interleaved2of5B = new Interleaved2Of5();
        private Industrial2Of5 industrial2of5B = new Industrial2Of5();
        private Chinese2Of5 chinese2of5B = new Chinese2Of5();
        private Codabar codabarB = new Codabar();
        private Msi msiB = new Msi();
        private Code128 code128B = new Code128();
        private Code11 code11B = new Code11();
        private GS1_DataBar gs1B = new GS1_DataBar();
        private Matrix25 matrix25B = new Matrix25();
        private PostalCode postalCodeB = new PostalCode();
        private Composite compositeB = new Composite();
        private Symbologies symbologiesB = new Symbologies();
        /// <summary>
        /// C copies are filled by LoadScannerSettings after its read pass and written back by
        /// ResetSettings.
        /// </summary>
        private Upc upcC = new Upc();
        private EanJan eanjanC = new EanJan();
        private Code39 code39C = new Code39();
        private Code93 code93C = new Code93();
        private Interleaved2Of5 interleaved2of5C = new Interleaved2Of5();
        private Industrial2Of5 industrial2of5C = new Industrial2Of5();
        private Chinese2Of5 chinese2of5C = new Chinese2Of5();
        private Codabar codabarC = new Codabar();
        private Msi msiC = new Msi();
        private Code128 code128C = new Code128();
        private Code11 code11C = new Code11();
        private GS1_DataBar gs1C = new GS1_DataBar();
        private Matrix25 matrix25C = new Matrix25();
        private PostalCode postalCodeC = new PostalCode();
        private Composite compositeC = new Composite();
        private Symbologies symbologiesC = new Symbologies();

        /// <summary>
        /// Shared per-group flags with two meanings. In the list passes they mean "already called
        /// in this pass"; after BarcodeTypeEnable they mean "changed, needs writing". Every pass
        /// starts with ResetReady.
        /// </summary>
        private bool upcReady;
        private bool eanReady;
        private bool code39Ready;
        private bool code128Ready;
        private bool gs1Ready;
        private bool postalReady;
        private bool compositeReady;
        private bool symbologiesReady;
        private bool chineseReady;
        private bool codabarReady;
        private bool code11Ready;
        private bool code93Ready;
        private bool industrialReady;
        private bool interleavedReady;
        private bool matrix25Ready;
        private bool msiReady;

        /// <summary>
        /// Set once in the constructor and used by every switch that picks an engine or a supported
        /// list.
        /// </summary>
        private ReaderType _typeReader;

        /// <summary>
        /// Holds the last type passed to BarcodeTypeEnable as text, for the exception and failure
        /// logs.
        /// </summary>
        private string BarcodeName = string.Empty;

        /// <summary>
        /// Working set that every engine call reads into or writes from by ref. All enable and load
        /// methods change these structs.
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
        private GS1_DataBar gs1 = new GS1_DataBar();
        private Matrix25 matrix25 = new Matrix25();
        private PostalCode postalCode = new PostalCode();
        private Composite composite = new Composite();
        private Symbologies symbologies = new Symbologies();

        /// <summary>
        /// Types the 1D reader supports. Each entry maps to one of twelve string-returning groups,
        /// so a pass over this list never reaches the 2D-only int-returning groups.
        /// </summary>
        private static BarcodeType[] SupportedBarcodes1D_955 = new BarcodeType[] { 
            BarcodeType.BookLandEAN,
            BarcodeType.Chinese25,
            BarcodeType.CodaBar,
            BarcodeType.Code11,
            BarcodeType.Code128,
            BarcodeType.Code39,
            BarcodeType.Code93,
            BarcodeType.Industrial2of5,
            BarcodeType.EAN13,
            BarcodeType.EAN8,
            BarcodeType.GS1_128,
            BarcodeType.GS1DatabarStacked,
            BarcodeType.GS1DatabarLimited,
            BarcodeType.GS1DatabarStackedOmnidirectional,
            BarcodeType.Interleaved25,
            BarcodeType.ISBT128,
            BarcodeType.MSI,
            BarcodeType.TriopticCode39,
            BarcodeType.UPCA,
            BarcodeType.UPCE,
            BarcodeType.UPCE1
        };

        /// <summary>
        /// Types the 2D reader supports. It adds postal, composite, Matrix 2 of 5 and 2D matrix
        /// types to the 1D set, and those go through the int-returning group functions.
        /// </summary>
        private static BarcodeType[] SupportedBarcodes2D_44507 = new BarcodeType[] { 
            BarcodeType.AustralianPostal,
            BarcodeType.AztecCode,
            BarcodeType.BookLandEAN,
            BarcodeType.Chinese25,
            BarcodeType.CodaBar,
            BarcodeType.Code11,
            BarcodeType.Code128,
            BarcodeType.Code39,
            BarcodeType.Code93,
            BarcodeType.CompositeAB,
            BarcodeType.CompositeC,
            BarcodeType.CompositeTLC39,
            BarcodeType.Datamatrix,
            BarcodeType.Industrial2of5,
            BarcodeType.DutchPostal,
            BarcodeType.EAN13,
            BarcodeType.EAN8,
            BarcodeType.GS1_128,
            BarcodeType.GS1DatabarStacked,
            BarcodeType.GS1DatabarLimited,
            BarcodeType.GS1DatabarStackedOmnidirectional,
            BarcodeType.Interleaved25,
            BarcodeType.ISBT128,
            BarcodeType.JapanesePostal,
            BarcodeType.Matrix2of5,
            BarcodeType.MaxiCode,
            BarcodeType.MicroPDF417,
            BarcodeType.MicroQRCode,
            BarcodeType.MSI,
            BarcodeType.PDF417,
            BarcodeType.QRCode,
            BarcodeType.TriopticCode39,
            BarcodeType.UKPostal,
            BarcodeType.UPCA,
            BarcodeType.UPCE,
            BarcodeType.UPCE1,
            BarcodeType.USPostnet,
            BarcodeType.PlanetCode
        };
    }
}
