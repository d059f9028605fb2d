/*
 * Implements the device-level services of the mobile computer on Intermec hardware. It builds a
 * device identifier from native calls, copies in and reloads application settings, power-cycles
 * the radios, switches GSM power, opens the control panel and zeroes notification options in the
 * registry. The identifier is cached in a field after the first success. The barcode scanner and
 * Bluetooth objects are created lazily on first access and released together in Dispose, after
 * which the next access creates new ones.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using Alnotor.Compact.Common;
using Alnotor.Compact.Core.Microsoft;
using Alnotor.Warehouse.Compact;
using Microsoft.WindowsMobile.Configuration;
using Microsoft.WindowsMobile.Status;

using ParcelshopAdvancedCommon.Radio;
using ParcelshopAdvancedCommon.Utils;

using Intermec.DataCollection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Alnotor.CompactForms;
using Alnotor.Compact.Plugin.WMGSM;
using BarcodeScanner = Alnotor.Barcoding.BarcodeScanner;

namespace Alnotor.Compact.Core.Intermec
{
    /// <summary>
    /// Класс представляет интерфейс для системных функций мобильного компьютера
    /// на платформе Compact Framwork
    /// </summary>
    public class IntermecMobileComputer : MobileComputer
    {
        #region Private fields
        /// <summary>
        /// Cached device identifier; null until GetDeviceId succeeds, and afterwards returned
        /// without calling native code again.
        /// </summary>
        private string _strDeviceId;

        /// <summary>
        /// Created on first read of Bluetooth; disposed and cleared by Dispose.
        /// </summary>
        private Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface bluetooth;
        /// <summary>
        /// Created on first read of Scanner; disposed and cleared by Dispose.
        /// </summary>
        private IntermecBarcodeScanner scanner;

        private bool disposing;
        #endregion

        #region Native methods
        [DllImport("KBDTools.CPL", SetLastError = true)]
        private static extern int ExportKeysEx(byte keyBd, string fileName, StringBuilder str, ref int len);

        /// <summary>
        /// Writes the serial number into the buffer whose size is passed with it; GetDeviceId
        /// treats the int result as an HRESULT.
        /// </summary>
        [DllImport("itc50.dll", SetLastError = true)]
        private static extern int ITCGetSerialNumber(StringBuilder number, int buffSize);

        [DllImport("itc50.dll", SetLastError = true)]
        private static extern int ITCGetDeviceType();

        /// <summary>
        /// Names for the codes returned by ITCGetDeviceType; GetDeviceId puts the enum name into
        /// the identifier, and a code not listed here formats as its plain number.
        /// </summary>
        enum ITC_DEVICE : int
        {
            UNKN = 0,
            CN30 = 10,
            CN2B = 11,
            CN3 = 12,
            CV30 = 13,
            CK32 = 14,
            CK3 = 15,
            CN4 = 16,
            CN50 = 17,
            CS4 = 18,
            CN70 = 20,
            CN70e = 21,
            CK70 = 22,
            CK71 = 23,
        };

        #endregion

        public IntermecMobileComputer()
        {
        }


        // применить параметры
        public bool ApplySettings(string strFileName)
        {
            try
            {
                // CodeBase is a URI, so it is parsed to get a local path whose directory is the
                // folder of the running assembly.
                Uri uri = new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                string executingPath = Path.GetDirectoryName(uri.LocalPath);

                // A name that does not exist as given is taken as relative to the assembly folder,
                // e.g. "wlan.xml" becomes <folder>\wlan.xml; if that is missing too, File.Copy
                // throws and the method returns false.
                if (!File.Exists(strFileName))
                {
                    strFileName = Path.Combine(executingPath, strFileName);
                }

                string configFile = Path.Combine(executingPath, "settings.xml");
                // The source overwrites settings.xml in the assembly folder, and the settings are
                // reloaded from it before any radio is touched.
                File.Copy(strFileName, configFile, true);
                Settings.Instance.Update();

                // The radios are powered off, re-initialised and powered on only after the reload;
                // if any step throws, the later steps are skipped and false is returned.
                RadioManager.Instance.PowerOffRadio();
                RadioManager.Instance.Init();
                RadioManager.Instance.PowerOnRadio();

                return true;
            }
            catch (Exception e)
            {
                Log.Write("ApplySettings failed", e);
                return false;
            }
        }

        public bool ApplyWlanSettings(string strNetworkName, string strNetworkKey, bool fHiddenNetwork)
        {
            // The wait message goes on whatever form is current, if any, and the finally block
            // hides it on success and failure alike.
            Alnotor.CompactForms.FormControl panel = null; try
            {
                var msg = new StringBuilder();
                msg.AppendLine(LR.Get("...Setting up a Wi-Fi connection..."));
                msg.AppendFormat(LR.Get("...Network: '{0}'..."), strNetworkName).AppendLine();
                msg.AppendLine(LR.Get("...Please wait..."));
                panel = FormStack.Current;
                if (panel != null) panel.ShowWaitMessage(msg.ToString(), this, false);


                // Settings are reloaded first so that the four Wi-Fi values below are assigned on
                // top of the freshly loaded state.
                Settings.Instance.Update();

                Settings.Instance.WlanOn = true;
                Settings.Instance.WlanNetworkName = strNetworkName;
                Settings.Instance.WlanNetworkKey = strNetworkKey;
                Settings.Instance.HiddenNetwork = fHiddenNetwork;

                // Only the WLAN radio is cycled here, unlike ApplySettings, which calls the radio
                // manager's own power cycle.
                RadioManager.Instance.WlanRadio.PowerOffRadio();
                RadioManager.Instance.WlanRadio.Init();
                RadioManager.Instance.WlanRadio.PowerOnRadio();

                return true;
            }
            catch (Exception e)
            {
                Log.Write("ApplyWlanSettings failed", e);
                return false;
            }
            finally { if (panel != null) panel.HideWaitMessage(this); }
        }

        public bool SetGSMPower(bool on)
        {
            // Returns true whenever the helper call does not throw; an exception from it
            // propagates to the caller.
            if (on) GSMRadioHelper.Instance.SwitchOn();
            else GSMRadioHelper.Instance.SwitchOff();

            return true;
        }

        public void ShowWirelessSettings()
        {
            // Starts the control panel host with the applet path and index as one argument; the
            // call does not wait for the process to finish.
            var wifi = new ProcessStartInfo();
            wifi.FileName = @"\Windows\ctlpnl.exe";
            wifi.Arguments = "\\Windows\\cplmain.cpl,17";
            wifi.Verb = "open";
            Process.Start(wifi);
        }


        public bool DisableNotifications()
        {
            try
            {
                // Each of the seven keys is created or opened under the current user's
                // notification settings and its Options value set to DWORD 0. An exception at any
                // key skips the later ones, leaves earlier writes in place and returns false.
                using (RegistryKey gKey = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Notifications\" + "{8ddf46e7-56ed-4750-9e58-afc6ce486d03}"))
                {
                    if (gKey != null)
                        gKey.SetValue("Options", 0, RegistryValueKind.DWord);
                }
                using (RegistryKey gKey = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Notifications\" + "{A877D65A-239C-47a7-9304-0D347F580408}"))
                {
                    if (gKey != null)
                        gKey.SetValue("Options", 0, RegistryValueKind.DWord);
                }
                using (RegistryKey gKey = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Notifications\" + "{A877D65B-239C-47a7-9304-0D347F580408}"))
                {
                    if (gKey != null)
                        gKey.SetValue("Options", 0, RegistryValueKind.DWord);
                }
                using (RegistryKey gKey = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Notifications\" + "{A877D660-239C-47a7-9304-0D347F580408}"))
                {
                    if (gKey != null)
                        gKey.SetValue("Options", 0, RegistryValueKind.DWord);
                }
                using (RegistryKey gKey = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Notifications\" + "{A877D661-239C-47a7-9304-0D347F580408}"))
                {
                    if (gKey != null)
                        gKey.SetValue("Options", 0, RegistryValueKind.DWord);
                }
                using (RegistryKey gKey = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Notifications\" + "{DDBD3B44-80B0-4b24-9DC4-839FEA6E559E}"))
                {
                    if (gKey != null)
                        gKey.SetValue("Options", 0, RegistryValueKind.DWord);
                }
                using (RegistryKey gKey = Registry.CurrentUser.CreateSubKey(@"ControlPanel\Notifications\" + "{F55615D6-D29E-4db8-8C75-98125D1A7253}"))
                {
                    if (gKey != null)
                        gKey.SetValue("Options", 0, RegistryValueKind.DWord);
                }

                return true;
            }
            catch (Exception e) { Log.Write("DisableNotifications failed", e); return false; }
        }
        #region Device ID code

        public override string GetDeviceId()
        {
            // A cached non-empty id skips all native calls; the error string is never cached, so a
            // failed lookup is retried on the next call.
            if (!string.IsNullOrEmpty(_strDeviceId))
                return _strDeviceId;

            try
            {
                if (FindOldCode(_strDeviceId))
                    return _strDeviceId;

                // Example: a type code of 17 and serial "12345" give "Intermec-CN5012345"; a code
                // of 19, absent from the enum, gives "Intermec-1912345".
                int iDevice = ITCGetDeviceType();
                ITC_DEVICE currDevice = (ITC_DEVICE)iDevice;
                int buffSize = 1024;
                StringBuilder strUID = new StringBuilder(buffSize);
                int iStatus = ITCGetSerialNumber(strUID, strUID.Capacity);
                // A negative status throws, and the catch logs it and falls through to the fixed
                // error id; zero or positive status continues.
                Marshal.ThrowExceptionForHR(iStatus);
                _strDeviceId = "Intermec-" + currDevice.ToString() + strUID.ToString();
                return _strDeviceId;
            }
            catch (Exception e) { Log.Write("GetDeviceId failed", e); }
            return "ErrorIntermecId";
        }

        #region Old code read
        /// <summary>
        /// Reads the embedded resource line by line, trims each line, skips blank ones and returns
        /// true on the first exact, case-sensitive match with devId. Any exception, including the
        /// StreamReader constructor rejecting a missing resource stream, is swallowed and yields
        /// false.
        /// </summary>
        private bool FindOldCode(string devId) 
        {
            try
            {
                using (var reader = new StreamReader(typeof(IntermecMobileComputer).Assembly.GetManifestResourceStream("Alnotor.Compact.Core.Intermec.codes.txt")))
                {
                    if (reader == null)
                        return false;

                    string strLine;
                    while ((strLine = reader.ReadLine()) != null)
                    {
                        strLine = strLine.Trim();
                        if (string.IsNullOrEmpty(strLine)) continue;
                        if (strLine == devId) return true;
                    }
                }
            }
            catch { }

            return false;
        }

        #endregion

        #endregion

        #region Base class implementations

        /// <summary>
        /// Радио
        /// </summary>
        public override BluetoothInterface Bluetooth
        {
            // Lazily creates the Bluetooth wrapper on first access and returns the same instance
            // until Dispose clears it.
            get
            {
                if (bluetooth == null)
                    bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();

                return bluetooth;
            }
        }


        /// <summary>
        /// Сканер штрих-кодов
        /// </summary>
        public override BarcodeScanner Scanner
        {
            // Lazily creates the Intermec scanner on first access and returns the same instance
            // until Dispose clears it.
            get
            {
                if (scanner == null)
                    scanner = new IntermecBarcodeScanner();

                return scanner;
            }
        }

        /// <summary>
        /// Disposes the scanner and Bluetooth objects if they exist and nulls the fields, so a
        /// repeated Dispose does nothing further and a later property read builds new instances.
        /// </summary>
        public override void Dispose()
        {
            disposing = true;

            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }

            if (bluetooth != null)
            {
                bluetooth.Dispose();
                bluetooth = null;
            }
        }
        #endregion

    }
}
