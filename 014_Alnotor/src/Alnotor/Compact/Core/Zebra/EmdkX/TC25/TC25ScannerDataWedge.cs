/*
 * Gives the TC25 device the DataWedge scanner behaviour of its base class unchanged.
 */
namespace Alnotor.Compact.Core.Zebra.EmdkX.TC25
{
  public class TC25ScannerDataWedge : DataWedgeScannerBase
  {
    public TC25ScannerDataWedge(Android.Content.Context ctx) : base(ctx)
    {
    }
  }
}
