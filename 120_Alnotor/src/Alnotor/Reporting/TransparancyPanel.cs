/*
 * A panel that places each child at the rectangle stored in its Rect attached property and does
 * not confine it to the panel's own area. Setting Rect through SetRect or Arrange makes the parent
 * panel re-arrange. ArrangeOverride then fills any NaN parts from the panel's size.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Alnotor.Reporting
{
	/// <summary>
	/// Кастомная панель, которая позволяет, в отличие от Grid, позиционировать
	/// элементы вне её.
	/// </summary>
	public class TransparancyPanel : System.Windows.Controls.Panel
	{
		/// <summary>
		/// Unset children keep the default zero-size rectangle at the origin, and every change goes
		/// through OnAttachedPropertyChanged.
		/// </summary>
		public static DependencyProperty RectProperty = DependencyProperty.RegisterAttached("Rect", typeof(Rect), typeof(TransparancyPanel),
			new FrameworkPropertyMetadata(new Rect(), OnAttachedPropertyChanged));

		public TransparancyPanel()
		{
		}

		[AttachedPropertyBrowsableForChildren]
		public static Rect GetRect(UIElement element)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			return (Rect)element.GetValue(RectProperty);
		}

		public static void SetRect(UIElement element, Rect value)
		{
			if (element == null)
				throw new ArgumentNullException("element");

			element.SetValue(RectProperty, value);
		}

		/// <summary>
		/// Only a FrameworkElement whose logical Parent is a TransparancyPanel triggers
		/// InvalidateArrange, and other owners of the value are ignored.
		/// </summary>
		static void OnAttachedPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var fe = obj as FrameworkElement;
			if (fe != null)
			{
				var gp = fe.Parent as TransparancyPanel;
				if (gp != null)
					gp.InvalidateArrange();
			}
		}

		public void Arrange(UIElement element, Rect rect)
		{
			element.SetValue(RectProperty, rect);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (UIElement element in Children)
			{
				var relRect = (Rect)element.GetValue(RectProperty);
				// For example, Rect(10, NaN, NaN, 20) in a panel 300 wide is arranged at (10, 0)
				// with size 300×20.
				if (Double.IsNaN(relRect.X))
					relRect.X = 0;
				if (Double.IsNaN(relRect.Y))
					relRect.Y = 0;
				if (Double.IsNaN(relRect.Width))
					relRect.Width = ActualWidth;
				if (Double.IsNaN(relRect.Height))
					relRect.Height = ActualHeight;

				// Rect.Empty cannot be arranged as it stands, so the child is collapsed to a zero
				// rectangle at the origin.
				if (relRect.IsEmpty)
					element.Arrange(new Rect(0, 0, 0, 0));
				else
					element.Arrange(relRect);
			}

			// The base implementation returns finalSize, so the panel claims all the space it was
			// offered.
			return base.ArrangeOverride(finalSize);
		}
	}
}
