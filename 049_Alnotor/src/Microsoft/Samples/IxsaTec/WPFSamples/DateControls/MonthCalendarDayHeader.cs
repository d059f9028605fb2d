/*
 * A calendar day-header control with no members of its own; its static constructor makes WPF use
 * the default style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    public class MonthCalendarDayHeader : Control
    {
        static MonthCalendarDayHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MonthCalendarDayHeader), new FrameworkPropertyMetadata(typeof(MonthCalendarDayHeader)));
        }

        public MonthCalendarDayHeader(){}
    }
}
