/*
 * Extends the bound-service scanner with symbology control. Two switch tables translate the
 * device's numeric symbology codes to and from BarcodeType, and the enable and disable calls go
 * straight to _scannerI. On first run after connecting, it also enables a fixed default set of
 * types. Scans report the type from the full decode table rather than the base class's three-case
 * mapping. Every symbology call needs a connected service.
 */
using System.Collections.Generic;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;

using AndroidX.Preference;

namespace Alnotor.Compact.Hardware.Ralsano
{
	public class RalsaNoScannerWithBarcodeTypeUsage : RalsaNoScanner
	{
		/// <summary>
		/// Kept here because the base class's context field is private, and SetFirstRunSettings
		/// needs it.
		/// </summary>
		private readonly Context _ctx;

		/// <summary>
		/// Types enabled by EnableDefaultBarcodeTypes; each one has a case in GetBarcodeId, so none
		/// is sent as id 0.
		/// </summary>
		private static readonly List<BarcodeType> _defaultBarcodes = new List<BarcodeType>
			{
				(BarcodeType)29,
				(BarcodeType)26,
				(BarcodeType)9,
				(BarcodeType)69,
				(BarcodeType)25,
				(BarcodeType)51,
				(BarcodeType)22,
				(BarcodeType)57,
				(BarcodeType)23,
				(BarcodeType)32
			};

		public RalsaNoScannerWithBarcodeTypeUsage(Context ctx) : base(ctx) { this._ctx = ctx; }

		/// <summary>
		/// Executes after scanning
		/// </summary>
		internal override void _processOnScan(int barcodeType, string barcodeData)
		{
			// Same gate as the base: scans that arrive while the scanner is off are dropped.
			if (!this.IsTurnedOn)
			{
				return;
			}

			this.TurnOffAfterSuccessScan();
			var barType = GetBarcodeTypeFromCode(barcodeType);
			this.OnScan(barcodeData, barType);
		}

		/// <summary>
		/// With enableOnlyThis, all symbologies are cleared and this one is enabled. It is then
		/// enabled again either way, so without the flag the type is added to those already on.
		/// </summary>
		public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
		{
			if (enableOnlyThis)
			{
				this.EnableOnlyBarcodeType(type);
			}

			this.EnableBarcodeType(type);
		}

		private void EnableBarcodeType(BarcodeType barcode)
		{
			// _scannerI is null until the service connects and again after it disconnects, so
			// these calls need a live connection.
			this._scannerI.SetSymbologyEnable(this.GetBarcodeId(barcode), true);
		}

		public override void DisableBarcodeType(BarcodeType type)
		{
			this._scannerI.SetSymbologyEnable(this.GetBarcodeId(type), false);
		}

		private void EnableOnlyBarcodeType(BarcodeType type)
		{
			this._scannerI.SetAllSymbologyDisable();
			this._scannerI.SetSymbologyEnable(this.GetBarcodeId(type), true);
		}

		public override void EnableDefaultBarcodeTypes()
		{
			foreach (var b in _defaultBarcodes)
			{
				this.EnableBarcodeType(b);
			}

			this._scannerI.SE4750_SetUPC_EAN_JAN_Supplementals(2);
		}

		/// <summary>
		/// Runs from the base connect callback inside its lock, after _scannerI is assigned, so the
		/// symbology calls here have a connection. The default types are enabled only on first run,
		/// using the same marker as the base.
		/// </summary>
		protected override void SetFirstRunSettings()
		{
			var prefManager = PreferenceManager.GetDefaultSharedPreferences(this._ctx);
			var firstRun = prefManager.GetString(FIRST_RUN, string.Empty);

			if (firstRun != bool.FalseString)
			{
				this.SetDefaultScannerSettings();
				this.EnableDefaultBarcodeTypes();
				prefManager.Edit()?.PutString(FIRST_RUN, bool.FalseString).Commit();
			}
		}

		/// <summary>
		/// Repeats the base defaults because the base method is private and cannot be called from
		/// here.
		/// </summary>
		private void SetDefaultScannerSettings()
		{
			this._scannerI.SetSoundVolume(10);
			this._scannerI.SetScanSuccessNoti(1);
			this._scannerI.SetScanFailNoti(1);
		}

		#region Crutches

