/*
 * Caches and changes which barcode symbologies the installed scan module decodes, through the
 * decode API owned by PM260Scanner. At construction it asks the driver for the module type, picks
 * that module's list of device symbology codes, and reads each code's current enable state into
 * settingsArray. Modules without a list mark the object as having no scanner module, and later
 * operations then write nothing. Common BarcodeType values are translated to device codes by a
 * switch table, where zero means unsupported and is never written. Backup snapshots live states
 * for Restore, while ResetSettings writes back the states read at construction.
 */
using System;
using System.Collections.Generic;
using DecodeApi.net;
using Alnotor.Compact.Core.PointMobile.PM260;

namespace Alnotor.Warehouse.Compact
{
	public class PM260Settings
	{
		private CDecodeApi decode;
		private MODULE_TYPE moduleType;

		bool isNoScannerModule = false;
		public bool NoScannerModule
		{
			get { return isNoScannerModule; }
		}
		/// <summary>
		/// Holds the device symbology codes for the detected module. It stays null when
		/// LoadSettings finds no supported module, and the bulk operations check for that.
		/// </summary>
		uint[] array;

		/// <summary>
		/// Holds enable states read once at construction, keyed by device code. ResetSettings
		/// writes these back, so they serve as the defaults.
		/// </summary>
		private Dictionary<uint, bool> settingsArray = new Dictionary<uint, bool>();

		
		// Settings per Scanner Module
		protected uint[] Se955Sym = new uint[23]{ 56, 57, 58, 26, 25, 5, 13, 24, 34, 16,
		54, 18, 12, 33, 22, 10, 42, 27, 29, 28, 20, 9, 37 };
		protected uint[] Se655Sym = new uint[23]{ 56, 57, 58, 26, 25, 5, 13, 24, 34, 16,
		54, 18, 12, 33, 22, 10, 42, 27, 29, 28, 20, 9, 37 };
		protected uint[] Se4500Sym = new uint[40]{ 56, 57, 58, 26, 25, 5, 13, 24, 34, 16,
		54, 18, 12, 33, 22, 10, 42, 27, 29, 28, 20, 60, 59, 55, 35, 4, 23, 61, 48, 19, 45,
		40, 21, 38, 49, 41, 3, 9, 37, 36 };
		
		protected uint[] It5x00Sym = new uint[50]{ 3, 10, 12, 13, 16, 17, 18, 19, 21,
		26, 25, 33, 38, 40, 44, 45, 60, 49, 62, 56, 57, 6, 7, 4, 31, 11, 35, 59, 23,
		42, 53, 54, 15, 37, 46, 8, 36, 52, 14, 47, 24, 61, 32, 34, 50, 20, 63, 64,
		65, 58 };
		//This scanner don't support CODE32 barcode type
		protected uint[] IS4813Sym = new uint[23]{ 56, 57, 26, 25, 16, 18, 33, 13, 10,
		42, 46, 12, 37, 51, 1, 2, 30, 43, 52, 54, 27, 29, 28 };
		//This scanner don't support CODE32 barcode type
		protected uint[] N4313Sym = new uint[23]{ 10, 16, 33, 43, 18, 50, 31, 37, 12,
		13, 24, 52, 56, 57, 25, 26, 42, 46, 27, 29, 28, 8, 54 };

		/// <summary>
		/// Order matters here. The decoder must be taken from the scanner before GetModuleType
		/// queries it, and the module type must be known before LoadSettings picks a code list.
		/// </summary>
		internal PM260Settings(PM260Scanner parentScanner)
		{
			decode = parentScanner.Decode;
			moduleType = GetModuleType();
			LoadSettings();
		}

