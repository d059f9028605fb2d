using System.Windows.Controls;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    /// <summary>
    /// A day of the month calendar's list.
    /// </summary>
    public class MonthCalendarItem : ListBoxItem
    {
    }
}
