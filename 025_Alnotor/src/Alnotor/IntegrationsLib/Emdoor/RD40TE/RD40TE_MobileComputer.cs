namespace Alnotor.IntegrationsLib.Emdoor.RD40TE
{
    public class RD40TE_MobileComputer : EmdoorMobileComputer
    {
        protected override string Model => "RTT40";
        /// <summary>
        /// This alert is passed to the scanner, whose base shows it on first run.
        /// </summary>
        static string _settingsAlertMessage = "To scan correctly, you need to launch the 'Scanner configuration' application, enter the 'General Settings' menu and turn off the 'Widget input mode' option.";

        public RD40TE_MobileComputer(Android.Content.Context context) : base(context, new RD40TE_Scanner(context, _settingsAlertMessage)) { }
    }
}