		private void LoadSettings()
		{
			// IT4000, IT4100 and IT4300, none, unknown and any unlisted type all leave array null
			// and set isNoScannerModule. SE4500 and PM450 share one list.
			switch (moduleType)
			{
				case MODULE_TYPE.DCD_MODULE_TYPE_UNKNOWN:
					isNoScannerModule = true;
					Alnotor.Log.Write("LoadSettings - Unknown module type");
					break;
				case MODULE_TYPE.DCD_MODULE_TYPE_NONE:
					isNoScannerModule = true;
					Alnotor.Log.Write("LoadSettings - No scan module");
					break;
				case MODULE_TYPE.DCD_MODULE_TYPE_IT4000:
				case MODULE_TYPE.DCD_MODULE_TYPE_IT4100:
				case MODULE_TYPE.DCD_MODULE_TYPE_IT4300:
					isNoScannerModule = true;
					Alnotor.Log.Write("LoadSettings - Unknown module type");
					break;
				case MODULE_TYPE.DCD_MODULE_TYPE_IT5100:
				case MODULE_TYPE.DCD_MODULE_TYPE_IT5300:
					array = It5x00Sym;
					break;
				case MODULE_TYPE.DCD_MODULE_TYPE_IS4813:
					array = IS4813Sym;
					break;
				case MODULE_TYPE.DCD_MODULE_TYPE_SE955:
					array = Se955Sym;
					break;
				case MODULE_TYPE.DCD_MODULE_TYPE_SE4500:
				case MODULE_TYPE.DCD_MODULE_TYPE_PM450:
					array = Se4500Sym;
					break;
				case MODULE_TYPE.DCD_MODULE_TYPE_SE655:
					array = Se655Sym;
					break;
				case MODULE_TYPE.DCD_MODULE_TYPE_N4313:
					array = N4313Sym;
					break;
				default:
					isNoScannerModule = true;
					Alnotor.Log.Write("LoadSettings - Unknown module type");
					break;
			}

			if (array != null)
			{
				bool settingValue;
				foreach (uint codebarType in array)
				{
					settingValue = ReadEnable(codebarType);
					// A duplicate code in a list overwrites the earlier entry instead of making
					// Add throw.
					if (!settingsArray.ContainsKey(codebarType))
						settingsArray.Add(codebarType, settingValue);
					else
						settingsArray[codebarType] = settingValue;
				}
			}
		}

		/// <summary>
		/// Filled by Backup and replayed by Restore. It stays empty until Backup runs on a module
		/// that has a code list.
		/// </summary>
		private Dictionary<uint, bool> settingsBack = new Dictionary<uint, bool>();

		private unsafe bool ReadEnable(uint codebarType)
		{
			uint retVal = 0;
			uint value = 0;
			try
			{
				retVal = decode.aDecodeSymGetEnable(codebarType, &value);
				// A nonzero return code means the read worked. A zero code or an exception returns
				// false, which looks the same as a disabled symbology.
				if (retVal != 0)
				{
					return value == 0 ? false : true;
				}
				else
				{
					Alnotor.Log.Write("ReadEnable - Unable to ReadSymbolParameters: ReturnCode = " + retVal);
				}
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("ReadEnable - Unable to ReadSymbolParameters: " + ex);
			}
			return false;
		}

		private void WriteEnable(uint codebarType, uint value)
		{
			uint retVal = 0;
			try
			{
				retVal = decode.aDecodeSymSetEnable(codebarType, value);
				// Here a zero return code marks a failed write. Failures and exceptions are only
				// logged, so callers never learn that a setting was not applied.
				if (retVal == 0)
				{
					Alnotor.Log.Write("WriteEnable - Unable to WriteSymbolParameters: Error code = " + retVal);
				}
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("WriteEnable - Unable to WriteSymbolParameters: " + ex);
			}
		}
		
		private unsafe MODULE_TYPE GetModuleType()
		{
			uint SEmodule = 0;
			try
			{
				// If this call throws, the zero initial value is what gets cast to MODULE_TYPE.
				decode.aDecodeGetModuleType(&SEmodule);
			}
			catch (Exception ex)
			{
				Alnotor.Log.Write("GetModuleType - " + ex);
			}
			return (MODULE_TYPE)SEmodule;
		}

