using Alnotor;
using Alnotor.Compact.Plugin.WMGSM;
using ParcelshopAdvancedCommon.Utils;

/// <summary>
/// GPRS helper class
/// user has to call Init() and then on end of program PowerOffRadio()
/// </summary>
namespace ParcelshopAdvancedCommon.Radio
{
    /// <summary>
    /// GPRS radio built on GPRSConnectionHelper for settings and status, and on GSMRadioHelper for
    /// power.
    /// </summary>
    public class GPRSRadio : AbstractRadio
    {
        public override bool Connected()
        {
            return GPRSConnectionHelper.Instance.IsConnected;
        }

        /// <summary>
        /// Deletes every GPRS setting from registry (it's advisable to reset device after this operation)
        /// </summary>
        private void DeleteLegacyGPRSConnections()
        {
            GPRSConnectionHelper.Instance.DeleteLegacyGPRSConnections();
        }

        public override AbstractRadio.RadioType GetCommunicationType()
        {
            return AbstractRadio.RadioType.GPRS;
        }

        public override void Init()
        {
            Log.Write("Init GPRS...");
            // The old entries are deleted before the new one is written, so the configured
            // provider replaces the connections removed here.
            DeleteLegacyGPRSConnections();
            SetupGPRSConnection();
        }

        public override void PowerOffRadio()
        {
            Log.Write("Power Off GPRS...");
            // With UseOCSLib the switch-off is always sent. Otherwise it is sent only while
            // connected, so a radio that is already off is left alone.
            if (GSMRadioHelper.Instance.UseOCSLib || Connected())
            {
                GSMRadioHelper.Instance.SwitchOff();
            }
        }

        public override void PowerOnRadio()
        {
            Log.Write("Power On GPRS...");
            // Mirrors PowerOffRadio: sent always with UseOCSLib, otherwise only while not
            // connected.
            if (GSMRadioHelper.Instance.UseOCSLib || !Connected())
            {
                GSMRadioHelper.Instance.SwitchOn();
            }
        }

        /// <summary>
        /// Sets GPRS internet connection settings
        /// </summary>
        private void SetupGPRSConnection()
        {
            // Failures are logged and swallowed, so Init finishes even when provisioning is
            // rejected.
            try
            {
                GPRSConnectionHelper.Instance.SetupGPRSConnection(Settings.Instance.GprsProvider, Settings.Instance.GprsUsername,
                        Settings.Instance.GprsPassword, Settings.Instance.GprsApn);
            }
            catch (System.Exception ex)
            {
                Log.Write("SetupGPRSConnection failed", ex);
            }
        }
    }
}
