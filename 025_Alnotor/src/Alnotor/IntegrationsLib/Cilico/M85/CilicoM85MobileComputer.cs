/*
 * Describes the Cilico M85 handheld. It reuses the Aurora C80 base but reports a keyboard, numeric
 * keys and arrows, gives its own maker and model names, and supplies an M85 scanner built lazily
 * on first read.
 */
using Android.Content;
using Alnotor.IntegrationsLib.Cilico.AuroraC80;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.DeviceDependency;

namespace Alnotor.IntegrationsLib.Cilico.M85
{
	public class CilicoM85MobileComputer : CilicoAuroraC80MobileComputer
	{
		private const string SerialNumberProperty = "ro.serialno";
		private const string PersistentSerialNumberProperty = "persist.sys.serial";
		private readonly Context _context;
		private BarcodeScanner _scanner;

		public CilicoM85MobileComputer(Context context) : base(context)
		{
			_context = context;
		}

		public override BarcodeScanner Scanner
		{
			get
			{
				// Uses this class's own field and context, so the M85 scanner is created once and
				// reused.
				return _scanner ??= new CilicoM85Scanner(_context);
			}
		}

		public override bool HasKeyboard
		{
			get
			{
				return true;
			}
		}

		public override bool HasNumericKeyboard
		{
			get
			{
				return true;
			}
		}

		public override bool HasArrows
		{
			get
			{
				return true;
			}
		}

		protected override string GetManufacturer()
		{
			return "CILICO";
		}

		protected override string GetHardwareModel()
		{
			return "M85";
		}

		/// <summary>
		/// Reads ro.serialno first and falls back to persist.sys.serial only when that is blank.
		/// The value is trimmed, and a blank result or any exception yields the literal ERRORID, so
		/// callers always get a non-empty string.
		/// </summary>
		public override string GetDeviceCode()
		{
			try
			{
				var serialNumber = SystemProperties.GetProp(SerialNumberProperty);
				if (string.IsNullOrWhiteSpace(serialNumber))
					serialNumber = SystemProperties.GetProp(PersistentSerialNumberProperty);

				return string.IsNullOrWhiteSpace(serialNumber) ? "ERRORID" : serialNumber.Trim();
			}
			catch (System.Exception ex)
			{
				Log.Write("Cilico M85 serial number read failed.", ex, Log.LogType.Minimal);
				return "ERRORID";
			}
		}
	}
}
