/*
 * Configures and powers the Wi-Fi radio. Init removes an old access-point entry and then
 * provisions a new one from Settings through provisioning XML. Power changes use one of two paths,
 * chosen once by UseOCSLib. When ossvcs.dll can be loaded, NativeMethods switches the radio and
 * the call waits six seconds. Otherwise SetDevicePower drives the WLAN driver, which is located by
 * scanning the power-state registry value names, and it acts only when Connected differs from the
 * requested state.
 */
using System.Threading;
using System.Xml;
using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;

using Alnotor;

using Microsoft.WindowsMobile.Configuration;
using Microsoft.WindowsMobile.Status;
using Microsoft.Win32;

using ParcelshopAdvancedCommon.Utils;

/// <summary>
/// WLAN helper class
/// user has to call Init() and then on end of program PowerOffRadio()
/// </summary>
namespace ParcelshopAdvancedCommon.Radio
{
    public class WLANRadio : AbstractRadio
    {
        /// <summary>
        /// D0 is full power and D4 is off; only these two are passed to SetDevicePower here.
        /// </summary>
        private enum DevicePowerState
        {
            D0 = 0,
            D1 = 1,
            D2 = 2,
            D3 = 3,
            D4 = 4,
            Unspecified = -1
        }

        /// <summary>
        /// Device Power Name type (NDIS or Name)
        /// </summary>
        private const int POWER_NAME = 0x00000001;/*name is pmif_name*/

        /// <summary>
        /// System state property holding the current Wi-Fi radio power state
        /// </summary>
        private const SystemProperty WiFiPowerStateProperty = (SystemProperty)143;

        /// <summary>
        /// Change device power state
        /// </summary>
        /// <param name="pvDevice"></param>
        /// <param name="dwDeviceFlags">0: NDIS Device (default), 1: POWER_NAME</param>
        /// <param name="deviceState"></param>
        /// <returns></returns>
        [DllImport("coredll.dll", SetLastError = true)]
        static extern int SetDevicePower(string pvDevice, int dwDeviceFlags, DevicePowerState DeviceState);

        public override bool Connected()
        {
            object value = SystemState.GetValue(WiFiPowerStateProperty);
            // A missing value or 0 reads as not connected, and any non-zero value reads as
            // connected.
            bool connected = value != null && ((int)value) != 0;
            return connected;
        }

        /// <summary>
        /// Deletes the legacy access point entry (it's advisable to reset device after this operation)
        /// </summary>
        private void DeleteLegacyAccessPoints()
        {
            // The nocharacteristic element asks the provisioning engine to remove the named access
            // point instead of adding it.
            string strProvisioningXML = "<wap-provisioningdoc> <characteristic type=\"Wi-Fi\">   <characteristic type=\"access-point\">    <nocharacteristic type=\"INTERMEC\"/>   </characteristic> </characteristic></wap-provisioningdoc>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strProvisioningXML);
            // Only the provisioning call is guarded; its failure is logged and Init goes on to
            // SetupAccessPoint.
            try
            {
                ConfigurationManager.ProcessConfiguration(doc, false);
            }
            catch (Exception ex)
            {
                Log.Write("DeleteLegacyAccessPoints failed", ex);
            }
        }

        private string FindWLANDriverKey()
        {
            // Returned when no value name matches, so callers get an empty string rather than
            // null.
            string theFoundKey = string.Empty;
            string WLANDriverPowerManagementKeyContent = "{98C5250D-C29A-4985-AE5F-AFE5367E5006}";

            // http://msdn.microsoft.com/en-us/library/cc245560.aspx
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"System\CurrentControlSet\Control\Power\State", false);
            // Value names are checked in the order the registry returns them, and the first one
            // containing the marker text wins; the value data is not read.
            foreach (var nameKey in key.GetValueNames())
            {
                if (nameKey.IndexOf(WLANDriverPowerManagementKeyContent) >= 0)
                {
                    // OK, what we're searching for is WZC:\Drivers\BuiltIn\MRVEL_SD
                    return nameKey;
                }
            }
            return theFoundKey;
        }

        public override AbstractRadio.RadioType GetCommunicationType()
        {
            return AbstractRadio.RadioType.WLAN;
        }