		#region Barcoder Symbology Helpers

		/// <summary>
		/// Every common type without a device code leaves barcodeType at 0. This covers EAN8Plus2,
		/// UpcE1, the postal types and any value not listed, and callers treat 0 as unsupported and
		/// write nothing. For example, Code39 becomes 33 and UPCE becomes 24.
		/// </summary>
		private CDecodeApi.BAR_TYPE GetDeviceBarcodeTypeFromCommon(Alnotor.Barcoding.BarcodeType type)
		{
			uint barcodeType = 0;
			switch (type)
			{
				case Barcoding.BarcodeType.Unknown:
					barcodeType = 0;
					break;
				case Barcoding.BarcodeType.Aztec:
					barcodeType = 4;
					break;
				case Barcoding.BarcodeType.Pdf417:
					barcodeType = 3;
					break;
				case Barcoding.BarcodeType.QrCode:
					barcodeType = 5;
					break;
				case Barcoding.BarcodeType.MaxiCode:
					barcodeType = 6;
					break;
				case Barcoding.BarcodeType.DataMatrix:
					barcodeType = 7;
					break;
				case Barcoding.BarcodeType.MicroPdf417:
					barcodeType = 8;
					break;
				case Barcoding.BarcodeType.Interleaved2of5:
					barcodeType = 10;
					break;
				case Barcoding.BarcodeType.Industrial2of5:
					barcodeType = 11;
					break;
				case Barcoding.BarcodeType.IATA2of5:
					barcodeType = 12;
					break;
				case Barcoding.BarcodeType.Matrix2of5:
					barcodeType = 13;
					break;
				case Barcoding.BarcodeType.COOP2of5:
					barcodeType = 14;
					break;
				case Barcoding.BarcodeType.EAN13:
					barcodeType = 15;
					break;
				case Barcoding.BarcodeType.EAN13Plus2:
					barcodeType = 16;
					break;
				case Barcoding.BarcodeType.EAN13Plus5:
					barcodeType = 17;
					break;
				case Barcoding.BarcodeType.EAN8:
					barcodeType = 18;
					break;
				case Barcoding.BarcodeType.EAN8Plus2:
					break;
				case Barcoding.BarcodeType.EAN8Plus5:
					break;
				case Barcoding.BarcodeType.UPCA:
					barcodeType = 19;
					break;
				case Barcoding.BarcodeType.UPCAPlus2:
					barcodeType = 20;
					break;
				case Barcoding.BarcodeType.UPCAPlus5:
					barcodeType = 21;
					break;
				case Barcoding.BarcodeType.UpcE0:
					barcodeType = 22;
					break;
				case Barcoding.BarcodeType.UpcE0Plus2:
					barcodeType = 23;
					break;
				case Barcoding.BarcodeType.UPCE:
					barcodeType = 24;
					break;
				case Barcoding.BarcodeType.UPCEPlus2:
					barcodeType = 25;
					break;
				case Barcoding.BarcodeType.UpcE1:
					break;
				case Barcoding.BarcodeType.UPCEPlus5:
					barcodeType = 26;
					break;
				case Barcoding.BarcodeType.GS1DataBar14:
					barcodeType = 27;
					break;
				case Barcoding.BarcodeType.GS1DataBarExpanded:
					barcodeType = 28;
					break;
				case Barcoding.BarcodeType.GS1DataBarLimited:
					barcodeType = 29;
					break;
				case Barcoding.BarcodeType.GS1128:
					barcodeType = 64;
					break;
				case Barcoding.BarcodeType.ITF14:
					barcodeType = 32;
					break;
				case Barcoding.BarcodeType.Code39:
					barcodeType = 33;
					break;
				case Barcoding.BarcodeType.Code32:
					barcodeType = 34;
					break;
				case Barcoding.BarcodeType.Code39_FullASCII:
					barcodeType = 35;
					break;
				case Barcoding.BarcodeType.FullAsciiUpcA:
					barcodeType = 36;
					break;
				case Barcoding.BarcodeType.FullAsciiUpcE:
					barcodeType = 37;
					break;
				case Barcoding.BarcodeType.Code32_FullAscii:
					barcodeType = 38;
					break;
				case Barcoding.BarcodeType.Code39Pharmacode:
					barcodeType = 39;
					break;
				case Barcoding.BarcodeType.Code39_Mod43:
					barcodeType = 40;
					break;
				case Barcoding.BarcodeType.CIP:
					barcodeType = 41;
					break;
				case Barcoding.BarcodeType.Code39Tcif:
					barcodeType = 42;
					break;
				case Barcoding.BarcodeType.CodeTrioptic:
					barcodeType = 44;
					break;
				case Barcoding.BarcodeType.Code39e:
					break;
				case Barcoding.BarcodeType.Code39e43:
					break;
				case Barcoding.BarcodeType.Code93:
					barcodeType = 43;
					break;
				case Barcoding.BarcodeType.Code93_Mod47:
					barcodeType = 45;
					break;
				case Barcoding.BarcodeType.Code11:
					barcodeType = 46;
					break;
				case Barcoding.BarcodeType.Code128:
					barcodeType = 47;
					break;
				case Barcoding.BarcodeType.Code128Isbt:
					barcodeType = 48;
					break;
				case Barcoding.BarcodeType.Code128SubsetA:
					barcodeType = 49;
					break;
				case Barcoding.BarcodeType.Code128SubsetB:
					barcodeType = 62;
					break;
				case Barcoding.BarcodeType.Code128_Mod43:
					break;
				case Barcoding.BarcodeType.Codabar:
					barcodeType = 50;
					break;
				case Barcoding.BarcodeType.CodablockA:
					break;
				case Barcoding.BarcodeType.Plessey:
					break;
				case Barcoding.BarcodeType.MsiPlessey:
					barcodeType = 52;
					break;
				case Barcoding.BarcodeType.RssExpandedStacked:
					barcodeType = 54;
					break;
				case Barcoding.BarcodeType.GS1128Cca:
					barcodeType = 53;
					break;
				case Barcoding.BarcodeType.EAN128Ccc:
					barcodeType = 55;
					break;
				case Barcoding.BarcodeType.EAN128Ccb:
					barcodeType = 56;
					break;
				case Barcoding.BarcodeType.EAN128Cc:
					break;
				case Barcoding.BarcodeType.RssCca:
					barcodeType = 57;
					break;
				case Barcoding.BarcodeType.RssCc:
					break;
				case Barcoding.BarcodeType.Tlc39:
					barcodeType = 58;
					break;
				case Barcoding.BarcodeType.CodablockF:
					break;
				case Barcoding.BarcodeType.Multipacket:
					break;
				case Barcoding.BarcodeType.UspsIntelligentMail:
					break;
				case Barcoding.BarcodeType.UsPostNet:
					break;
				case Barcoding.BarcodeType.UsPlanet:
					break;
				case Barcoding.BarcodeType.UkPostal:
					break;
				case Barcoding.BarcodeType.KoreanPostal:
					break;
				case Barcoding.BarcodeType.AustraliaPost:
					break;
				case Barcoding.BarcodeType.Dutch4State:
					break;
				case Barcoding.BarcodeType.MicroQrCode:
					barcodeType = 60;
					break;
				case Barcoding.BarcodeType.HanXin:
					barcodeType = 59;
					break;
				case Barcoding.BarcodeType.CodeDotCode:
					barcodeType = 61;
					break;
			}
			return (CDecodeApi.BAR_TYPE)barcodeType;
		}

