/*
 * Lets the user drag to resize a spreadsheet column. A left press captures the mouse and shows the
 * column's delimiter. Each move sets the column width from the drag distance and rearranges the
 * columns. Release hides the delimiter and redraws the spreadsheet.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Interaction logic for SpreadsheetVirtualColumnSplitter.xaml
	/// </summary>
	public partial class SpreadsheetVirtualColumnSplitter : UserControl
	{
		public SpreadsheetVirtualColumnSplitter(SpreadsheetVirtualColumn virtualColumn)
		{
			this.virtualColumn = virtualColumn;
			this.InitializeComponent();
		}

		protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
		{
			leftmousedown = true;
			// The start point and start width are kept in screen coordinates, so the drag distance
			// stays right while the splitter itself moves.
			mouseLocation = this.PointToScreen(e.MouseDevice.GetPosition(this));
			windowWidth = virtualColumn.Width;
			virtualColumn.Delimeter.Visibility = Visibility.Visible;

			this.CaptureMouse();
			base.OnMouseLeftButtonDown(e);
		}

		protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
		{
			if (leftmousedown)
			{
				Point currentLocation = this.PointToScreen(e.MouseDevice.GetPosition(this));
				// Width is the start width plus the horizontal drag. Starting at 100 and moving
				// from X 500 to 420 gives 20, and any result at or below 8 becomes 9.
				virtualColumn.SpreadsheetColumn.Width = windowWidth - mouseLocation.X + currentLocation.X;
				if (virtualColumn.SpreadsheetColumn.Width <= 8D)
					virtualColumn.SpreadsheetColumn.Width = 9D;

				virtualColumn.View.ArrangeColumns();
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
		{
			// The flag stops a release that had no press on this control from hiding the delimiter
			// or redrawing.
			if (leftmousedown)
			{
				leftmousedown = false;
				this.ReleaseMouseCapture();
				virtualColumn.Delimeter.Visibility = Visibility.Collapsed;
				virtualColumn.View.InvalidateSpreadsheet();
			}
			base.OnMouseLeftButtonUp(e);
		}

		private SpreadsheetVirtualColumn virtualColumn;


		private Point mouseLocation;
		private double windowWidth;
		private bool leftmousedown;
	}
}