        /// <summary>
        /// Null until the first read of UseOCSLib; after that the probe result is reused.
        /// </summary>
        private bool? _useocslib = null;
        public bool UseOCSLib
        {
            get
            {
                if (_useocslib.HasValue) 
                    return _useocslib.Value;

                // WM6 way:
                IntPtr libHandle = NativeMethods.LoadLibrary("ossvcs.dll");
                // The library is only probed: a non-zero handle sets true and is freed at once, so
                // nothing stays loaded.
                if (libHandle != IntPtr.Zero)
                {
                    _useocslib = true;
                    NativeMethods.FreeLibrary(libHandle);
                }
                else
                {
                    _useocslib = false;
                }

                return _useocslib.Value;
            }
        }
        
        public override void Init()
        {
            Log.Write("Init WLAN...");
            DeleteLegacyAccessPoints();
            SetupAccessPoint();
        }

        /// <summary>
        /// If the OCS lib is available, use it, otherwise use SetDevicePower()
        /// </summary>
        public override void PowerOffRadio()
        {
            Log.Write("Power Off WLAN...");
            // The OCS path switches the radio even if it is already off, and it always blocks the
            // calling thread for 6000 ms, which is 6 seconds.
            if (UseOCSLib)
            {
                NativeMethods.DisableWifiRadio();
                Thread.Sleep(6000);
            }
            else
            {
                // The fallback acts only when Connected reports the radio up, requesting D4 on the
                // driver found by name with the POWER_NAME flag.
                if (Connected())
                {
                    SetDevicePower(FindWLANDriverKey(), POWER_NAME, DevicePowerState.D4);
                }
            }
        }

        /// <summary>
        /// If the OCS lib is available, use it, otherwise use SetDevicePower()
        /// </summary>
        public override void PowerOnRadio()
        {
            Log.Write("Power On WLAN...");
            if (UseOCSLib)
            {
                NativeMethods.EnableWifiRadio();
                Thread.Sleep(6000);
            }
            else
            {
                // Mirrors PowerOffRadio: D0 is requested only when Connected reports the radio
                // down.
                if (!Connected())
                {
                    SetDevicePower(FindWLANDriverKey(), POWER_NAME, DevicePowerState.D0);
                }
            }
        }

        /// <summary>
        /// Sets wifi access point settings
        /// </summary>
        private void SetupAccessPoint()
        {
            // The network name and key are escaped, and Hidden becomes 1 or 0 from
            // Settings.HiddenNetwork, which is true only for the text YES in any letter case.
            string strProvisioningXML = "<wap-provisioningdoc> " +
                "<characteristic type=\"Wi-Fi\">" +
                "   <characteristic type=\"access-point\">" +
                "    <characteristic type=\"" + EscapeXml(Settings.Instance.WlanNetworkName) + "\">" +
                "      <parm name=\"AdHoc\" value=\"0\"/>" +
                "     <parm name=\"Authentication\" value=\"7\"/>" +
                "     <parm name=\"DestId\" value=\"{436EF144-B4FB-4863-A041-8F905A62C572}\"/>" +
                "     <parm name=\"EAPType\" value=\"25\"/>" +
                "     <parm name=\"Encryption\" value=\"6\"/>" +
                "     <parm name=\"KeyIndex\" value=\"1\"/>" +
                "     <parm name=\"KeyProvided\" value=\"0\"/>" +
                "     <parm name=\"NetworkKey\" value=\"" + EscapeXml(Settings.Instance.WlanNetworkKey) + "\"/>" +
                "     <parm name=\"Use8021x\" value=\"1\"/>" +
                "     <parm name=\"Hidden\" value=\"" + (Settings.Instance.HiddenNetwork ? "1" : "0") + "\"/>" +
                "   </characteristic>" +
                "  </characteristic>" +
                " </characteristic>" +
                "</wap-provisioningdoc>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strProvisioningXML);
            try
            {
                ConfigurationManager.ProcessConfiguration(doc, false);
            }
            catch (Exception ex)
            {
                Log.Write("SetupAccessPoint failed", ex);
            }
        }

        /// <summary>
        /// Escapes the same way as GPRSConnectionHelper, e.g. a key Tom's becomes Tom&amp;apos;s;
        /// null and empty values come back unchanged.
        /// </summary>
        private static string EscapeXml(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")
                .Replace("\"", "&quot;").Replace("'", "&apos;");
        }
    }
}
