using System.Windows;

namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    /// <summary>
    /// The text of an entry that could not be parsed.
    /// </summary>
    public class InvalidEntryEventArgs : RoutedEventArgs
    {
        public InvalidEntryEventArgs(RoutedEvent routedEvent, string entryText)
            : base(routedEvent)
        {
            EntryText = entryText;
        }

        public string EntryText { get; private set; }
    }
}
