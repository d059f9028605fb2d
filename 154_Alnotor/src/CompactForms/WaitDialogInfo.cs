/*
 * Pairs a progress dialog with the object that requested it.
 */
using Android.App;

namespace Alnotor.CompactForms
{
    class WaitDialogInfo
    {
        public object Caller { get; set; }
        public ProgressDialog Dialog { get; set; }
    }
}
