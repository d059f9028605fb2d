/*
 * Declares scanner states and a handler delegate receiving sender and state.
 */
using Android.Content;



namespace Alnotor.Warehouse.Compact
{
  public enum ScannerState
  {
    On,
    Accepted,
    Canceled
  }

  public delegate void ScannerResultEventHandler(object sender, ScannerState result);
}
