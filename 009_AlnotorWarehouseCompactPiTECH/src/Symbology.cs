/*
 * Maps barcode types to scanner symbology names and turns each symbology on or off by broadcasting
 * an intent whose parameter is "ENABLE_" or "DISABLE_" plus that name. Convert resolves the name
 * through GetName, returns null for types the hardware lacks, and caches each built Symbology in a
 * static dictionary keyed by type, so later calls reuse the same instance. Initialize pushes every
 * enum value through Convert to fill that cache ahead of time. The constructor queries a scanner
 * settings content provider, and any exception there makes Convert return null without caching.
 */
using System.Collections.Generic;

using Android.Database;
using Android.Net;

using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact.PiTECH
{
	public class Symbology
	{
		#region Fields

		static readonly Uri CONTENT_URI = Uri.Parse("content://com.oem.startup.ScannerParaProvider/settings");
		static readonly string[] PROJECTION = new string[] { "scanner_para" }; 
		const string SELECTION = "scanner_name = ?";

		string _strEnable;
		string _strDisable;

		/// <summary>
		/// Holds only symbologies whose construction succeeded; unsupported or failed types are
		/// never stored, so Convert looks them up again on each call.
		/// </summary>
		static Dictionary<BarcodeType, Symbology> _dictSymbologies = new Dictionary<BarcodeType, Symbology>();

		#endregion

		#region Constructor

		public Symbology(string strSymbology)
		{
			// For example, "CODE128" yields "ENABLE_CODE128" and "DISABLE_CODE128", the exact
			// strings Enable and Disable send later.
			_strEnable = "ENABLE_" + strSymbology;
			_strDisable = "DISABLE_" + strSymbology;

			string[] selectionArgs = new string[] { "SCANNER_" + strSymbology };

			// Selects the provider row whose scanner_name is "SCANNER_" plus the name, for example
			// "SCANNER_CODE128"; an empty result returns early, leaving an instance that still has
			// both toggle strings.
			using (ICursor cursor = Common.Context.ContentResolver.Query(CONTENT_URI, PROJECTION, SELECTION, selectionArgs, null))
			{
				if (cursor.Count == 0)
					return;

				cursor.MoveToFirst();

				int colIndex = cursor.GetColumnIndex(PROJECTION[0]);

				cursor.GetString(colIndex);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sends the stored enable string as the plugin parameter; it returns after a fixed 10 ms
		/// pause, not after any confirmation from the scanner.
		/// </summary>
		public void Enable()
		{
			Android.Content.Intent intent = new Android.Content.Intent("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");

			intent.PutExtra("com.hht.emdk.datawedge.api.EXTRA_PARAMETER", _strEnable);

			Common.Context.SendBroadcast(intent);

			// it takes some time to reconfigure the scanner
			// so we need to have a small timeout
			System.Threading.Thread.Sleep(10);
		}

		/// <summary>
		/// Same broadcast as Enable but with the disable string, followed by the same fixed pause.
		/// </summary>
		public void Disable()
		{
			Android.Content.Intent intent = new Android.Content.Intent("com.hht.emdk.datawedge.api.ACTION_SCANNERINPUTPLUGIN");

			intent.PutExtra("com.hht.emdk.datawedge.api.EXTRA_PARAMETER", _strDisable);

			Common.Context.SendBroadcast(intent);

			// it takes some time to reconfigure the scanner
			// so we need to have a small timeout
			System.Threading.Thread.Sleep(10);
		}

		public static void Initialize()
		{
			foreach (BarcodeType type in Common.GetEnumValues<BarcodeType>())
				Convert(type);
		}

		/// <summary>
		/// The name check runs first, so unsupported types never reach the cache or the content
		/// provider.
		/// </summary>
		public static Symbology Convert(BarcodeType type)
		{
			// symbologies that aren't supported by hardware
			string name = GetName(type);
			if (string.IsNullOrEmpty(name))
				return null;

			Symbology symbology;
			if (_dictSymbologies.TryGetValue(type, out symbology))
				return symbology;

			try
			{
				symbology = new Symbology(name);
				
				// Added only after the constructor returns; the lookup above means Add only sees a
				// type that is not yet cached.
				_dictSymbologies.Add(type, symbology);

				return symbology;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Explicit cases give provider spellings, such as AustraliaPost to "AUSTRALIA_POST"; the
		/// listed unsupported types give null, and any other value falls to the default case.
		/// </summary>
		static string GetName(BarcodeType type)
		{
			// Only the default case uses this upper-cased enum name.
			string strType = type.ToString().ToUpper();

			switch (type)
			{
				case BarcodeType.AustraliaPost: return "AUSTRALIA_POST";
				case BarcodeType.Aztec: return "AZTEC";
				case BarcodeType.BooklandEAN: return "BOOKLAND_EAN";
				case BarcodeType.Codabar: return "CODABAR";
				case BarcodeType.Code128: return "CODE128";
				case BarcodeType.Code93: return "CODE93";
				case BarcodeType.UPCA: return "UPCA";
				case BarcodeType.UPCE1: return "UPCE1";
				case BarcodeType.EAN8: return "EAN8";
				case BarcodeType.EAN13: return "EAN13";
				case BarcodeType.EAN128: return "EAN128";
				case BarcodeType.Code11: return "CODE11";
				case BarcodeType.MSI: return "MSI";
				case BarcodeType.China: return "CHINA";
				case BarcodeType.Code128Eml: return "CODE128EML";
				case BarcodeType.D25: return "D25";
				case BarcodeType.DataMatrix: return "DATAMATRIX";
				case BarcodeType.Han_Xin: return "HAN_XIN";
				case BarcodeType.I25: return "I25";
				case BarcodeType.ISBT_128: return "ISBT_128";
				case BarcodeType.JapanPostal: return "JAPAN_POSTAL";
				case BarcodeType.Korean35: return "KOREAN35";
				case BarcodeType.Matrix25: return "MATRIX25";
				case BarcodeType.MicroPDF417: return "MICROPDF417";
				case BarcodeType.KIX_Code: return "KIX_CODE";
				case BarcodeType.QRCode: return "QRCODE";
				case BarcodeType.RSS_To_UPC: return "RSS_TO_UPC";
				case BarcodeType.RSS_14: return "RSS_14";
				case BarcodeType.RSS_Exp: return "RSS_EXP";
				case BarcodeType.RSS_Lim: return "RSS_LIM";
				case BarcodeType.Trioptic: return "TRIOPTIC";
				case BarcodeType.UK_Postal: return "UK_POSTAL";
				case BarcodeType.UPCE: return "UPCE";
				case BarcodeType.US_Planet: return "US_PLANET";

				case BarcodeType.Codablock_A:
				case BarcodeType.Codablock_F:
				case BarcodeType.Code32:
				case BarcodeType.Composite:
				case BarcodeType.EAN128E:
				case BarcodeType.Decumatic:
				case BarcodeType.Dutch_Postal:
				case BarcodeType.EAN128Emulation:
				case BarcodeType.Infomail:
				case BarcodeType.IntelligentMail:
				case BarcodeType.ISSN_EAN:
				case BarcodeType.Planet:
				case BarcodeType.Plessey:
				case BarcodeType.Postnet:
				case BarcodeType.Posti:
				case BarcodeType.PDF417:
				case BarcodeType.RM4SCC:
				case BarcodeType.Signature:
				case BarcodeType.Telepen:
				case BarcodeType.UPCA_Code128:
				case BarcodeType.UPCE1_Code128:
					return null;

				default:
					return strType;
			}
		}

		#endregion
	}
}