		#endregion

		private void BarcodeTypeEnable(Alnotor.Barcoding.BarcodeType type, bool enableValue)
		{
			if (!NoScannerModule)
			{
				BarcodeTEnable(GetDeviceBarcodeTypeFromCommon(type), enableValue);
			}
		}

		/// <summary>
		/// Device code 0 is the unsupported marker from the mapping table, so it is skipped. Any
		/// other code is written as 1 or 0, even if the module's list does not contain it.
		/// </summary>
		private void BarcodeTEnable(CDecodeApi.BAR_TYPE type, bool enable)
		{
			if ((uint)type != 0)
			{
				WriteEnable((uint)type, enable ? (uint)1 : (uint)0);
			}
		}

		/// <summary>
		/// Translates the common type and writes it directly, without checking that the code is in
		/// the module's list.
		/// </summary>
		internal void BarcodeEnable(Alnotor.Barcoding.BarcodeType type, bool enableValue)
		{
			if (!NoScannerModule)
			{
				BarcodeTypeEnable(type, enableValue);
			}
		}

		/// <summary>
		/// Writes the same value to every code in the module's list.
		/// </summary>
		internal void BarcodeAll(bool enableValue)
		{
			if (!NoScannerModule && array != null)
			{
				foreach (uint codebarType in array)
				{
					BarcodeTEnable((CDecodeApi.BAR_TYPE)codebarType, enableValue);
				}
			}
		}

