/*
 * Represents the device: a barcode scanner and a Bluetooth interface, each created lazily, plus a
 * fixed manufacturer string and custom Enter/Escape key codes. The scanner is first tried as the
 * 2D C4000 implementation and otherwise falls back to the 1D implementation. When the failure may
 * come from a conflict with another application, the user is warned first. Dispose releases the
 * scanner and blocks it from being created again.
 */
using System.Text;
using Android.Content;
using Alnotor.Compact.Core.Dorvator.ScannerImpl;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Core.Dorvator
{
	/// <summary>
	///   Устройство с поддержкой Dorvator
	/// </summary>
	public class DorvatorMobileComputer : MobileComputer
	{
		public DorvatorMobileComputer(Context context) : base()
		{
			_context = context;
		}

		BarcodeScanner _scanner;

		public override BarcodeScanner Scanner
		{
			get
			{
				// The scanner is built on first access. After Dispose the disposed flag stops it
				// being rebuilt, so the getter returns null from then on.
				if (_scanner == null && !disposed)
				{
					return _scanner = InitScanner();
				}
				return _scanner;
			}
		}

		/// <summary>
		/// Both fallback branches return the 1D implementation. The possible-conflict check only
		/// decides whether the user also sees the failure message.
		/// </summary>
		private BarcodeScanner InitScanner()
		{
			if (Barcode2DSoftImplC4000.TryOpenNew(_context, out var barcode2DSoftImplC4000))
			{
				return barcode2DSoftImplC4000;
			}
			else if (Barcode2DSoftImplC4000.IsPossibleConflict())
			{
				DisplayScannerInitializationFailureMessage();
				return new Barcode1DImpl();
			}
			else
				return new Barcode1DImpl();
		}

		private static void DisplayScannerInitializationFailureMessage()
		{
			var helpReferencesUrl = "https://support.example/help/70235/";
			var scannerInitializationFailureText = "Не удалось активировать сканер штрихкодов.";
			// The template's {0} is filled with the help address after the template itself has
			// been localized through LR.Get.
			var helpMessageTemplate = new StringBuilder()
				.Append("Возможно, сканер уже используется другим приложением: ")
				.Append("AppCenter или Keyboard Emulator (в главном меню приложения")
				.Append(" включена опция \"Open\").\n")
				.Append("О других возможных проблемах со сканером <a href=\"{0}\">читайте здесь</a>.")
				.ToString();
			string helpMessage = LR.Get(scannerInitializationFailureText);
			string scannerScriptConflictHint = string.Format(LR.Get(helpMessageTemplate), helpReferencesUrl);
			MessageBox.Show(scannerScriptConflictHint, helpMessage);
		}

		/// <summary>
		///   Производитель устройства
		/// </summary>
		protected override string GetManufacturer()
		{
			return "dorvator";
		}

		/// <summary>
		///   Интерфейс управления Bluetooth на устройстве
		/// </summary>
		public override BluetoothInterface Bluetooth
		{
			get { return _bluetooth ?? (_bluetooth = new BluetoothInterface()); }
		}

		BluetoothInterface _bluetooth;
		private Context _context;
		private bool disposed;

		public override int? CustomEnterKeyCode
		{
			get { return 140; }
		}
		public override int? CustomEscapeKeyCode
		{
			get { return 138; }
		}

		public override void Dispose()
		{
			// The flag is set before the scanner is released so that a concurrent Scanner read
			// cannot create a new one.
			disposed = true;
			if (_scanner != null)
			{
				_scanner.Dispose();
				_scanner = null;
			}
			base.Dispose();
		}
	}
}
