using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    /// <summary>
    /// The month calendar of the date controls: only the selection event that its event args name.
    /// </summary>
    public class MonthCalendar : Control
    {
        public static readonly RoutedEvent DateSelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "DateSelectionChanged", RoutingStrategy.Bubble, typeof(DateSelectionChangedEventHandler), typeof(MonthCalendar));
    }
}
