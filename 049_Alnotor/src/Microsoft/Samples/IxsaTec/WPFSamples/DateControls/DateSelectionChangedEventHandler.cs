/*
 * Handler signature taking a sender object and a DateSelectionChangedEventArgs instance.
 */
namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    public delegate void DateSelectionChangedEventHandler(object sender, DateSelectionChangedEventArgs e);
}
