using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    /// <summary>
    /// Displays the month title in the MonthCalendar
    /// </summary>
    public class MonthCalendarTitle : Control
    {
        /// <summary>
        /// Static class initializer
        /// </summary>
        static MonthCalendarTitle()
        {
            // Makes the control take its default style from the theme entry keyed by this type
            // rather than by Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarTitle), new FrameworkPropertyMetadata(typeof(MonthCalendarTitle)));
        }
    }
}
