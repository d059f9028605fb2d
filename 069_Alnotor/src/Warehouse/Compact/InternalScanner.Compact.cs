/*
 * Wraps a datalogic GenericScanner as a BarcodeScanner. The constructor initialises the device
 * with scanning disabled, hooks the good-read event, optionally loads configuration.xml from the
 * current directory, and clears keyboard emulation and the preamble and postamble strings. It also
 * saves the current enabled symbologies into a static default set. TurnOn and TurnOff switch the
 * device under a static lock, and each good read turns the scanner off before trimming the text
 * and passing it to OnScan. Symbology calls first go through CommonBarcodeTypeToDeviceBarcodeType,
 * which maps a common BarcodeType to a device parameter id chosen by engine type; a result of 0
 * means no mapping, which is logged and skipped.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Alnotor.Barcoding;
using Alnotor.Common;
using datalogic.pdc;
#pragma warning disable 0618
namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Works one read at a time: after a good read the device stays off until TurnOn is called
	/// again.
	/// </summary>
	internal class InternalScanner : BarcodeScanner
	{
		/// <summary>
		/// Static, so TurnOn and TurnOff are serialised across every instance, not only within this
		/// one.
		/// </summary>
		static object _lock = new object();
		/// <summary>
		/// Per-instance lock held while symbology parameters are read or written in backup,
		/// restore, enable and disable.
		/// </summary>
		private object lockObj = new object();
		/// <summary>
		/// Reads the device's own ScannerEnabled flag rather than the isTurnedOn field, and reports
		/// false when there is no scanner object.
		/// </summary>
		public override bool IsTurnedOn { get { return _scanner == null ? false : _scanner.ScannerEnabled; } }

		private datalogic.datacapture.GenericScanner _scanner;
        /// <summary>
        /// Guard for TurnOn and TurnOff so that repeated calls do not rewrite ScannerEnabled; the
        /// good-read handler clears it through TurnOff.
        /// </summary>
        private bool isTurnedOn;
        /// <summary>
        /// Cache of the last engine type returned by ReaderType, refreshed on every access while
        /// _scanner is set.
        /// </summary>
        private ReaderTypeProductionID readerType;

		/// <summary>
		/// Compared with the device's barcode identifier in the good-read handler; only a read with
		/// this identifier is reported as Ean128.
		/// </summary>
		private const int Ean128Identifier = 2050;

		/// <summary>
		/// Process-wide cache for FirmwareVersion: 1.0 stays in use until a version string parses,
		/// and a failed read is retried on the next access.
		/// </summary>
		static float firmwareVersion = 1.0f;
		static bool readedFirmware = false;

		public InternalScanner()
			: base()
		{
			_scanner = new datalogic.datacapture.GenericScanner();

			// A failed Init is only logged; construction continues and the later device calls
			// below still run.
			if (!_scanner.Init())
				Log.Write("InternalScanner::Init error");

			// Starts disabled so that nothing is read before TurnOn, which matches the initial
			// false value of isTurnedOn.
			_scanner.ScannerEnabled = false;

			// Hooked here, before any TurnOn can enable the engine, so that every good read
			// reaches OnScan.
			_scanner.GoodReadEvent += new datalogic.datacapture.ScannerEngine.LaserEventHandler(_scanner_GoodReadEvent);

			string curDir = Helper.GetCurrentDirectory();
			string configurationFile = Path.Combine(curDir, "configuration.xml");

			// A missing or empty file leaves the device's current configuration as it is.
			if (File.Exists(configurationFile))
			{
				string configuration = null;

				using (StreamReader reader = new StreamReader(configurationFile))
				{
					configuration = reader.ReadToEnd();
				}

				if (!string.IsNullOrEmpty(configuration))
				{
					// The design-time flag is set before the XML is assigned, and the whole file
					// text is passed unchanged.
					_scanner.ApplyDesignTimeConfiguration = true;
					_scanner.Configuration = configuration;
				}
			}
		
#region  Scanner Settings
            
			// Each setting is tried in order; a false return is logged and the next one is still
			// tried, while an exception skips the rest of the block.
			try
			{
                if (!_scanner.EnableKeyboarEmulation(false))
                    Log.Write("Disable keyboard emulation failed");

                if (!_scanner.SetPreambleString(""))
                    Log.Write("Set preamble failed");
                
				if (!_scanner.SetPostambleString(""))
					Log.Write("Set postamble failed");
			}
			catch(Exception ex)
			{
				Log.Write("Set scanner parameters", ex);
			}
#endregion

			// The getter never returns null, so only the count decides: the first instance that
			// finds the shared set empty fills it, and later instances keep those defaults. If the
			// engine type is unknown, nothing is captured and the next instance tries again.
			var defaultSymList = DefaultSymbologySettings;
			if (defaultSymList != null && defaultSymList.Count == 0)
			{
				// BackupSymbologies clears and refills this same dictionary object, so the
				// assignment that follows keeps the same reference.
				BackupSymbologies(ref defaultSymList);
				DefaultSymbologySettings = defaultSymList;
			}
			// Reading the property here also fills the static firmware cache used later by the
			// Han_Sin mapping.
			Log.Write("FirmWareVersion: " + FirmwareVersion);
		}

		/// <summary>
		/// Idempotent: a second call while the scanner is already on returns without touching the
		/// device.
		/// </summary>
		public override void TurnOn()
		{
			lock (_lock) 
			{
				if (_scanner == null) return;

				if (isTurnedOn)
					return;

				isTurnedOn = true;

                _scanner.ScannerEnabled = true;
			}
		}

		/// <summary>
		/// Also called by the good-read handler; after that, an explicit TurnOff finds isTurnedOn
		/// false and does nothing.
		/// </summary>
		public override void TurnOff()
		{
			lock (_lock) 
			{
				if (_scanner == null) return;

				if (!isTurnedOn)
					return;

				isTurnedOn = false;

                _scanner.ScannerEnabled = false;
			}
		}


		/// <summary>
		/// Deinitialises the device driver, then runs the base class cleanup.
		/// </summary>
		public override void Dispose()
		{
			if (_scanner != null)
				_scanner.DeInit();

			base.Dispose();
		}

		/// <summary>
		/// Turning off first means one trigger yields one scan, and a fresh TurnOn is needed before
		/// the next one.
		/// </summary>
		void _scanner_GoodReadEvent(datalogic.datacapture.ScannerEngine sender)
		{
			TurnOff();

			var text = sender.BarcodeDataAsText;
			// Only carriage returns and line feeds are removed, from both ends, and other
			// whitespace stays; for example "12345\r\n" becomes "12345".
			string barcode = text.Trim(new char[2] { (char)13, (char)10 });

			// Every read whose identifier is not the Ean128 one is reported with this cast value
			// of -1.
			var bct = (BarcodeType)(-1);

			var dbt = sender.BarcodeTypeAsIdentifier;
			if ((int)dbt == Ean128Identifier)
				bct = BarcodeType.Ean128;

			// OnScan runs after the device is already disabled, so a handler that calls TurnOn
			// arms it again.
			OnScan(barcode, bct);
		}

		/// <summary>
		/// Queries the engine on every access and caches the answer; without a scanner it returns
		/// the last cached value, or the enum default if none was read.
		/// </summary>
		public ReaderTypeProductionID ReaderType { get {
		    if (_scanner != null) readerType = _scanner.GetCurrentReaderType();
		    return readerType; } }
        
		/// <summary>
		/// Parses the first four characters of the image version string as a float; for example, a
		/// string starting "1.05" gives 1.05, which passes the 1.01 Han_Sin threshold. A string
		/// that is too short or not numeric throws inside the try, is logged, and leaves 1.0 in
		/// place with the cache still unset.
		/// </summary>
		private static float FirmwareVersion
		{
			get
			{
				if (!readedFirmware)
				{
					// A new device object is created on each access until a version has been read
					// successfully.
					datalogic.device.Device device = new datalogic.device.Device();
					string version = string.Empty;
					if (device.GetWinImageVersion(out version))
					{
						try
						{
							string fwv = version.Substring(0, 4);
							firmwareVersion = float.Parse(fwv);
							readedFirmware = true;
						}
						catch (Exception)
						{
							Log.Write("Error reading firmware version!");
						}
					}
				}
				return firmwareVersion;
			}
		}
		/// <summary>
		/// Статические настройки для сброса всех штрих-кодов после перезапуска
		/// </summary>
		static Dictionary<uint, bool> defaultSymbologySettings = null;
		/// <summary>
		/// Static, so the defaults captured at first start are shared by all instances and used by
		/// EnableDefaultBarcodeTypes; the getter creates the dictionary on demand and never returns
		/// null.
		/// </summary>
		private static Dictionary<uint, bool> DefaultSymbologySettings
		{
			get
			{
				if (defaultSymbologySettings == null)
					defaultSymbologySettings = new Dictionary<uint, bool>();
				return defaultSymbologySettings;
			}
			set
			{
				defaultSymbologySettings = value;
			}
		}
		/// <summary>
		/// Fills the caller's dictionary with each supported type's current enabled state, keyed by
		/// the BarcodeType cast to uint. Without a scanner the dictionary is left untouched;
		/// otherwise it is cleared first, so for an unknown engine type it ends up empty.
		/// </summary>
		private void BackupSymbologies(ref Dictionary<uint, bool> list)
		{
			if (_scanner == null) return;
			list.Clear();

			// Types without a device parameter are stored as false, because
			// GetBarcodeTypeParameter returns false for them.
			BarcodeType[] Types = GetSupportedBarcodeTypes();
			if (Types != null)
				lock (lockObj)
					foreach (BarcodeType bt in Types)
						list.Add((uint)bt, GetBarcodeTypeParameter(bt));
		}

		/// <summary>
		/// Writes each stored state back to the device. A null or empty list does nothing, and
		/// SetBarcodeTypeParameter skips entries already in the stored state or without a mapping.
		/// </summary>
		private void RestoreSymbologies(Dictionary<uint, bool> list)
		{
			if (_scanner == null) return;
			if (list != null && list.Count > 0)
				lock (lockObj)
					foreach (var u in list)
						SetBarcodeTypeParameter((BarcodeType)u.Key, u.Value);
		}

		/// <summary>
		/// Per-instance backup filled by BackupSymbologySettings; it is empty until then, so
		/// restoring before any backup changes nothing.
		/// </summary>
		Dictionary<uint, bool> settings = null;
		private Dictionary<uint, bool> Symbologies
		{
			get
			{
				if (settings == null)
					settings = new Dictionary<uint, bool>();
				return settings;
			}
			set
			{
				settings = value;
			}
		}

		/// <summary>
		/// A second backup replaces the first, since BackupSymbologies clears the dictionary before
		/// refilling it.
		/// </summary>
		public override void BackupSymbologySettings()
		{
			var symbologies = Symbologies;
			BackupSymbologies(ref symbologies);
			Symbologies = symbologies;
		}

		/// <summary>
		/// Restores only the per-instance backup, not the static defaults.
		/// </summary>
		public override void RestoreSymbologySettings()
		{
			if (_scanner == null) return;
			RestoreSymbologies(Symbologies);
		}

        /// <summary>
        /// "Включить тип штрих-кода (и выключить остальные, если параметр enableOnlyThis == <true/>)
        /// </summary>
        /// <param name="type">Тип штрих-кода</param>
        /// <param name="enableOnlyThis">Параметр enableOnlyThis == <true/> выключает все остальные штрих-коды</param>
		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			// With enableOnlyThis, every other supported type is switched off before the requested
			// one is switched on, all under lockObj, so other calls on this instance that take the
			// lock wait until the whole set is applied. For example, on a laser engine
			// EnableBarcodeType(Ean13, true) disables the other 17 laser types and enables Ean13.
			// If the requested type has no mapping, the others are still disabled and only a log
			// line results.
			if (_scanner == null) 
				return;

			lock(lockObj)
			{
				if (enableOnlyThis)
				{
					BarcodeType[] supported = GetSupportedBarcodeTypes();
					if (supported != null)
						foreach (BarcodeType t in supported)
							if (t != type)
								SetBarcodeTypeParameter(t, false);
				}

				SetBarcodeTypeParameter(type, true);
			}
		}

		/// <summary>
		/// For a type with no device parameter on this engine, this only writes a log line.
		/// </summary>
		public override void DisableBarcodeType(BarcodeType type)
		{
			if (_scanner == null) return;
			lock(lockObj)
				SetBarcodeTypeParameter(type, false);
		}

		/// <summary>
		/// Restores the defaults captured when the first instance started; the per-instance backup
		/// is left alone.
		/// </summary>
		public override void EnableDefaultBarcodeTypes()
		{
			if (_scanner == null) return;
			RestoreSymbologies(DefaultSymbologySettings);
		}

		/// <summary>
		/// Returns true only when the parameter reads as non-zero. If the read fails, value stays
		/// 0, so the type is logged and reported as disabled.
		/// </summary>
		private bool GetBarcodeTypeParameter(BarcodeType type)
		{
			uint svalue = CommonBarcodeTypeToDeviceBarcodeType(type);
			if (svalue == 0)
			{
				Log.Write("Unknown barcode type: " + (int)type);
				return false;
			}
			uint value = 0;
			if (!_scanner.GetParameter(svalue, ref value))
				Log.Write("Error Read Scanner Parameter: " + (int)type);
			return (value != 0);
		}

		private void SetBarcodeTypeParameter(BarcodeType type, bool enable)
		{
			var barcodeTypeValue = CommonBarcodeTypeToDeviceBarcodeType(type);

			if (barcodeTypeValue == 0)
			{
				Log.Write("Unknown barcode type: " + (int)type + " - " + type.ToString());
				return;
			}

			// A type whose current device state already equals the requested value is skipped,
			// so the device is written only when the state cannot be read or is different.
			uint current = 0;
			if (_scanner.GetParameter(barcodeTypeValue, ref current))
				if ((current != 0) == enable)
				{
					return;
				}

			// Writes 1 to enable and 0 to disable, which matches the non-zero test used when
			// reading.
			uint value = (uint)(enable ? 1 : 0);
			if (!_scanner.SetParameter(barcodeTypeValue, value))
				Log.Write("Error Write Scanner Parameter: " + (int)type + " - " + type.ToString());
		}

		/// <summary>
		/// The 19 types offered for a CCD engine, each with a CCD mapping below.
		/// GetSupportedBarcodeTypes returns this shared static array itself.
		/// </summary>
		static BarcodeType[] TypesCCD = new BarcodeType[]
		{
			BarcodeType.Bookland,
			BarcodeType.Codabar,
			BarcodeType.Code11,
			BarcodeType.Code128,
			BarcodeType.Code39,
			BarcodeType.Code93,
			BarcodeType.Code2of5,
			BarcodeType.Ean13,
			BarcodeType.Ean8,
			BarcodeType.Ean128,
			BarcodeType.Gs1Omni,
			BarcodeType.Gs1Lim,
			BarcodeType.Gs1,
			BarcodeType.Code2of5Interleaved,
			BarcodeType.Code128Isbt,
			BarcodeType.Matrix2of5,
			BarcodeType.Msi,
			BarcodeType.UpcA,
			BarcodeType.UpcE
		};

		/// <summary>
		/// The 37 types offered for an imager engine; Han_Sin maps only when the firmware version
		/// reaches 1.01, and otherwise it is logged as unknown and backed up as false.
		/// </summary>
		static BarcodeType[] TypesImager = new BarcodeType[]
		{
			BarcodeType.AustraliaPostal,
			BarcodeType.AztecCode,
			BarcodeType.Bookland,
			BarcodeType.Codabar,
			BarcodeType.Code11,
			BarcodeType.Code128,
			BarcodeType.Code39,
			BarcodeType.Code93,
			BarcodeType.CompCode,
			BarcodeType.CompLinear,
			BarcodeType.DataMatrix,
			BarcodeType.Code2of5,
			BarcodeType.DutchPC,
			BarcodeType.Ean13,
			BarcodeType.Ean8,
			BarcodeType.Ean128,
			BarcodeType.Gs1Omni,
			BarcodeType.Gs1Lim,
			BarcodeType.Gs1,
			BarcodeType.Han_Sin,
			BarcodeType.Code2of5Interleaved,
			BarcodeType.Code128Isbt,
			BarcodeType.Jap,
			BarcodeType.Matrix2of5,
			BarcodeType.MaxiCode,
			BarcodeType.Pdf417Micro,
			BarcodeType.QrCodeMicro,
			BarcodeType.Msi,
			BarcodeType.Pdf417,
			BarcodeType.PostNet,
			BarcodeType.QRCode,
			BarcodeType.Uk,
			BarcodeType.UpcA,
			BarcodeType.UpcE,
			BarcodeType.Uspc,
			BarcodeType.Plnet,
			BarcodeType.UsPostNet
		};

		/// <summary>
		/// The 18 types offered for a laser engine, each with a laser mapping below; Plessey
		/// appears only here.
		/// </summary>
		static BarcodeType[] TypesLaser = new BarcodeType[]
		{
			BarcodeType.Codabar,
			BarcodeType.Code11,
			BarcodeType.Code128,
			BarcodeType.Code39,
			BarcodeType.Code93,
			BarcodeType.Code2of5,
			BarcodeType.Ean13,
			BarcodeType.Ean8,
			BarcodeType.Ean128,
			BarcodeType.Gs1Omni,
			BarcodeType.Gs1Lim,
			BarcodeType.Gs1,
			BarcodeType.Code2of5Interleaved,
			BarcodeType.Matrix2of5,
			BarcodeType.Msi,
			BarcodeType.Plessey,
			BarcodeType.UpcA,
			BarcodeType.UpcE
		};

		/// <summary>
		/// Chooses the list by engine type. Any other engine yields null, which backup and the
		/// enable-only-this loop treat as having no types.
		/// </summary>
		private BarcodeType[] GetSupportedBarcodeTypes()
		{
			BarcodeType[] Types = null;
			// ReaderType queries the device again on this access.
			switch (ReaderType)
			{
				case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE: Types = TypesImager; break;
				case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE: Types = TypesCCD; break;
				case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE: Types = TypesLaser; break;
				default: Types = null; break;
			}
			return Types;
		}

		/// <summary>
		/// Returns 0 when the type has no parameter on the current engine, for example Plessey on
		/// an imager or Pdf417 on a laser, and every caller treats 0 as an unknown type. Each case
		/// except Han_Sin reads ReaderType once, and that read queries the device.
		/// </summary>
		uint CommonBarcodeTypeToDeviceBarcodeType(BarcodeType type)
		{
			uint commandValue = 0;
			switch (type)
			{
				case Barcoding.BarcodeType.AustraliaPostal:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_POSTAL_AUSTRALIAN;
					break;
				case Barcoding.BarcodeType.AztecCode:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_AZTEC_CODE;
					break;
				case Barcoding.BarcodeType.Bookland:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_BOOKLAND_EAN;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_BOOKLAND_EAN;
							break;
					}
					break;
				case Barcoding.BarcodeType.Codabar:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_CODABAR_ENABLED;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODABAR;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_CODABAR;
							break;
					}
					break;
				case Barcoding.BarcodeType.Code11:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_CODE11;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_11;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_CODE11;
							break;
					}
					break;
				case Barcoding.BarcodeType.Code128:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_CODE128;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_128_STANDARD;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_CODE128;
							break;
					}
					break;
				case Barcoding.BarcodeType.Code39:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_CODE_39_ENABLED;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_39_STANDARD;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_CODE39;
							break;
					}
					break;
				case Barcoding.BarcodeType.Code93:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_CODE93;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_93;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_CODE93;
							break;
					}
					break;
				case Barcoding.BarcodeType.CompCode:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_COMPOSITE_CC_AB;
					break;
				case Barcoding.BarcodeType.CompLinear:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_COMPOSITE_CC_C;
					break;
				case Barcoding.BarcodeType.DataMatrix:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_DATAMATRIX;
					break;
				case Barcoding.BarcodeType.Code2of5:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_CODE_25_DISCRETE;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_25_INDUSTRIAL;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_DISCRETE_2_OF_5;
							break;
					}
					break;
				case Barcoding.BarcodeType.DutchPC:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_POSTAL_DUTCH;
					break;
				case Barcoding.BarcodeType.Ean13:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_EAN13;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_EAN_13;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_EAN_13;
							break;
					}
					break;
				case Barcoding.BarcodeType.Ean8:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_EAN8;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_EAN_8;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_EAN_8;
							break;
					}
					break;
				case Barcoding.BarcodeType.Ean128:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_EAN128;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_128_EAN;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_UCC_EAN_128;
							break;
					}
					break;
				case Barcoding.BarcodeType.Gs1Omni:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_GS1DATABAR_EXPANDED;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_RSS_EXP;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_RSS_EXPANDED;
							break;
					}
					break;
				case Barcoding.BarcodeType.Gs1Lim:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_GS1DATABAR_LIMITED;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_RSS_LIM;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_RSS_LIMITED;
							break;
					}
					break;
				case Barcoding.BarcodeType.Gs1:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_GS1DATABAR_GENERAL;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_RSS_14;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_RSS_14;
							break;
					}
					break;
				// This case checks only FirmwareVersion, not ReaderType, with a float comparison:
				// a cached 1.0 yields 0, while 1.05 yields the imager parameter.
				case Barcoding.BarcodeType.Han_Sin:
					if (FirmwareVersion >= 1.01f)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_HAN_XIN;
					break;
				case Barcoding.BarcodeType.Code2of5Interleaved:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_CODE_25_INTERLEAVED;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_25_INTERLEAVED;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_INTERLEAVED_2_OF_5;
							break;
					}
					break;
				// No laser mapping exists here, which matches Code128Isbt being absent from
				// TypesLaser.
				case Barcoding.BarcodeType.Code128Isbt:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_ISBT128;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_ISBT_128;
							break;
					}
					break;
				case Barcoding.BarcodeType.Jap:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_POSTAL_JAP;
					break;
				case Barcoding.BarcodeType.Matrix2of5:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_CODE_25_MATRIX;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_25_MATRIX;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_MATRIX_2_OF_5;
							break;
					}
					break;
				case Barcoding.BarcodeType.MaxiCode:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_MAXICODE;
					break;
				case Barcoding.BarcodeType.Pdf417Micro:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_MICROPDF417;
					break;
				case Barcoding.BarcodeType.QrCodeMicro:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_MICROQR;
					break;
				case Barcoding.BarcodeType.Msi:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_MSIP;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_CODE_MSI;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_CODE_MSI;
							break;
					}
					break;
				case Barcoding.BarcodeType.Pdf417:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_PDF417;
					break;
				// The only type that maps for the laser engine alone; the other engines get 0.
				case Barcoding.BarcodeType.Plessey:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE)
						commandValue = BCD_Parameters.BCD_PARAM_PLESSEY;
					break;
				case Barcoding.BarcodeType.PostNet:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_POSTAL_POSTN;
					break;
				case Barcoding.BarcodeType.QRCode:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_QRCODE;
					break;
				case Barcoding.BarcodeType.Uk:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_POSTAL_UK;
					break;
				case Barcoding.BarcodeType.UpcA:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_UPCA;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_UPC_A;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_UPC_A;
							break;
					}
					break;
				case Barcoding.BarcodeType.UpcE:
					switch (ReaderType)
					{
						case ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE:
							commandValue = IMAGER_Parameters.IMAGER_PARAM_UPCE;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE:
							commandValue = BCD_Parameters.BCD_PARAM_UPC_E;
							break;
						case ReaderTypeProductionID.READER_PROD_ID_CCD_ENGINE:
							commandValue = BBCR_Parameters.BBCR_PARAM_UPC_E;
							break;
					}
					break;
				case Barcoding.BarcodeType.Uspc:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_POSTAL_UPU;
					break;
				case Barcoding.BarcodeType.Plnet:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_POSTAL_PLAN;
					break;
				case Barcoding.BarcodeType.UsPostNet:
					if (ReaderType == ReaderTypeProductionID.READER_PROD_ID_IMAGER_ENGINE)
						commandValue = IMAGER_Parameters.IMAGER_PARAM_POSTAL_USPS;
					break;

				// BarcodeType values not listed above keep commandValue at 0.
				default: break;
			}
			return commandValue;
		}
	}
}
#pragma warning restore 0618
