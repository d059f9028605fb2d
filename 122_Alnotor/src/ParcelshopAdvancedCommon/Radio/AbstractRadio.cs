/*
 * Declares the contract every concrete radio implements: report its type, configure itself through
 * Init, report whether it is connected, and switch its power on or off.
 */
namespace ParcelshopAdvancedCommon.Radio
{
    public abstract class AbstractRadio
    {
        public enum RadioType
        {
            GPRS = 1,
            WLAN = 2
        }

        public abstract AbstractRadio.RadioType GetCommunicationType();

        public abstract void Init();
      
        public abstract bool Connected();

        public abstract void PowerOnRadio();

        public abstract void PowerOffRadio();

    }
}
