using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The header of a visible column: its title, the splitter that resizes it, the delimiter line shown
	/// while resizing; dragging the header moves the column.
	/// </summary>
	public class SpreadsheetVirtualColumn : ContentControl
	{
		private readonly SpreadsheetVirtualView view;
		private readonly TextBlock title = new TextBlock { TextAlignment = TextAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
		private SpreadsheetColumn spreadsheetColumn;
		private Rect bounds;
		private Point dragFrom;

		public SpreadsheetVirtualColumn(SpreadsheetVirtualView view)
		{
			this.view = view;
			Splitter = new SpreadsheetVirtualColumnSplitter(this);
			Delimeter = new Border { Width = 1, Background = Brushes.Gray, HorizontalAlignment = HorizontalAlignment.Right, Visibility = Visibility.Collapsed };
			Grid grid = new Grid();
			grid.Children.Add(new Border { Height = 24, VerticalAlignment = VerticalAlignment.Top, Background = Brushes.WhiteSmoke, BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0, 0, 1, 1), Child = title });
			grid.Children.Add(Delimeter);
			Content = grid;
		}

		public SpreadsheetVirtualView View
		{
			get { return view; }
		}

		public SpreadsheetVirtualColumnSplitter Splitter { get; private set; }

		public Border Delimeter { get; private set; }

		public ContextMenu HeaderContextMenu
		{
			get { return ContextMenu; }
			set { ContextMenu = value; }
		}

		public SpreadsheetColumn SpreadsheetColumn
		{
			get { return spreadsheetColumn; }
			set
			{
				spreadsheetColumn = value;
				title.Text = value == null ? null : value.Title;
			}
		}

		public new void Arrange(Rect rect)
		{
			bounds = rect;
			Width = rect.Width;
			base.Arrange(rect);
		}

		public Rect Bounds
		{
			get { return bounds; }
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			dragFrom = e.GetPosition(view);
			CaptureMouse();
			base.OnMouseLeftButtonDown(e);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (IsMouseCaptured)
			{
				ReleaseMouseCapture();
				double shift = e.GetPosition(view).X - dragFrom.X;
				if (shift != 0 && spreadsheetColumn != null)
					view.ReorderColumn(spreadsheetColumn.Index, bounds.Left + shift, bounds.Width);
			}
			base.OnMouseLeftButtonUp(e);
		}
	}
}
