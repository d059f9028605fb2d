/*
 * Delegate signature for work-completed notifications that carry a WorkCompleteInfo.
 */
namespace Alnotor.ZalvaVik
{
    public delegate void WorkCompletedEventHandler(object sender, WorkCompleteInfo e);
}
