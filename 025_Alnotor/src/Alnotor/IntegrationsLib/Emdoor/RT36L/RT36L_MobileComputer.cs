/*
 * Device reported as model "RTT40L", built with an RT36L_Scanner for the given context.
 */
namespace Alnotor.IntegrationsLib.Emdoor.RT36L
{
    public class RT36L_MobileComputer : EmdoorMobileComputer
    {
        protected override string Model => "RTT40L";
                

        public RT36L_MobileComputer(Android.Content.Context context) : base(context, new RT36L_Scanner(context)) { }
    }
}
