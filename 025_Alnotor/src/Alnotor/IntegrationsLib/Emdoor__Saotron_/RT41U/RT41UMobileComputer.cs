/*
 * Device reported as model "RT41U", reusing RD40TE_Scanner through its constructor that shows no
 * first-run alert.
 */
using Alnotor.IntegrationsLib.Emdoor;
using Alnotor.IntegrationsLib.Emdoor.RD40TE;

namespace Alnotor.IntegrationsLib.Emdoor__Saotron_.RT41U
{
    public class RT41UMobileComputer : EmdoorMobileComputer
    {
        protected override string Model => "RT41U";

        public RT41UMobileComputer(Android.Content.Context context) : base(context, new RD40TE_Scanner(context))
        {
        }
    }
}
