/*
 * Keeps one GPRS radio and one WLAN radio behind a lazily created singleton and applies the GprsOn
 * and WlanOn settings to them. Connection checks, Init and PowerOnRadio act only on radios enabled
 * in Settings, while PowerOffRadio always switches off both.
 */
using ParcelshopAdvancedCommon.Utils;

namespace ParcelshopAdvancedCommon.Radio
{
    public class RadioManager
    {
        private static RadioManager instance;
        /// <summary>
        /// Each radio is created on first access to its property, even by PowerOffRadio when that
        /// radio is disabled.
        /// </summary>
        private AbstractRadio gprsRadio = null;
        private AbstractRadio wlanRadio = null;

        public AbstractRadio GprsRadio
        {
            get
            {
                if (gprsRadio == null)
                {
                    gprsRadio = new GPRSRadio();
                }
                return gprsRadio;
            }
        }

        public AbstractRadio WlanRadio
        {
            get
            {
                if (wlanRadio == null)
                {
                    wlanRadio = new WLANRadio();
                }
                return wlanRadio;
            }
        }

        private RadioManager()
        {
        }

        public bool ConnectedToAnyNetwork()
        {
            return ConnectedToGPRS() || ConnectedToWLAN();
        }

        public bool ConnectedToGPRS()
        {
            // A disabled radio counts as not connected even if it is up; the setting is checked
            // first, so a disabled radio's Connected is never queried.
            return Settings.Instance.GprsOn && GprsRadio.Connected();
        }

        public bool ConnectedToWLAN()
        {
            return Settings.Instance.WlanOn && WlanRadio.Connected();
        }

        public void Init()
        {
            if (Settings.Instance.GprsOn)
            {
                GprsRadio.Init();
            }
            if (Settings.Instance.WlanOn)
            {
                WlanRadio.Init();
            }
        }

        public void PowerOffRadio()
        {
            // Called for both radios regardless of settings, so a radio disabled in settings is
            // still powered down.
            GprsRadio.PowerOffRadio();
            WlanRadio.PowerOffRadio();
        }

        public void PowerOnRadio()
        {
            if (Settings.Instance.GprsOn)
            {
                GprsRadio.PowerOnRadio();
            }
            if (Settings.Instance.WlanOn)
            {
                WlanRadio.PowerOnRadio();
            }
        }

        public static RadioManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RadioManager();
                }
                return instance;
            }
        }
    }
}