		/// <summary>
		/// Translates BarcodeType to the service's symbology id for SetSymbologyEnable. The
		/// numbering differs from GetBarcodeTypeFromCode: (BarcodeType)26 goes out as id 5 but
		/// comes back from code 11. Types that are not listed return 0.
		/// </summary>
		private int GetBarcodeId(BarcodeType type)
		{
			switch (type)
			{
				case (BarcodeType)69:
					return 1;
				case (BarcodeType)75:
					return 3;
				case (BarcodeType)29:
					return 4;
				case (BarcodeType)26:
					return 5;
				case (BarcodeType)2:
					return 6;
				case (BarcodeType)9:
					return 8;
				case (BarcodeType)25:
					return 9;
				case (BarcodeType)38:
					return 10;
				case (BarcodeType)14:
					return 11;
				case (BarcodeType)66:
					return 12;
				case (BarcodeType)16:
					return 13;
				case (BarcodeType)8:
					return 14;
				case (BarcodeType)37:
					return 15;
				case (BarcodeType)23:
					return 16;
				case (BarcodeType)6:
					return 17;
				case (BarcodeType)46:
					return 18;
				case (BarcodeType)41:
					return 21;
				case (BarcodeType)80:
					return 22;
				case (BarcodeType)81:
					return 23;
				case (BarcodeType)68:
					return 24;
				case (BarcodeType)39:
					return 25;
				case (BarcodeType)0:
					return 26;
				case (BarcodeType)48:
					return 27;
				case (BarcodeType)82:
					return 28;
				case (BarcodeType)78:
					return 29;
				case (BarcodeType)31:
					return 30;
				case (BarcodeType)33:
					return 31;
				case (BarcodeType)32:
					return 32;
				case (BarcodeType)18:
					return 33;
				case (BarcodeType)17:
					return 34;
				case (BarcodeType)19:
					return 35;
				case (BarcodeType)51:
					return 36;
				case (BarcodeType)44:
					return 37;
				case (BarcodeType)10:
					return 38;
				case (BarcodeType)22:
					return 39;
				case (BarcodeType)42:
					return 40;
				case (BarcodeType)57:
					return 41;
				case (BarcodeType)45:
					return 42;
				case (BarcodeType)1:
					return 43;
				case (BarcodeType)35:
					return 44;
				case (BarcodeType)12:
					return 45;
				case (BarcodeType)34:
					return 46;
				case (BarcodeType)50:
					return 47;
				case (BarcodeType)53:
					return 48;
				case (BarcodeType)63:
					return 49;
				case (BarcodeType)64:
					return 50;
				case (BarcodeType)65:
					return 51;
				case (BarcodeType)3:
					return 52;
				case (BarcodeType)24:
					return 55;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Translates the symbology code on a decode broadcast to BarcodeType. Several codes share
		/// a type: 1 and 19 both give 14, 15 and 188 give 25, and 39 and 189 give 68. Codes that
		/// are not listed, such as 5, return -1.
		/// </summary>
		private BarcodeType GetBarcodeTypeFromCode(int code)
		{
			switch (code)
			{
				case 1:
					return (BarcodeType)14;
				case 2:
					return (BarcodeType)6;
				case 3:
					return (BarcodeType)9;
				case 4:
					return (BarcodeType)23;
				case 6:
					return (BarcodeType)37;
				case 7:
					return (BarcodeType)16;
				case 8:
					return (BarcodeType)69;
				case 9:
					return (BarcodeType)72;
				case 10:
					return (BarcodeType)29;
				case 11:
					return (BarcodeType)26;
				case 12:
					return (BarcodeType)8;
				case 13:
					return (BarcodeType)15;
				case 14:
					return (BarcodeType)46;
				case 15:
					return (BarcodeType)25;
				case 16:
					return (BarcodeType)75;
				case 17:
					return (BarcodeType)51;
				case 18:
					return (BarcodeType)11;
				case 19:
					return (BarcodeType)14;

				case 21:
					return (BarcodeType)66;
				case 22:
					return (BarcodeType)2;
				case 23:
					return (BarcodeType)21;
				case 25:
					return (BarcodeType)38;
				case 26:
					return (BarcodeType)44;
				case 27:
					return (BarcodeType)22;
				case 28:
					return (BarcodeType)57;

				case 30:
					return (BarcodeType)80;
				case 31:
					return (BarcodeType)52;
				case 32:
					return (BarcodeType)12;

				case 34:
					return (BarcodeType)39;
				case 35:
					return (BarcodeType)0;
				case 36:
					return (BarcodeType)24;
				case 37:
					return (BarcodeType)42;

				case 38:
					return (BarcodeType)4;
				case 39:
					return (BarcodeType)68;

				case 44:
					return (BarcodeType)45;
				case 45:
					return (BarcodeType)1;

				case 48:
					return (BarcodeType)31;
				case 49:
					return (BarcodeType)33;
				case 50:
					return (BarcodeType)32;
				case 52:
					return (BarcodeType)82;
				case 57:
					return (BarcodeType)41;

				case 72:
					return (BarcodeType)70;
				case 73:
					return (BarcodeType)73;

				case 75:
					return (BarcodeType)27;

				case 80:
					return (BarcodeType)76;

				case 90:
					return (BarcodeType)67;

				case 136:
					return (BarcodeType)71;
				case 137:
					return (BarcodeType)74;

				case 139:
					return (BarcodeType)28;

				case 144:
					return (BarcodeType)77;

				case 183:
					return (BarcodeType)35;
				case 184:
					return (BarcodeType)50;
				case 185:
					return (BarcodeType)63;
				case 186:
					return (BarcodeType)64;
				case 187:
					return (BarcodeType)65;
				case 188:
					return (BarcodeType)25;
				case 189:
					return (BarcodeType)68;
				case 194:
					return (BarcodeType)53;

				default:
					return (BarcodeType)(-1);
			}
		}

		#endregion
	}
}
