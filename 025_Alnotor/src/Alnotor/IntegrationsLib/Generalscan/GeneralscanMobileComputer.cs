using Android.Content;
using Alnotor.IntegrationsLib.Emdoor;

namespace Alnotor.IntegrationsLib.Generalscan
{
    /// <summary>
    /// Base for General Scan terminals: as the Emdoor (Saotron) ones, a model string and one broadcast scanner.
    /// </summary>
    public abstract class GeneralscanMobileComputer : EmdoorMobileComputer
    {
        public GeneralscanMobileComputer(Context context, GeneralscanScanner scanner) : base(context, scanner) { }

        protected override string GetManufacturer()
        {
            return "Generalscan";
        }
    }
}
