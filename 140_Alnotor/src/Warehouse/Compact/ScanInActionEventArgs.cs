/*
 * Event data carrying a barcode string and an Action, both given to the constructor and settable
 * later.
 */
namespace Alnotor.Warehouse.Compact
{
    public class ScanInActionEventArgs : System.EventArgs
    {
        public string Barcode { get; set; }

        public Action Action { get; set; }

        public ScanInActionEventArgs(string barcode, Action action)
        {
            Barcode = barcode;
            this.Action = action;
        }
    }
}
