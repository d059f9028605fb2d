using Android.Content;
using Alnotor.IntegrationsLib.Emdoor__Saotron_;

namespace Alnotor.IntegrationsLib.Generalscan
{
    /// <summary>
    /// Base for General Scan scanners, whose decode wedge sends each scan as a broadcast: the Emdoor
    /// (Saotron) broadcast scanner, whose action, settings alert and intent reading each model gives.
    /// </summary>
    public abstract class GeneralscanScanner : EmdoorScanner
    {
        public GeneralscanScanner(Context context) : base(context) { }
    }
}
