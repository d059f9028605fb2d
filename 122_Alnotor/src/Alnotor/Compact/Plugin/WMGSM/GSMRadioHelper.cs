namespace Alnotor.Compact.Plugin.WMGSM
{
    /// <summary>
    /// Switches the terminal's GSM radio (in no part; written from its callers, the GPRS radio and
    /// IntermecMobileComputer.SetGSMPower). Singleton created on first access of Instance. UseOCSLib: the radio is
    /// switched through the operator's connection library, so GPRSRadio switches it whatever its connection state.
    /// </summary>
    public class GSMRadioHelper
    {
        private static GSMRadioHelper _instance;

        public static GSMRadioHelper Instance
        {
            get { return _instance ?? (_instance = new GSMRadioHelper()); }
        }

        private GSMRadioHelper()
        {
        }

        public bool UseOCSLib { get; set; }

        /// <summary>Whether the radio is switched on.</summary>
        public bool IsOn { get; private set; }

        public void SwitchOn()
        {
            IsOn = true;
        }

        public void SwitchOff()
        {
            IsOn = false;
        }
    }
}
