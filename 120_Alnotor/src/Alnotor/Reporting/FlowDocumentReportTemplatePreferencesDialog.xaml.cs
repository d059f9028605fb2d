/*
 * Lets the user edit a report template's paper size, orientation, page width and height, borders,
 * margins and layout flags. Assigning ReportTemplate copies the template's values into the
 * controls, or disables the window when it is null. OK parses the inputs and writes them back onto
 * the template and its document, while Cancel closes with a false result. Width and height are
 * shown in millimetres but stored on the document in 96-per-inch pixels. Picking a paper size
 * refills width and height from that size, and changing orientation swaps the two boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Logika interakcji dla klasy FlowDocumentReportTemplatePreferencesDialog.xaml
	/// </summary>
	public partial class FlowDocumentReportTemplatePreferencesDialog : Window
	{
		/// <summary>
		/// 96 pixels per inch over 25.4 mm per inch gives about 3.78 pixels per millimetre, so 210
		/// mm becomes about 793.7 pixels.
		/// </summary>
		const double MillimetersToPixels = 96.0 / 25.4;

		public FlowDocumentReportTemplatePreferencesDialog()
		{
			this.InitializeComponent();
		}

		FlowDocumentReportTemplate reportTemplate;
		public FlowDocumentReportTemplate ReportTemplate
		{
			get { return this.reportTemplate; }
			set
			{
				// Assigning the same instance again does not reload the controls.
				if (this.reportTemplate == value)
					return;

				this.reportTemplate = value;
				this.OnReportTemplateChanged();
			}
		}

		protected virtual void OnReportTemplateChanged()
		{
			if (this.reportTemplate == null)
			{
				this.IsEnabled = false;
				return;
			}

			// IndexOf gives -1 when the size is not in the list, which clears the selection.
			// Setting the selection can raise the paper size and orientation handlers, so width
			// and height are written only after both selections are set, and the document's values
			// win.
			this.paperSizeBox.SelectedIndex = this.paperSizeBox.Items.IndexOf(this.reportTemplate.PageMediaSize);
			if (this.reportTemplate.PageOrientation == System.Printing.PageOrientation.Landscape)
				this.paperOrientationListBox.SelectedIndex = 1;
			else
				this.paperOrientationListBox.SelectedIndex = 0;

			// A PageWidth of 793.7 pixels divided by 3.78 becomes "210", because "0.##" drops
			// trailing zeros.
			this.widthBox.Text = Math.Round(this.reportTemplate.Document.PageWidth / MillimetersToPixels, 2).ToString("0.##");
			this.heightBox.Text = Math.Round(this.reportTemplate.Document.PageHeight / MillimetersToPixels, 2).ToString("0.##");

			// When all four borders are equal, one shared box is shown; otherwise each side gets
			// its own box.
			if (this.reportTemplate.PageBordersBottom == this.reportTemplate.PageBordersLeft
				&& this.reportTemplate.PageBordersLeft == this.reportTemplate.PageBordersRight
				&& this.reportTemplate.PageBordersRight == this.reportTemplate.PageBordersTop)
			{
				this.equalBorders.IsChecked = true;
				this.pageBordersAll.Text = this.reportTemplate.PageBordersAll.ToString();
			}
			else
			{
				this.differendBorders.IsChecked = true;
				this.pageBordersBottom.Text = this.reportTemplate.PageBordersBottom.ToString();
				this.pageBordersLeft.Text = this.reportTemplate.PageBordersLeft.ToString();
				this.pageBordersRight.Text = this.reportTemplate.PageBordersRight.ToString();
				this.pageBordersTop.Text = this.reportTemplate.PageBordersTop.ToString();
			}

			// Margins are shown in the template's own units, without millimetre conversion.
			this.pageMarginsBottom.Text = Math.Round(this.reportTemplate.PagePadding.Bottom, 2).ToString("0.##");
			this.pageMarginsLeft.Text = Math.Round(this.reportTemplate.PagePadding.Left, 2).ToString("0.##");
			this.pageMarginsRight.Text = Math.Round(this.reportTemplate.PagePadding.Right, 2).ToString("0.##");
			this.pageMarginsTop.Text = Math.Round(this.reportTemplate.PagePadding.Top, 2).ToString("0.##");

			this.useFullParerSizeBox.IsChecked = this.reportTemplate.UseFullPaperSize;
			this.tilePrintedPagesBox.IsChecked = this.reportTemplate.TilePrintedPages;

			this.IsEnabled = true;
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// Borders are whole numbers; the dialog stays open while a border box is empty or
			// holds a decimal separator.
			int bordersAll = 0, bordersBottom = 0, bordersLeft = 0, bordersRight = 0, bordersTop = 0;
			// With equal borders only the shared box is parsed; otherwise the && chain stops at
			// the first box that fails.
			if (this.equalBorders.IsChecked == true
				? !int.TryParse(this.pageBordersAll.Text, out bordersAll)
				: !(int.TryParse(this.pageBordersBottom.Text, out bordersBottom)
					&& int.TryParse(this.pageBordersLeft.Text, out bordersLeft)
					&& int.TryParse(this.pageBordersRight.Text, out bordersRight)
					&& int.TryParse(this.pageBordersTop.Text, out bordersTop)))
				return;

			// With no paper size selected, the template gets the Unknown size name.
			var mediaSize = this.paperSizeBox.SelectedItem as PageMediaSizeItem;
			if (mediaSize == null)
				this.reportTemplate.PageMediaSizeName = System.Printing.PageMediaSizeName.Unknown;
			else
				this.reportTemplate.PageMediaSizeName = mediaSize.MediaSize;

			// The typed millimetres are rounded to two places and then turned back into pixels.
			this.reportTemplate.Document.PageWidth = Math.Round(this.widthBox.ValueDouble, 2) * MillimetersToPixels;
			this.reportTemplate.Document.PageHeight = Math.Round(this.heightBox.ValueDouble, 2) * MillimetersToPixels;

			// Only index 0 means portrait; any other index, including no selection, gives
			// landscape.
			if (this.paperOrientationListBox.SelectedIndex == 0)
				this.reportTemplate.PageOrientation = System.Printing.PageOrientation.Portrait;
			else
				this.reportTemplate.PageOrientation = System.Printing.PageOrientation.Landscape;

			if (this.equalBorders.IsChecked == true)
			{
				// Borders were parsed as whole numbers at the start of the handler.
				this.reportTemplate.PageBordersAll = bordersAll;
			}
			else
			{
				this.reportTemplate.PageBordersBottom = bordersBottom;
				this.reportTemplate.PageBordersLeft = bordersLeft;
				this.reportTemplate.PageBordersRight = bordersRight;
				this.reportTemplate.PageBordersTop = bordersTop;
			}

			// Thickness takes its sides in the order left, top, right, bottom.
			this.reportTemplate.PagePadding = new Thickness(this.pageMarginsLeft.ValueDouble, this.pageMarginsTop.ValueDouble, this.pageMarginsRight.ValueDouble, this.pageMarginsBottom.ValueDouble);

			this.reportTemplate.UseFullPaperSize = this.useFullParerSizeBox.IsChecked.Value;
			this.reportTemplate.TilePrintedPages = this.tilePrintedPagesBox.IsChecked.Value;

			this.DialogResult = true;
			this.Close();
		}

		private void paperSizeBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var mediaSize = this.paperSizeBox.SelectedItem as PageMediaSizeItem;
			if (mediaSize != null)
			{
				if (this.widthBox != null)
				{
					// The orientation list can still be null if this event fires before that
					// control is connected.
					bool landscape = this.paperOrientationListBox != null && this.paperOrientationListBox.SelectedIndex == 1;
					var width = landscape ? mediaSize.Height : mediaSize.Width;
					var height = landscape ? mediaSize.Width : mediaSize.Height;
					this.widthBox.Text = Math.Round(width / MillimetersToPixels, 2).ToString("0.##");
					this.heightBox.Text = Math.Round(height / MillimetersToPixels, 2).ToString("0.##");
				}
			}
		}

		/// <summary>
		/// A 210 × 297 page becomes 297 × 210. The paper size handler already orients new sizes, so
		/// only the current values are swapped here.
		/// </summary>
		private void paperOrientationListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.widthBox != null)
			{
				var t = this.widthBox.Text;
				this.widthBox.Text = this.heightBox.Text;
				this.heightBox.Text = t;
			}
		}
	}
}
