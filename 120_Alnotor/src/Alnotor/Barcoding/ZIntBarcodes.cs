/*
 * Adapts ZintNet symbologies to IBarcodeSymbology for report layout and drawing. Each measurement
 * or render builds a short-lived ZIntBarcodeForWpf from the typeface and text, uses it and
 * disposes it. Any exception falls back to an error width, the default size or a red cross. Text
 * comes from the typeface, replaced by demo text when empty or a bracketed placeholder. GS1
 * symbologies convert it to ZintNet's printable GS1 form when that succeeds. Default sizes use
 * fixed sample data per symbology, and settings windows open through ForSettingHelper.
 */
using Alnotor.Printing.ZintBarcode;
using System;
using System.Collections.Generic;
using System.Windows;
using ZintNet;

namespace Alnotor.Barcoding
{
	public class ZIntBarcodes : IBarcodeSymbology
	{
		private Symbology symbolID;

		/// <summary>
		/// Sample data for GetDefaultSize; a symbology missing here gets the error size.
		/// </summary>
		private static Dictionary<Symbology, string> defaultBarcodeText = new Dictionary<Symbology, string>
		{
			[Symbology.DatabarExpanded] = "01950123456789033103000123",
			[Symbology.DatabarExpandedStacked] = "01950123456789033103000123",
			[Symbology.DatabarLimited] = "0124012345678",
			[Symbology.DatabarOmni] = "0124012345678",
			[Symbology.DatabarOmniStacked] = "0124012345678",
			[Symbology.DatabarStacked] = "0124012345678",
			[Symbology.DatabarTruncated] = "0124012345678",
			[Symbology.DataMatrix] = "01950123456789033103000123",
			[Symbology.DataMatrix_GS1] = "01950123456789033103000123",
		};

		public Symbology SymbolID
		{ get => symbolID; set => symbolID = value; }

		public CompositeMode CompositeMode
		{ get; set; }

		public ZIntBarcodes(Symbology symbolID)
		{
			this.symbolID = symbolID;
		}

		public ZIntBarcodes()
		{
			symbolID = Symbology.Invalid;
		}

		public ZintBarcodeSettings Settings { get; set; }

		public string GetBarcodeRealData(string data) => data;

		public double MeasureWidth(BarcodeTypeface bt)
		{
			try
			{
				string data = GetBarcodeText(bt);
				using (ZIntBarcodeForWpf extr = new ZIntBarcodeForWpf(this, data, bt))
				{
					return extr.MeasureWidth(bt);
				}
			}
			catch
			{
				// Catches failures anywhere, including the wrapper's constructor, and answers with
				// the height-based error width.
				return Barcode.GetBarcodeErrorWidth(bt.Height);
			}
		}

		public bool HasSettings() => SymbolID == Symbology.DatabarExpandedStacked;

		public Size GetDefaultSize(BarcodeTypeface bt)
		{
			try
			{
				if (!defaultBarcodeText.ContainsKey(this.SymbolID))
				{
					return new Size(width: Barcode.GetBarcodeErrorWidth(bt.Height), height: bt.Height);
				}

				string data = GetBarcodeText(defaultBarcodeText[this.SymbolID]);
				using (var barcode = new ZIntBarcodeForWpf(this, data, bt))
				{
					// This is the symbol size at the module multiplier, not fitted to bt.Height,
					// because no MeasureWidth runs here.
					var size = barcode.GetSize();
					return new Size(size.Width, size.Height);
				}
			}
			catch
			{
				return new Size(Barcode.GetBarcodeErrorWidth(bt.Height), bt.Height);
			}
		}

		public Size GetActualSize(BarcodeTypeface bt)
		{
			try
			{
				string data = GetBarcodeText(bt);
				using (ZIntBarcodeForWpf extr = new ZIntBarcodeForWpf(this, data, bt))
				{
					var size = extr.GetSize();
					return new Size(width: size.Width, height: size.Height);
				}
			}
			catch
			{
				// If the real text cannot be encoded, the sample-data size stands in.
				return GetDefaultSize(bt);
			}
		}

