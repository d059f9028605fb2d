/*
 * Device reported as model "RT42U", reusing RD40TE_Scanner through its constructor that shows no
 * first-run alert.
 */
using Alnotor.IntegrationsLib.Emdoor;
using Alnotor.IntegrationsLib.Emdoor.RD40TE;

namespace Alnotor.IntegrationsLib.Emdoor__Saotron_.RT42U
{
    public class RT42UMobileComputer : EmdoorMobileComputer
    {
        protected override string Model => "RT42U";

        public RT42UMobileComputer(Android.Content.Context context) : base(context, new RD40TE_Scanner(context))
        {
        }
    }
}
