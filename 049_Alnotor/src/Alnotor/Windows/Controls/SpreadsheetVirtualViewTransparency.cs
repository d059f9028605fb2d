/*
 * Panel that places each child at the Rect read by reflection from its public Bounds property, and
 * paints its Background only when that is set and is not the Brushes.Transparent brush.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Reflection;
using System.Windows;

namespace Alnotor.Windows.Controls
{
	public class SpreadsheetVirtualViewTransparency : Panel
	{
		public SpreadsheetVirtualViewTransparency()
			: base()
		{
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (UIElement element in this.Children)
			{
				PropertyInfo p = element.GetType().GetProperty("Bounds");
				// Children without a Bounds property holding a Rect are skipped and never arranged
				// by this panel.
				if (p == null) continue;

				object valueObject = p.GetValue(element, null);
				if (!(valueObject is Rect)) continue;
				Rect r = (Rect)valueObject;
				element.Arrange(r);
			}
			return finalSize;
		}

		protected override void OnRender(DrawingContext dc)
		{
			// Brushes are compared by reference, so another transparent brush instance is still
			// drawn.
			if (this.Background != null && this.Background != Brushes.Transparent)
				dc.DrawRectangle(Background, null, new Rect(0, 0, this.ActualWidth, this.ActualHeight));
			base.OnRender(dc);
		}
	}
}