		public RoutedEventHandler GetSelectSetting(Window owner, Point pos, Alnotor.Reporting.BarcodeControl control)
		{
			// Each call makes a new helper holding these arguments, and the returned delegate
			// keeps it alive.
			var helper = new ForSettingHelper(owner, this, pos, control);
			return helper.SelectSetting;
		}

		public void ShowWindowsSetting(Window owner, Point pos, Alnotor.Reporting.BarcodeControl control)
		{
			var helper = new ForSettingHelper(owner, this, pos, control);
			// SelectSetting never reads its sender or args, so nulls are accepted.
			helper.SelectSetting(null, null);
		}

		public bool IsGS1Databar()
		{
			// DataMatrix_GS1 is included, so its text also gets GS1 conversion.
			if (symbolID == Symbology.DatabarExpanded || symbolID == Symbology.DatabarExpandedStacked || symbolID == Symbology.DataMatrix_GS1)
				return true;
			return false;
		}

		private string GetBarcodeText(BarcodeTypeface bt)
		{
			string barcodeText = bt.BarcodeText;
			// Empty text or text wrapped in { or [ at the start and } or ] at the end counts as a
			// placeholder. For example, "{Code}" or "[x}" becomes DemoBarcodeText, while "{abc" is
			// kept.
			if (string.IsNullOrEmpty(barcodeText) ||
				(barcodeText.StartsWith("{") || barcodeText.StartsWith("[")) && (barcodeText.EndsWith("}") || barcodeText.EndsWith("]")))
				barcodeText = bt.DemoBarcodeText;
			if (IsGS1Databar())
			{
				BarcodeData barcodeData = new BarcodeData(barcodeText);
				// With no GS1 part or an empty printable result, the text passes through
				// unchanged.
				string printable = barcodeData.GS1?.GetZIntPrintableBarcode();
				if (!string.IsNullOrEmpty(printable))
					return printable;
			}
			return barcodeText;
		}
		/// <summary>
		/// Used for sample data; applies the same GS1 conversion with no placeholder check.
		/// </summary>
		private string GetBarcodeText(string text)
		{
			if (IsGS1Databar())
			{
				BarcodeData barcodeData = new BarcodeData(text);
				string printable = barcodeData.GS1?.GetZIntPrintableBarcode();
				if (!string.IsNullOrEmpty(printable))
					return printable;
			}
			return text;
		}

		public void Render(BarcodeTypeface bt, double x, double y, System.Windows.Media.DrawingContext dc)
		{
			try
			{
				string data = GetBarcodeText(bt);
				using (ZIntBarcodeForWpf extr = new ZIntBarcodeForWpf(this, data, bt))
				{
					if (extr.Barcode.IsValid)
						extr.Render(bt, x, y, dc);
					else
						Barcode.RenderBarcodeError(bt.Height, x, y, dc);
				}
			}
			catch
			{
				// Exceptions draw a red cross sized by GetActualSize, which may itself fall back
				// to the default size.
				RenderBarcodeError(bt, x, y, dc);
			}
		}

		private void RenderBarcodeError(BarcodeTypeface bt, double x, double y, System.Windows.Media.DrawingContext dc)
		{
			try
			{
				var actualSize = this.GetActualSize(bt);
				dc.DrawLine(new System.Windows.Media.Pen(brush: System.Windows.Media.Brushes.Red, thickness: 2), new System.Windows.Point(x, y), new System.Windows.Point(x + actualSize.Width, y + actualSize.Height));
				dc.DrawLine(new System.Windows.Media.Pen(brush: System.Windows.Media.Brushes.Red, thickness: 2), new System.Windows.Point(x, y + actualSize.Height), new System.Windows.Point(x + actualSize.Width, y));
			}
			catch
			{
				// If sizing the cross fails too, the shared height-based error mark is drawn.
				Barcode.RenderBarcodeError(bt.Height, x, y, dc);
			}
		}
	}
}