		internal void BarcodeOneExceptAll(Barcoding.BarcodeType exceptType, bool enableValue)
		{
			if (!NoScannerModule)
			{
				if ((int)exceptType == (int)Barcoding.BarcodeType.Unknown)
				{
					Log.Write("Unknown barcode type: " + (int)exceptType);
					return;
				}
				if (array != null)
				{
					foreach (uint codebarType in array)
					{
						// For each code in the module's list, the target code gets enableValue and
						// every other code gets the opposite. For example, Code39 on an SE955 with
						// enableValue true maps to 33, enables 33 and disables the other 22 listed
						// codes. A type whose code is not in the list gets all listed codes set to
						// the opposite, and a type mapping to 0 writes nothing.
						var newType = GetDeviceBarcodeTypeFromCommon(exceptType);
						if ((uint)newType != 0)
						{
							if (codebarType != (uint)newType)
							{
								BarcodeTEnable((CDecodeApi.BAR_TYPE)codebarType, !enableValue);
							}
							else
							{
								BarcodeTEnable((CDecodeApi.BAR_TYPE)codebarType, enableValue);
							}
						}
					}
				}
			}
		}

		public void Backup()
		{
			if (!NoScannerModule)
			{
				// Clearing is needed because Add throws on a key already present from an earlier
				// backup.
				if (settingsBack.Count > 0)
				{
					settingsBack.Clear();
				}
				bool enableSetting;
				foreach (KeyValuePair<uint, bool> item in settingsArray)
				{
					// The live device state is read again here rather than copied from
					// settingsArray, so the backup includes changes made since construction.
					enableSetting = ReadEnable(item.Key);
					settingsBack.Add(item.Key, enableSetting);
				}
			}
		}

		public void Restore()
		{
			// Does nothing until Backup has stored at least one state.
			if (!NoScannerModule && settingsBack.Count > 0)
			{
				foreach (KeyValuePair<uint, bool> item in settingsBack)
				{
					BarcodeTEnable((CDecodeApi.BAR_TYPE)(uint)item.Key, item.Value);
				}
			}
		}

		public void ResetSettings()
		{
			// Writes back the states read at construction, which is how EnableDefaultBarcodeTypes
			// returns the module to its starting configuration.
			if (!NoScannerModule && settingsArray.Count > 0)
			{
				foreach (KeyValuePair<uint, bool> item in settingsArray)
				{
					BarcodeTEnable((CDecodeApi.BAR_TYPE)(uint)item.Key, item.Value);
				}
			}
		}
	}

}
