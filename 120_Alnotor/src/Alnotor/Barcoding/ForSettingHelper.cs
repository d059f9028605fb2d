/*
 * Opens a non-modal settings window for a barcode, chosen by its symbology, owned by the given
 * window and placed at the given point. For DatabarExpandedStacked and both DataMatrix
 * symbologies, it first makes sure the barcode's Settings object has the matching type before
 * passing the barcode and control to the window. Every other symbology gets the composite-mode
 * window. The constructor captures all inputs, so SelectSetting can serve as a RoutedEventHandler.
 */
using Alnotor.Printing.ZintBarcode;
using Alnotor.Reporting;
using System.Windows;

namespace Alnotor.Barcoding
{
	public class ForSettingHelper
	{
		public ForSettingHelper(Window owner, ZIntBarcodes barcode, Point pos, BarcodeControl control)
		{
			Owner = owner;
			Barcode = barcode;
			Pos = pos;
			Control = control;
		}

		public Window Owner { get; set; }
		public ZIntBarcodes Barcode { get; set; }
		public Point Pos { get; set; }
		public BarcodeControl Control { get; set; }

		public void SelectSetting(object sender, RoutedEventArgs e)
		{
			Window window = null;
			if (Barcode.SymbolID == ZintNet.Symbology.DatabarExpandedStacked)
			{
				ZIntBarcodes barcode = Barcode;

				// A missing or mismatched Settings object is replaced with defaults, so the window
				// never edits settings of another type.
				if (barcode.Settings == null || !(barcode.Settings is DatabarExpandedStackedSettings))
					barcode.Settings = new Alnotor.Printing.ZintBarcode.DatabarExpandedStackedSettings();

				window = new Alnotor.Reporting.Barcoding.BarcodeSettingForms.Gs1FormSettings(barcode, Control);
			}
			else if (Barcode.SymbolID == ZintNet.Symbology.DataMatrix || Barcode.SymbolID == ZintNet.Symbology.DataMatrix_GS1)
			{
				if (Barcode.Settings == null || !(Barcode.Settings is DataMatrixSettings))
					Barcode.Settings = new DataMatrixSettings();

				window = new Alnotor.Reporting.Barcoding.BarcodesFormSettings.DataMatrixFormSettings(Barcode, Control);
			}
			else
			{
				window = new Alnotor.Reporting.Barcoding.BarcodesFormSettings.CompositModeWindow(this.Barcode, Control);
			}

			window.Owner = Owner;
			// Manual startup is needed for Left and Top to take effect.
			window.WindowStartupLocation = WindowStartupLocation.Manual;
			window.Left = Pos.X;
			window.Top = Pos.Y;
			window.Show();
		}
	}
}
