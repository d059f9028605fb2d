/*
 * Reads and writes the built-in reader engine's barcode symbology settings one group at a time,
 * and can also load a full set of settings from an INI text file. The reader model is fetched
 * once, and every group routine switches on it to call the matching engine wrapper, passing each
 * struct field by ref so one routine serves both read and write. Each group call turns the reader
 * device on if it was off and turns it off again afterwards, while the bulk methods do this once
 * around a whole batch through a shared static flag. The Enable* helpers read a group, change
 * flags and write it back only when something differs.
 */
using System;
using System.IO;
using Alnotor.Common;
using Reader;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Every member is static, so the only shared state is _typeReader and _fDoNotControlScanner;
	/// all callers in the process see and change the same reader through them.
	/// </summary>
	public class CipherLab9200ScannerSettings
	{
		/// <summary>
		/// First argument of every engine call: GetX passes SYMBOLOGY_READ and returns the fields
		/// as the call left them, while SetX passes SYMBOLOGY_WRITE with the caller's values.
		/// </summary>
		private const int SYMBOLOGY_READ = 0x72;
		private const int SYMBOLOGY_WRITE = 0x77;

		/// <summary>
		/// The static constructor casts the result of ReaderEngineAPI.GetReaderType straight to
		/// this enum, so a value not listed here still becomes a ReaderType, and every switch sends
		/// it to its default branch.
		/// </summary>
		public enum ReaderType
		{
			ID_MOD_2D_4507 = 0x40,
			ID_MOD_1D_955 = 0x80,
			ID_MOD_2D_4500 = 0x200,
		}
	
		/// <summary>
		/// Assigned once in the static constructor and never changed afterwards; every switch in
		/// the class dispatches on it.
		/// </summary>
		private static ReaderType _typeReader;

		/// <summary>
		/// Enable flags hold 1 or 0 as produced by BoolToInt, and the other fields are passed to
		/// and from the engine unchanged. Values reach the engine by the order of ref arguments in
		/// each call, not by field order here; securityLevel is passed only in the ID_MOD_1D_955
		/// case, so on the 2D readers GetUpc leaves it at zero.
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
		/// securityLevel is passed only for ID_MOD_1D_955, and booklandIsbnFormat and enableIssnEan
		/// only for ID_MOD_2D_4500. Fields a reader's call does not take stay at zero after
		/// GetEanJan and are ignored by SetEanJan.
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
			public int booklandIsbnFormat;
			public int enableIssnEan;
		}

		/// <summary>
		/// All three reader types take these nine fields in the same order, so this group reads and
		/// writes identically on every supported model.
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

		public struct Interleaved2Of5
		{
			public int enable;
			public int length1;
			public int length2;
			public int checkDigitVerification;
			public int transmitCheckDigit;
			public int convertToEAN13;
		}

		public struct Industrial2Of5
		{
			public int enable;
			public int length1;
			public int length2;
		}

		public struct Chinese2Of5
		{
			public int enable;
		}

		public struct Codabar
		{
			public int enable;
			public int length1;
			public int length2;
			public int enableCLSI_Editing;
			public int enableNOTIS_Editing;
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
		/// The ID_MOD_1D_955 call takes only the first three fields, so on that reader the two ISBT
		/// concatenation fields are neither read nor written.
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
		/// LoadScannerSettings fills numberOfCheckDigits from the INI key "checkdigitverification";
		/// the engine calls receive it in the second ref position.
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
		/// Only the two 2D reader types handle this group. On ID_MOD_1D_955 the switch in
		/// _Symbologies2D falls to default and returns 1, so reads and writes are logged as failed.
		/// </summary>
		public struct Symbologies2D
		{
			public int enablePDF417;
			public int enableMicroPDF417;
			public int enableCode128Emulation;
			public int enableDataMatrix;
			public int dataMatrixInverse;
			public int decodeMirrorImage;
			public int enableMaxiCode;
			public int enableQRCode;
			public int enableQRCodeInverse;
			public int enableMicroQR;
			public int enableAztec;
			public int enableAztecInverse;
		}

		/// <summary>
		/// A class holding one struct per group. Because these are fields rather than properties,
		/// the loader can set members such as allSettings.upc.enableUpcA in place, but a struct
		/// copied out into a local is a separate value.
		/// </summary>
		public class SymbologiesAll
		{
			public Upc upc;
			public EanJan eanjan;
			public Code39 code39;
			public Code93 code93;
			public Interleaved2Of5 interleaved2of5;
			public Industrial2Of5 industrial2of5;
			public Chinese2Of5 chinese2of5;
			public Codabar codabar;
			public Msi msi;
			public Code128 code128;
			public Code11 code11;
			public Symbologies2D symbologies2d;

			/// <summary>
			/// These assignments give the same all-zero values the fields would have by default, so
			/// every member of a new instance starts at zero.
			/// </summary>
			public SymbologiesAll()
			{
				upc = new Upc();
				eanjan = new EanJan();
				code39 = new Code39();
				code93 = new Code93();
				interleaved2of5 = new Interleaved2Of5();
				industrial2of5 = new Industrial2Of5();
				chinese2of5 = new Chinese2Of5();
				codabar = new Codabar();
				msi = new Msi();
				code128 = new Code128();
				code11 = new Code11();
				symbologies2d = new Symbologies2D();
			}
		}

		/// <summary>
		/// Runs once before the first use of the class. If GetReaderType throws, the type
		/// initializer fails and every later use of the class throws TypeInitializationException.
		/// </summary>
		static CipherLab9200ScannerSettings()
		{
			int res = ReaderEngineAPI.GetReaderType();
			_typeReader = (ReaderType)res;
		}

		/// <summary>
		/// Checks the reader type before touching the file, so unsupported hardware yields null
		/// without reading it. Any exception from locating or parsing the file is caught, logged
		/// with the reader type and also turned into null, so callers must handle null. The
		/// settings are only returned, and nothing is written to the reader here.
		/// </summary>
		public static SymbologiesAll LoadScannerSettings()
		{
			try
			{
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_2D_4500:
					case ReaderType.ID_MOD_2D_4507:
					case ReaderType.ID_MOD_1D_955:
						return _LoadScannerSettings();
					default:
						Log.Write("Unknown reader type: " + (int)_typeReader);
						return null;
				}
			}
			catch (Exception ex)
			{
				Log.Write("LoadScannerSettings, Reader type = " + (int)_typeReader, ex);
				return null;
			}
		}

		/// <summary>
		/// Builds the whole settings object from the INI file section by section; the reader itself
		/// is never queried.
		/// </summary>
		private static SymbologiesAll _LoadScannerSettings()
		{
			IniFile ini = new IniFile();
			// The file is looked for first in the directory reported by
			// Helper.GetCurrentDirectory, then at the root-level path; the fallback path is not
			// checked for existence, and a failed read ends in null below.
			string pathToFile = Helper.GetCurrentDirectory();
			pathToFile = Path.Combine(pathToFile, "ReaderCfgINI.txt");
			if (!File.Exists(pathToFile))
				pathToFile = @"\ReaderCfgINI.txt";
			// A failed read returns null rather than a partly filled object.
			bool fFileRedFlag = ini.Read(pathToFile); // Reading settings file (INI file)
			if (!fFileRedFlag)
				return null;

			// Any member not assigned below keeps the zero given by the constructor, for example
			// eanjan.booklandIsbnFormat and eanjan.enableIssnEan.
			SymbologiesAll allSettings = new SymbologiesAll();

			// The UPC and EAN/JAN sections use the same key names for supplementals, redundancy,
			// coupon code and security level, but each is looked up in its own section, so upc and
			// eanjan can end up with different values.
			string strGroupName = "UPC 2D/1D_LR";
			allSettings.upc.enableUpcA = ini.GetValue(strGroupName, "enableupc_a", 1);
			allSettings.upc.enableUpcE = ini.GetValue(strGroupName, "enableupc_e", 1);
			allSettings.upc.enableUpcE1 = ini.GetValue(strGroupName, "enableupc_e1", 1);
			allSettings.upc.enableAddons = ini.GetValue(strGroupName, "upc_ean_jan_decodesupplementals", 0);
			allSettings.upc.addonsRedundancy = ini.GetValue(strGroupName, "upc_ean_jan_supplementalsredundancy", 7);
			allSettings.upc.transmitUpcACheckDigit = ini.GetValue(strGroupName, "transmitupc_acheckdigit", 1);
			allSettings.upc.transmitUpcECheckDigit = ini.GetValue(strGroupName, "transmitupc_echeckdigit", 1);
			allSettings.upc.transmitUpcE1CheckDigit = ini.GetValue(strGroupName, "transmitupc_e1checkdigit", 1);
			allSettings.upc.preambleUpcA = ini.GetValue(strGroupName, "preambleupc_a", 2);
			allSettings.upc.preambleUpcE = ini.GetValue(strGroupName, "preambleupc_e", 2);
			allSettings.upc.preambleUpcE1 = ini.GetValue(strGroupName, "preambleupc_e1", 2);
			allSettings.upc.convertUpcEtoA = ini.GetValue(strGroupName, "convertupc_etoa", 0);
			allSettings.upc.convertUpcE1toA = ini.GetValue(strGroupName, "convertupc_e1toa", 0);
			allSettings.upc.uccCouponExtendedCode = ini.GetValue(strGroupName, "ucccouponextendedcode", 0);
			allSettings.upc.securityLevel = ini.GetValue(strGroupName, "upceansecuritylevel", 0);

			strGroupName = "EAN,JAN 2D/1D_LR";
			allSettings.eanjan.enableEanJan8 = ini.GetValue(strGroupName, "enableean8_jan8", 1);
			allSettings.eanjan.enableEanJan13 = ini.GetValue(strGroupName, "enableean13_jan13", 1);
			allSettings.eanjan.enableBooklandEan = ini.GetValue(strGroupName, "enablebooklandean", 1);
			allSettings.eanjan.enableAddons = ini.GetValue(strGroupName, "upc_ean_jan_decodesupplementals", 0);
			allSettings.eanjan.addonsRedundancy = ini.GetValue(strGroupName, "upc_ean_jan_supplementalsredundancy", 7);
			allSettings.eanjan.enableEanJan8Extended = ini.GetValue(strGroupName, "ean8_jan8_extend", 0);
			allSettings.eanjan.uccCouponExtendedCode = ini.GetValue(strGroupName, "ucccouponextendedcode", 0);
			allSettings.eanjan.securityLevel = ini.GetValue(strGroupName, "upceansecuritylevel", 0);

			// Code39, Code93, the two 2 of 5 sections, Codabar, MSI and Code11 share generic keys
			// such as "enable", "length1" and "length2", so only the section name tells them
			// apart.
			strGroupName = "Code39 2D/1D_LR";
			allSettings.code39.enable = ini.GetValue(strGroupName, "enable", 1);
			allSettings.code39.enableTrioptic = ini.GetValue(strGroupName, "trioptic", 0);
			allSettings.code39.convertToCode32 = ini.GetValue(strGroupName, "code39tocode32", 0);
			allSettings.code39.prefixCode32 = ini.GetValue(strGroupName, "code32prefix", 0);
			allSettings.code39.checkDigitVerification = ini.GetValue(strGroupName, "checkdigitverification", 0);
			allSettings.code39.transmitCheckDigit = ini.GetValue(strGroupName, "transmitcheckdigit", 0);
			allSettings.code39.fullASCII = ini.GetValue(strGroupName, "fullascii", 0);
			allSettings.code39.length1 = ini.GetValue(strGroupName, "length1", 4);
			allSettings.code39.length2 = ini.GetValue(strGroupName, "length2", 55);

			strGroupName = "Code93 2D/1D_LR";
			allSettings.code93.enable = ini.GetValue(strGroupName, "enable", 1);
			allSettings.code93.length1 = ini.GetValue(strGroupName, "length1", 4);
			allSettings.code93.length2 = ini.GetValue(strGroupName, "length2", 55);

			strGroupName = "Interleaved25 2D/1D_LR";
			allSettings.interleaved2of5.enable = ini.GetValue(strGroupName, "enable", 1);
			allSettings.interleaved2of5.length1 = ini.GetValue(strGroupName, "length1", 4);
			allSettings.interleaved2of5.length2 = ini.GetValue(strGroupName, "length2", 55);
			allSettings.interleaved2of5.checkDigitVerification = ini.GetValue(strGroupName, "checkdigitverification", 0);
			allSettings.interleaved2of5.transmitCheckDigit = ini.GetValue(strGroupName, "transmitcheckdigit", 0);
			allSettings.interleaved2of5.convertToEAN13 = ini.GetValue(strGroupName, "converttoean13", 0);

			// The "Discrete25" section feeds the industrial2of5 struct.
			strGroupName = "Discrete25 2D/1D_LR";
			allSettings.industrial2of5.enable = ini.GetValue(strGroupName, "enable", 1);
			allSettings.industrial2of5.length1 = ini.GetValue(strGroupName, "length1", 4);
			allSettings.industrial2of5.length2 = ini.GetValue(strGroupName, "length2", 55);

			strGroupName = "Chinese 2 Of 5 2D/1D_LR";
			allSettings.chinese2of5.enable = ini.GetValue(strGroupName, "enable", 1);

			strGroupName = "Codabar 2D/1D_LR";
			allSettings.codabar.enable = ini.GetValue(strGroupName, "enable", 1);
			allSettings.codabar.length1 = ini.GetValue(strGroupName, "length1", 4);
			allSettings.codabar.length2 = ini.GetValue(strGroupName, "length2", 55);
			allSettings.codabar.enableCLSI_Editing = ini.GetValue(strGroupName, "clsiediting", 0);
			allSettings.codabar.enableNOTIS_Editing = ini.GetValue(strGroupName, "notisediting", 0);

			strGroupName = "MSI 2D/1D_LR";
			allSettings.msi.enable = ini.GetValue(strGroupName, "enable", 1);
			allSettings.msi.length1 = ini.GetValue(strGroupName, "length1", 4);
			allSettings.msi.length2 = ini.GetValue(strGroupName, "length2", 55);
			allSettings.msi.checkDigitVerification = ini.GetValue(strGroupName, "checkdigitverification", 0);
			allSettings.msi.transmitCheckDigit = ini.GetValue(strGroupName, "transmitcheckdigit", 0);
			allSettings.msi.checkDigitAlgorithm = ini.GetValue(strGroupName, "checkdigitalgorithm", 1);

			strGroupName = "Code128 2D/1D_LR";
			// The Code128 on/off flag comes from the generic key "enable" and lands in
			// enableCode128.
			allSettings.code128.enableCode128 = ini.GetValue(strGroupName, "enable", 1);
			allSettings.code128.enableGS1_128 = ini.GetValue(strGroupName, "uccean128", 1);
			allSettings.code128.enableISBT128 = ini.GetValue(strGroupName, "isbt128", 1);
			allSettings.code128.enableIsbtConcatenation = ini.GetValue(strGroupName, "enableisbtconcatenation", 0);
			allSettings.code128.isbtConcatenationRedundancy = ini.GetValue(strGroupName, "isbtconcatenationredundancy", 10);

			strGroupName = "Code11 2D/1D_LR";
			allSettings.code11.enable = ini.GetValue(strGroupName, "enable", 1);
			// numberOfCheckDigits is taken from the key "checkdigitverification".
			allSettings.code11.numberOfCheckDigits = ini.GetValue(strGroupName, "checkdigitverification", 0);
			allSettings.code11.transmitCheckDigit = ini.GetValue(strGroupName, "transmitcheckdigit", 0);
			allSettings.code11.length1 = ini.GetValue(strGroupName, "length1", 4);
			allSettings.code11.length2 = ini.GetValue(strGroupName, "length2", 55);

			// This section is read on every supported reader type, including ID_MOD_1D_955, whose
			// engine does not take the 2D group.
			strGroupName = "2D Symbologies";
			allSettings.symbologies2d.enablePDF417 = ini.GetValue(strGroupName, "pdf417", 1);
			allSettings.symbologies2d.enableMicroPDF417 = ini.GetValue(strGroupName, "micropdf417", 0);
			allSettings.symbologies2d.enableCode128Emulation = ini.GetValue(strGroupName, "code128emulation", 0);
			allSettings.symbologies2d.enableDataMatrix = ini.GetValue(strGroupName, "datamatrix", 1);
			allSettings.symbologies2d.dataMatrixInverse = ini.GetValue(strGroupName, "datamatrixinverse", 0);
			allSettings.symbologies2d.decodeMirrorImage = ini.GetValue(strGroupName, "decodemirrorimage", 0);
			allSettings.symbologies2d.enableMaxiCode = ini.GetValue(strGroupName, "maxicode", 1);
			allSettings.symbologies2d.enableQRCode = ini.GetValue(strGroupName, "qrcode", 1);
			allSettings.symbologies2d.enableQRCodeInverse = ini.GetValue(strGroupName, "qrcodeinverse", 0);
			allSettings.symbologies2d.enableMicroQR = ini.GetValue(strGroupName, "microqr", 1);
			// The Aztec keys are spelled "aztech" and "aztechinverse" in the file.
			allSettings.symbologies2d.enableAztec = ini.GetValue(strGroupName, "aztech", 1);
			allSettings.symbologies2d.enableAztecInverse = ini.GetValue(strGroupName, "aztechinverse", 0);

			return allSettings;
		}

		/// <summary>
		/// While true, EnableReader and DisableReader return at once. Only GetSymbologiesAll and
		/// SetSymbologiesAll set it, for the length of their batch, and both clear it in finally so
		/// an exception cannot leave it set.
		/// </summary>
		private static bool _fDoNotControlScanner = false;

		// Reusable code to focus/unfocus reader etc.

		private static void EnableReader()
		{
			// Lets the bulk methods keep the device on across all twelve group calls instead of
			// switching it per group.
			if (_fDoNotControlScanner)
				return;

			const int DEVICE_READER = 7;
			int active;
			active = ReaderEngineAPI.GetActiveDevice();
			// Switches the reader on only when no device is active (0); if some other non-zero
			// device is active, it is left as it is.
			if (active == 0)
				ReaderEngineAPI.SetActiveDevice(DEVICE_READER);
		}

		private static void DisableReader()
		{
			// Same early exit as EnableReader, so nested group calls inside a batch cannot turn
			// the device off.
			if (_fDoNotControlScanner)
				return;

			const int DEVICE_NONE = 0;
			int active;
			active = ReaderEngineAPI.GetActiveDevice();
			// Any non-zero active device is set to DEVICE_NONE, not only the one EnableReader
			// selected.
			if (active != 0)
				ReaderEngineAPI.SetActiveDevice(DEVICE_NONE);
		}

		// Enable / Disable symbologies

		public static void EnableEan8(bool fEnable)
		{
			// Read-modify-write: SetEanJan writes the whole struct, so reading it first keeps
			// every other EAN/JAN field as the reader has it. The early return skips the write and
			// its device toggling. On an unknown reader type GetEanJan returns all zeros, so
			// EnableEan8(false) returns here and EnableEan8(true) calls SetEanJan, which returns 1
			// and logs.
			int enable = BoolToInt(fEnable);
			EanJan symb = GetEanJan();
			if (symb.enableEanJan8 == enable)
				return;
			symb.enableEanJan8 = enable;
			SetEanJan(symb);
		}

		/// <summary>
		/// Same pattern as EnableEan8; only enableEanJan13 changes, and the rest of the group is
		/// written back as read.
		/// </summary>
		public static void EnableEan13(bool fEnable)
		{
			int enable = BoolToInt(fEnable);
			EanJan symb = GetEanJan();
			if (symb.enableEanJan13 == enable)
				return;
			symb.enableEanJan13 = enable;
			SetEanJan(symb);
		}

		/// <summary>
		/// On ID_MOD_1D_955 GetSymbologies2D fails and returns zeros, so EnableDataMatrix(false)
		/// returns early and EnableDataMatrix(true) reaches SetSymbologies2D, which fails and logs.
		/// </summary>
		public static void EnableDataMatrix(bool fEnable)
		{
			int enable = BoolToInt(fEnable);
			Symbologies2D symb = GetSymbologies2D();
			if (symb.enableDataMatrix == enable)
				return;
			symb.enableDataMatrix = enable;
			SetSymbologies2D(symb);
		}

		/// <summary>
		/// Same read-modify-write as EnableDataMatrix, changing only enablePDF417.
		/// </summary>
		public static void EnablePDF417(bool fEnable)
		{
			int enable = BoolToInt(fEnable);
			Symbologies2D symb = GetSymbologies2D();
			if (symb.enablePDF417 == enable)
				return;
			symb.enablePDF417 = enable;
			SetSymbologies2D(symb);
		}

		/// <summary>
		/// Same read-modify-write as EnableDataMatrix, changing only enableQRCode.
		/// </summary>
		public static void EnableQRCode(bool fEnable)
		{
			int enable = BoolToInt(fEnable);
			Symbologies2D symb = GetSymbologies2D();
			if (symb.enableQRCode == enable)
				return;
			symb.enableQRCode = enable;
			SetSymbologies2D(symb);
		}

		public static void EnableUpc(bool fEnable)
		{
			// The early return needs all three flags to match already. Example: A=1, E=1, E1=0
			// with fEnable true fails that test, so all three are set to 1 and written together.
			int enable = BoolToInt(fEnable);
			Upc symb = GetUpc();
			if (symb.enableUpcA == enable && symb.enableUpcE == enable && symb.enableUpcE1 == enable)
				return;
			symb.enableUpcA = enable;
			symb.enableUpcE = enable;
			symb.enableUpcE1 = enable;
			SetUpc(symb);
		}

		public static void EnableEanJan(bool fEnable)
		{
			// Only the EAN-8 and EAN-13 flags are switched; Bookland EAN and the other group
			// fields are written back as read.
			int enable = BoolToInt(fEnable);
			EanJan symb = GetEanJan();
			if (symb.enableEanJan8 == enable && symb.enableEanJan13 == enable)
				return;
			symb.enableEanJan8 = enable;
			symb.enableEanJan13 = enable;
			SetEanJan(symb);
		}

		public static void EnableCode39(bool fEnable)
		{
			// Only the single enable flag changes; lengths and check-digit options keep the values
			// read from the reader.
			int enable = BoolToInt(fEnable);
			Code39 symb = GetCode39();
			if (symb.enable == enable)
				return;
			symb.enable = enable;
			SetCode39(symb);
		}

		public static void EnableCode93(bool fEnable)
		{
			// Same pattern as EnableCode39 for the Code93 group.
			int enable = BoolToInt(fEnable);
			Code93 symb = GetCode93();
			if (symb.enable == enable)
				return;
			symb.enable = enable;
			SetCode93(symb);
		}

		public static void EnableInterleaved2Of5(bool fEnable)
		{
			// Same pattern as EnableCode39 for the Interleaved 2 of 5 group.
			int enable = BoolToInt(fEnable);
			Interleaved2Of5 symb = GetInterleaved2Of5();
			if (symb.enable == enable)
				return;
			symb.enable = enable;
			SetInterleaved2Of5(symb);
		}

		public static void EnableIndustrial2Of5(bool fEnable)
		{
			// Same pattern as EnableCode39 for the Industrial 2 of 5 group.
			int enable = BoolToInt(fEnable);
			Industrial2Of5 symb = GetIndustrial2Of5();
			if (symb.enable == enable)
				return;
			symb.enable = enable;
			SetIndustrial2Of5(symb);
		}

		public static void EnableChinese2Of5(bool fEnable)
		{
			// Same pattern as EnableCode39; this group has only the one field.
			int enable = BoolToInt(fEnable);
			Chinese2Of5 symb = GetChinese2Of5();
			if (symb.enable == enable)
				return;
			symb.enable = enable;
			SetChinese2Of5(symb);
		}

		public static void EnableCodabar(bool fEnable)
		{
			// Same pattern as EnableCode39 for the Codabar group.
			int enable = BoolToInt(fEnable);
			Codabar symb = GetCodabar();
			if (symb.enable == enable)
				return;
			symb.enable = enable;
			SetCodabar(symb);
		}

		public static void EnableMsi(bool fEnable)
		{
			// Same pattern as EnableCode39 for the MSI group.
			int enable = BoolToInt(fEnable);
			Msi symb = GetMsi();
			if (symb.enable == enable)
				return;
			symb.enable = enable;
			SetMsi(symb);
		}

		public static void EnableCode128(bool fEnable)
		{
			// Only enableCode128 changes; enableGS1_128 and enableISBT128 keep the values read, so
			// this can leave those variants on.
			int enable = BoolToInt(fEnable);
			Code128 symb = GetCode128();
			if (symb.enableCode128 == enable)
				return;
			symb.enableCode128 = enable;
			SetCode128(symb);
		}

		public static void EnableCode11(bool fEnable)
		{
			// Same pattern as EnableCode39 for the Code11 group.
			int enable = BoolToInt(fEnable);
			Code11 symb = GetCode11();
			if (symb.enable == enable)
				return;
			symb.enable = enable;
			SetCode11(symb);
		}

		public static void EnableSymbologies2D(bool fEnable)
		{
			// Only PDF417, DataMatrix and QR Code are switched together. MicroPDF417, MaxiCode,
			// MicroQR, Aztec and the inverse and mirror options are written back as read.
			int enable = BoolToInt(fEnable);
			Symbologies2D symb = GetSymbologies2D();
			if (symb.enablePDF417 == enable && symb.enableDataMatrix == enable && symb.enableQRCode == enable)
				return;
			symb.enablePDF417 = enable;
			symb.enableDataMatrix = enable;
			symb.enableQRCode = enable;
			SetSymbologies2D(symb);
		}

		private static int BoolToInt(bool f)
		{
			// Produces the 1 or 0 that all the enable comparisons above test against.
			return (f) ? 1 : 0;
		}

		// Do the actual job with symbologies

		public static Upc GetUpc()
		{
			// The struct starts zeroed and is filled by the engine through the ref fields. On
			// failure the error is logged and the struct is still returned, so a caller cannot
			// tell failed zeros from real ones.
			Upc upc = new Upc();
			int nErrorCode = _Upc(ref upc, SYMBOLOGY_READ);
			// Only a return of exactly 1 is logged; any other value, including other non-zero
			// codes, passes silently.
			if (nErrorCode == 1)
				Log.Write("GetUpc failed: " + ReaderEngineAPI.GetErrorCode());
			return upc;
		}

		public static void SetUpc(Upc upc)
		{
			// The parameter is a copy, so anything the engine writes back through the ref fields
			// in _Upc does not reach the caller's struct.
			int nErrorCode = _Upc(ref upc, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetUpc failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Upc(ref Upc upc, int nAction)
		{
			// The device state is captured before EnableReader so the finally block restores it: a
			// reader that was off is switched off again, and one that was already on stays on. The
			// finally also runs if the engine call throws.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						// The 1D call takes fifteen ref fields, including securityLevel; the two
						// 2D calls below take the first fourteen.
						int ret = engine1D_SE955.Upc_1D_SE955(nAction,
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
						return ret;
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Upc_2D_4507(nAction,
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
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Upc_2D_SE4500(nAction,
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
					default:
						// An unrecognized reader type returns 1, which the callers log as a
						// failure.
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static EanJan GetEanJan()
		{
			EanJan eanjan = new EanJan();
			// Same flow as GetUpc: a zeroed struct filled through ref, logged on a return of 1,
			// returned either way.
			int nErrorCode = _EanJan(ref eanjan, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetEanJan failed: " + ReaderEngineAPI.GetErrorCode());
			return eanjan;
		}

		public static void SetEanJan(EanJan eanjan)
		{
			// Works on a copy, like SetUpc; the caller's struct is not changed.
			int nErrorCode = _EanJan(ref eanjan, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetEanJan failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _EanJan(ref EanJan eanjan, int nAction)
		{
			// Same device capture and restore as in _Upc.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						// The three readers take different tails of the group: the 1D call ends
						// with securityLevel, the 4507 call stops at uccCouponExtendedCode, and
						// the 4500 call adds booklandIsbnFormat and enableIssnEan.
						return engine1D_SE955.EanJan_1D_SE955(nAction,
							ref eanjan.enableEanJan8,
							ref eanjan.enableEanJan13,
							ref eanjan.enableBooklandEan,
							ref eanjan.enableAddons,
							ref eanjan.addonsRedundancy,
							ref eanjan.enableEanJan8Extended,
							ref eanjan.uccCouponExtendedCode,
							ref eanjan.securityLevel);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.EanJan_2D_4507(nAction,
							ref eanjan.enableEanJan8,
							ref eanjan.enableEanJan13,
							ref eanjan.enableBooklandEan,
							ref eanjan.enableAddons,
							ref eanjan.addonsRedundancy,
							ref eanjan.enableEanJan8Extended,
							ref eanjan.uccCouponExtendedCode);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.EanJan_2D_SE4500(nAction,
							ref eanjan.enableEanJan8,
							ref eanjan.enableEanJan13,
							ref eanjan.enableBooklandEan,
							ref eanjan.enableAddons,
							ref eanjan.addonsRedundancy,
							ref eanjan.enableEanJan8Extended,
							ref eanjan.uccCouponExtendedCode,
							ref eanjan.booklandIsbnFormat,
							ref eanjan.enableIssnEan);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Code39 GetCode39()
		{
			Code39 code39 = new Code39();
			// Same read flow as GetUpc, for the nine Code39 fields.
			int nErrorCode = _Code39(ref code39, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetCode39 failed: " + ReaderEngineAPI.GetErrorCode());
			return code39;
		}

		public static void SetCode39(Code39 code39)
		{
			int nErrorCode = _Code39(ref code39, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetCode39 failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Code39(ref Code39 code39, int nAction)
		{
			// Same device capture and restore as in _Upc; all three branches pass identical
			// arguments.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Code39_1D_SE955(nAction,
							ref code39.enable,
							ref code39.enableTrioptic,
							ref code39.convertToCode32,
							ref code39.prefixCode32,
							ref code39.checkDigitVerification,
							ref code39.transmitCheckDigit,
							ref code39.fullASCII,
							ref code39.length1,
							ref code39.length2);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Code39_2D_4507(nAction,
							ref code39.enable,
							ref code39.enableTrioptic,
							ref code39.convertToCode32,
							ref code39.prefixCode32,
							ref code39.checkDigitVerification,
							ref code39.transmitCheckDigit,
							ref code39.fullASCII,
							ref code39.length1,
							ref code39.length2);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Code39_2D_SE4500(nAction,
							ref code39.enable,
							ref code39.enableTrioptic,
							ref code39.convertToCode32,
							ref code39.prefixCode32,
							ref code39.checkDigitVerification,
							ref code39.transmitCheckDigit,
							ref code39.fullASCII,
							ref code39.length1,
							ref code39.length2);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Code93 GetCode93()
		{
			Code93 code93 = new Code93();
			// Same read flow as GetUpc for the three Code93 fields.
			int nErrorCode = _Code93(ref code93, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetCode93 failed: " + ReaderEngineAPI.GetErrorCode());
			return code93;
		}

		public static void SetCode93(Code93 code93)
		{
			int nErrorCode = _Code93(ref code93, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetCode93 failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Code93(ref Code93 code93, int nAction)
		{
			// Same device capture and restore as in _Upc; every reader takes enable and both
			// lengths.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Code93_1D_SE955(nAction,
							ref code93.enable,
							ref code93.length1,
							ref code93.length2);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Code93_2D_4507(nAction,
							ref code93.enable,
							ref code93.length1,
							ref code93.length2);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Code93_2D_SE4500(nAction,
							ref code93.enable,
							ref code93.length1,
							ref code93.length2);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Interleaved2Of5 GetInterleaved2Of5()
		{
			Interleaved2Of5 interleaved2of5 = new Interleaved2Of5();
			// Same read flow as GetUpc for the Interleaved 2 of 5 group.
			int nErrorCode = _Interleaved2Of5(ref interleaved2of5, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetInterleaved2Of5 failed: " + ReaderEngineAPI.GetErrorCode());
			return interleaved2of5;
		}

		public static void SetInterleaved2Of5(Interleaved2Of5 interleaved2of5)
		{
			int nErrorCode = _Interleaved2Of5(ref interleaved2of5, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetInterleaved2Of5 failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Interleaved2Of5(ref Interleaved2Of5 interleaved2of5, int nAction)
		{
			// Same device capture and restore as in _Upc; all three readers take the same six
			// fields.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Interleaved2Of5_1D_SE955(nAction,
							ref interleaved2of5.enable,
							ref interleaved2of5.length1,
							ref interleaved2of5.length2,
							ref interleaved2of5.checkDigitVerification,
							ref interleaved2of5.transmitCheckDigit,
							ref interleaved2of5.convertToEAN13);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Interleaved2Of5_2D_4507(nAction,
							ref interleaved2of5.enable,
							ref interleaved2of5.length1,
							ref interleaved2of5.length2,
							ref interleaved2of5.checkDigitVerification,
							ref interleaved2of5.transmitCheckDigit,
							ref interleaved2of5.convertToEAN13);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Interleaved2Of5_2D_SE4500(nAction,
							ref interleaved2of5.enable,
							ref interleaved2of5.length1,
							ref interleaved2of5.length2,
							ref interleaved2of5.checkDigitVerification,
							ref interleaved2of5.transmitCheckDigit,
							ref interleaved2of5.convertToEAN13);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Industrial2Of5 GetIndustrial2Of5()
		{
			Industrial2Of5 industrial2of5 = new Industrial2Of5();
			// Same read flow as GetUpc for the Industrial 2 of 5 group.
			int nErrorCode = _Industrial2Of5(ref industrial2of5, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetIndustrial2Of5 failed: " + ReaderEngineAPI.GetErrorCode());
			return industrial2of5;
		}

		public static void SetIndustrial2Of5(Industrial2Of5 industrial2of5)
		{
			int nErrorCode = _Industrial2Of5(ref industrial2of5, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetIndustrial2Of5 failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Industrial2Of5(ref Industrial2Of5 industrial2of5, int nAction)
		{
			// Same device capture and restore as in _Upc; all three readers take enable and both
			// lengths.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Industrial2Of5_1D_SE955(nAction,
							ref industrial2of5.enable,
							ref industrial2of5.length1,
							ref industrial2of5.length2);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Industrial2Of5_2D_4507(nAction,
							ref industrial2of5.enable,
							ref industrial2of5.length1,
							ref industrial2of5.length2);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Industrial2Of5_2D_SE4500(nAction,
							ref industrial2of5.enable,
							ref industrial2of5.length1,
							ref industrial2of5.length2);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Chinese2Of5 GetChinese2Of5()
		{
			Chinese2Of5 chinese2of5 = new Chinese2Of5();
			// Same read flow as GetUpc for the single Chinese 2 of 5 flag.
			int nErrorCode = _Chinese2Of5(ref chinese2of5, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetChinese2Of5 failed: " + ReaderEngineAPI.GetErrorCode());
			return chinese2of5;
		}

		public static void SetChinese2Of5(Chinese2Of5 chinese2of5)
		{
			int nErrorCode = _Chinese2Of5(ref chinese2of5, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetChinese2Of5 failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Chinese2Of5(ref Chinese2Of5 chinese2of5, int nAction)
		{
			// Same device capture and restore as in _Upc; only the one flag is passed.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Chinese2Of5_1D_SE955(nAction,
							ref chinese2of5.enable);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Chinese2Of5_2D_4507(nAction,
							ref chinese2of5.enable);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Chinese2Of5_2D_SE4500(nAction,
							ref chinese2of5.enable);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Codabar GetCodabar()
		{
			Codabar codabar = new Codabar();
			// Same read flow as GetUpc for the Codabar group.
			int nErrorCode = _Codabar(ref codabar, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetCodabar failed: " + ReaderEngineAPI.GetErrorCode());
			return codabar;
		}

		public static void SetCodabar(Codabar codabar)
		{
			int nErrorCode = _Codabar(ref codabar, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetCodabar failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Codabar(ref Codabar codabar, int nAction)
		{
			// Same device capture and restore as in _Upc; all three readers take the same five
			// fields, including the CLSI and NOTIS flags.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Codabar_1D_SE955(nAction,
							ref codabar.enable,
							ref codabar.length1,
							ref codabar.length2,
							ref codabar.enableCLSI_Editing,
							ref codabar.enableNOTIS_Editing);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Codabar_2D_4507(nAction,
							ref codabar.enable,
							ref codabar.length1,
							ref codabar.length2,
							ref codabar.enableCLSI_Editing,
							ref codabar.enableNOTIS_Editing);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Codabar_2D_SE4500(nAction,
							ref codabar.enable,
							ref codabar.length1,
							ref codabar.length2,
							ref codabar.enableCLSI_Editing,
							ref codabar.enableNOTIS_Editing);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Msi GetMsi()
		{
			Msi msi = new Msi();
			// Same read flow as GetUpc for the MSI group.
			int nErrorCode = _Msi(ref msi, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetMsi failed: " + ReaderEngineAPI.GetErrorCode());
			return msi;
		}

		public static void SetMsi(Msi msi)
		{
			int nErrorCode = _Msi(ref msi, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetMsi failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Msi(ref Msi msi, int nAction)
		{
			// Same device capture and restore as in _Upc; all three readers take the same six
			// fields, including checkDigitAlgorithm.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Msi_1D_SE955(nAction,
							ref msi.enable,
							ref msi.length1,
							ref msi.length2,
							ref msi.checkDigitVerification,
							ref msi.transmitCheckDigit,
							ref msi.checkDigitAlgorithm);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Msi_2D_4507(nAction,
							ref msi.enable,
							ref msi.length1,
							ref msi.length2,
							ref msi.checkDigitVerification,
							ref msi.transmitCheckDigit,
							ref msi.checkDigitAlgorithm);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Msi_2D_SE4500(nAction,
							ref msi.enable,
							ref msi.length1,
							ref msi.length2,
							ref msi.checkDigitVerification,
							ref msi.transmitCheckDigit,
							ref msi.checkDigitAlgorithm);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Code128 GetCode128()
		{
			Code128 code128 = new Code128();
			// Same read flow as GetUpc; on ID_MOD_1D_955 the two concatenation fields come back as
			// zero.
			int nErrorCode = _Code128(ref code128, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetCode128 failed: " + ReaderEngineAPI.GetErrorCode());
			return code128;
		}

		public static void SetCode128(Code128 code128)
		{
			int nErrorCode = _Code128(ref code128, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetCode128 failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Code128(ref Code128 code128, int nAction)
		{
			// Same device capture and restore as in _Upc. The 1D call takes three fields, and the
			// 2D calls add the two ISBT concatenation fields.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Code128_1D_SE955(nAction,
							ref code128.enableCode128,
							ref code128.enableGS1_128,
							ref code128.enableISBT128);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Code128_2D_4507(nAction,
							ref code128.enableCode128,
							ref code128.enableGS1_128,
							ref code128.enableISBT128,
							ref code128.enableIsbtConcatenation,
							ref code128.isbtConcatenationRedundancy);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Code128_2D_SE4500(nAction,
							ref code128.enableCode128,
							ref code128.enableGS1_128,
							ref code128.enableISBT128,
							ref code128.enableIsbtConcatenation,
							ref code128.isbtConcatenationRedundancy);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Code11 GetCode11()
		{
			Code11 code11 = new Code11();
			// Same read flow as GetUpc for the Code11 group.
			int nErrorCode = _Code11(ref code11, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetCode11 failed: " + ReaderEngineAPI.GetErrorCode());
			return code11;
		}

		public static void SetCode11(Code11 code11)
		{
			int nErrorCode = _Code11(ref code11, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetCode11 failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Code11(ref Code11 code11, int nAction)
		{
			// Same device capture and restore as in _Upc; all three readers take the same five
			// fields.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_1D_955:
						return engine1D_SE955.Code11_1D_SE955(nAction,
							ref code11.enable,
							ref code11.numberOfCheckDigits,
							ref code11.transmitCheckDigit,
							ref code11.length1,
							ref code11.length2);
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Code11_2D_4507(nAction,
							ref code11.enable,
							ref code11.numberOfCheckDigits,
							ref code11.transmitCheckDigit,
							ref code11.length1,
							ref code11.length2);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Code11_2D_SE4500(nAction,
							ref code11.enable,
							ref code11.numberOfCheckDigits,
							ref code11.transmitCheckDigit,
							ref code11.length1,
							ref code11.length2);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static Symbologies2D GetSymbologies2D()
		{
			Symbologies2D sym2d = new Symbologies2D();
			// On ID_MOD_1D_955 this always logs a failure and returns all zeros, since
			// _Symbologies2D has no 1D branch.
			int nErrorCode = _Symbologies2D(ref sym2d, SYMBOLOGY_READ);
			if (nErrorCode == 1)
				Log.Write("GetSymbologies2D failed: " + ReaderEngineAPI.GetErrorCode());
			return sym2d;
		}

		public static void SetSymbologies2D(Symbologies2D sym2d)
		{
			int nErrorCode = _Symbologies2D(ref sym2d, SYMBOLOGY_WRITE);
			if (nErrorCode == 1)
				Log.Write("SetSymbologies2D failed: " + ReaderEngineAPI.GetErrorCode());
		}

		private static int _Symbologies2D(ref Symbologies2D sym2d, int nAction)
		{
			// Same device capture and restore as in _Upc. Only the two 2D readers have a branch,
			// so every other type, ID_MOD_1D_955 included, returns 1.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				switch (_typeReader)
				{
					case ReaderType.ID_MOD_2D_4507:
						return engine2D_4507.Symbologies_2D_4507(nAction,
							ref sym2d.enablePDF417,
							ref sym2d.enableMicroPDF417,
							ref sym2d.enableCode128Emulation,
							ref sym2d.enableDataMatrix,
							ref sym2d.dataMatrixInverse,
							ref sym2d.decodeMirrorImage,
							ref sym2d.enableMaxiCode,
							ref sym2d.enableQRCode,
							ref sym2d.enableQRCodeInverse,
							ref sym2d.enableMicroQR,
							ref sym2d.enableAztec,
							ref sym2d.enableAztecInverse);
					case ReaderType.ID_MOD_2D_4500:
						return engine2D_4500.Symbologies_2D_SE4500(nAction,
							ref sym2d.enablePDF417,
							ref sym2d.enableMicroPDF417,
							ref sym2d.enableCode128Emulation,
							ref sym2d.enableDataMatrix,
							ref sym2d.dataMatrixInverse,
							ref sym2d.decodeMirrorImage,
							ref sym2d.enableMaxiCode,
							ref sym2d.enableQRCode,
							ref sym2d.enableQRCodeInverse,
							ref sym2d.enableMicroQR,
							ref sym2d.enableAztec,
							ref sym2d.enableAztecInverse);
					default:
						return 1;
				}
			}
			finally
			{
				if (isInactive)
					DisableReader();
			}
		}

		public static SymbologiesAll GetSymbologiesAll()
		{
			SymbologiesAll symbologiesAll = new SymbologiesAll();
			// The device state is captured once for the whole batch, so the twelve reads below run
			// with the reader on and without switching it per group.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				// EnableReader must run before the flag is set, since with the flag already true
				// it would return without switching the reader on.
				EnableReader();
				_fDoNotControlScanner = true;
				// Each GetX still logs its own failure and returns its struct, so one failed group
				// does not stop the rest; on ID_MOD_1D_955 the 2D group comes back as zeros.
				symbologiesAll.upc = GetUpc();
				symbologiesAll.eanjan = GetEanJan();
				symbologiesAll.code39 = GetCode39();
				symbologiesAll.code93 = GetCode93();
				symbologiesAll.interleaved2of5 = GetInterleaved2Of5();
				symbologiesAll.industrial2of5 = GetIndustrial2Of5();
				symbologiesAll.chinese2of5 = GetChinese2Of5();
				symbologiesAll.codabar = GetCodabar();
				symbologiesAll.msi = GetMsi();
				symbologiesAll.code128 = GetCode128();
				symbologiesAll.code11 = GetCode11();
				symbologiesAll.symbologies2d = GetSymbologies2D();
			}
			finally
			{
				// The flag is cleared before DisableReader, which would otherwise return early and
				// leave the reader on.
				_fDoNotControlScanner = false;

				if (isInactive)
					DisableReader();
			}
			return symbologiesAll;
		}

		public static void SetSymbologiesAll(SymbologiesAll symbologiesAll)
		{
			// Mirror of GetSymbologiesAll: one device capture and one enable around all twelve
			// writes, in the same order.
			bool isInactive = ReaderEngineAPI.GetActiveDevice() == 0;
			try
			{
				EnableReader();
				_fDoNotControlScanner = true;
				// Groups are written one after another, and a failure in one is only logged, so
				// the reader can end up with some groups applied and others not. An exception from
				// an engine call skips the remaining groups, but the finally block still runs.
				SetUpc(symbologiesAll.upc);
				SetEanJan(symbologiesAll.eanjan);
				SetCode39(symbologiesAll.code39);
				SetCode93(symbologiesAll.code93);
				SetInterleaved2Of5(symbologiesAll.interleaved2of5);
				SetIndustrial2Of5(symbologiesAll.industrial2of5);
				SetChinese2Of5(symbologiesAll.chinese2of5);
				SetCodabar(symbologiesAll.codabar);
				SetMsi(symbologiesAll.msi);
				SetCode128(symbologiesAll.code128);
				SetCode11(symbologiesAll.code11);
				SetSymbologies2D(symbologiesAll.symbologies2d);
			}
			finally
			{
				// Cleared before DisableReader for the same reason as in GetSymbologiesAll.
				_fDoNotControlScanner = false;

				if (isInactive)
					DisableReader();
			}
		}

		public static void DisableAll()
		{
			// These calls are not wrapped in the batch flag, so each helper's GetX and any SetX
			// switch the reader on and off on their own. Fields these helpers leave alone, such as
			// Bookland EAN, GS1-128, ISBT-128 and the other 2D symbologies, keep their current
			// values.
			EnableUpc(false);
			EnableEanJan(false);
			EnableCode39(false);
			EnableCode93(false);
			EnableInterleaved2Of5(false);
			EnableIndustrial2Of5(false);
			EnableChinese2Of5(false);
			EnableCodabar(false);
			EnableMsi(false);
			EnableCode128(false);
			EnableCode11(false);
			EnableSymbologies2D(false);
		}
	}
}
