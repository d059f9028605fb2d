/*
 * Device reported as model "RT42G", built with an RT42GScanner, which reads a barcode type name
 * from each broadcast.
 */
using Alnotor.IntegrationsLib.Emdoor;
using Alnotor.IntegrationsLib.Emdoor.RT36L;

namespace Alnotor.IntegrationsLib.Emdoor__Saotron_.RT42G
{
    public class RT42GMobileComputer : EmdoorMobileComputer
    {
        protected override string Model => "RT42G";

        public RT42GMobileComputer(Android.Content.Context context) : base(context, new RT42GScanner(context))
        {
        }
    }
}
