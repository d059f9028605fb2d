using System.Windows;
using System.Windows.Controls;

namespace AdornedControl
{
    /// <summary>
    /// A content control that shows its busy adorner (a wait indicator) while IsAdornerVisible is set. Written from
    /// its caller, LKAuthorizationPage.xaml (LKWait).
    /// </summary>
    public class AdornedControl : ContentControl
    {
        public static readonly DependencyProperty IsAdornerVisibleProperty =
            DependencyProperty.Register("IsAdornerVisible", typeof(bool), typeof(AdornedControl),
                new FrameworkPropertyMetadata(false, (d, e) => ((AdornedControl)d).Content = (bool)e.NewValue ? "..." : null));

        public bool IsAdornerVisible
        {
            get { return (bool)GetValue(IsAdornerVisibleProperty); }
            set { SetValue(IsAdornerVisibleProperty, value); }
        }
    }
}
