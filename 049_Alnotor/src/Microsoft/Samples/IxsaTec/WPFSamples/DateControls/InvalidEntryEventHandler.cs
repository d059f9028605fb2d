/*
 * Handler signature taking a sender object and an InvalidEntryEventArgs instance.
 */
namespace Microsoft.Samples.IxsaTec.WPFSamples.DateControls
{
    public delegate void InvalidEntryEventHandler(object sender, InvalidEntryEventArgs e);
}
