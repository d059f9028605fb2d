/*
 * A week-number control for the month calendar with no members of its own; its static constructor
 * makes WPF apply the default style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    public class MonthCalendarWeekNumber : Control
    {
        static MonthCalendarWeekNumber()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof (MonthCalendarWeekNumber), new FrameworkPropertyMetadata(typeof (MonthCalendarWeekNumber)));
        }

        public MonthCalendarWeekNumber()
        {
        }
    }
}
