/*
 * Delegate signature for progress events, such as IDataConverter.ProgressChanged.
 */
namespace Alnotor.ZalvaVik
{
    public delegate void ProgressEventHandler(object sender, ProgressInfo e);
}
