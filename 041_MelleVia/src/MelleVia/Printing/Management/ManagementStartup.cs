/*
 * Hands RFID printer settings to a second run of the program, which stores them.
 * AdminSaveRfidPrinterSettings writes the settings to a temp file, builds arguments from a fixed
 * marker, the quoted file path and an optional machine and user, starts a process through
 * UACHelper and waits, treating exit code 0 as success. When that process starts, ProcessStartup
 * sees the marker in its command line, loads the file and saves the settings. A single instance is
 * shared through Instance.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Alnotor.Core;

namespace MelleVia.Printing.Management
{
    [ComVisible(false)]
    public class ManagementStartup
    {
        //Данное значение является именем запуска
        public const string MANAGMENT_STARTUP_SAVE_RFID_PRINTER_SETTINGS = "MANAGMENT_STARTUP_SAVE_PARAMETERS_AE5AC34F487B4F3D9170E28BF8005A2A";

        static ManagementStartup _instance = null;

        ManagementStartup()
        {
        }

        public static ManagementStartup Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ManagementStartup();
                }
                return _instance;
            }
        }

        public bool AdminSaveRfidPrinterSettings(RFIDPrinterSettings settings, string machineName, string userName)
        {
            string tmpFile = Path.GetTempFileName();
            settings.SaveSettings(tmpFile);

            StringBuilder param = new StringBuilder();

            param.Append(MANAGMENT_STARTUP_SAVE_RFID_PRINTER_SETTINGS);
            param.Append(" ");
            param.Append("\"");
            param.Append(tmpFile);
            param.Append("\"");
            if (!string.IsNullOrEmpty(machineName))
            {
                param.Append(" ");
                param.Append("\"");
                // Double quotes are removed so a name cannot close its own quoting and split into
                // more arguments.
                param.Append(machineName.Replace("\"", ""));
                param.Append("\"");
            }
            if (!string.IsNullOrEmpty(userName))
            {
                param.Append(" ");
                param.Append("\"");
                param.Append(userName.Replace("\"", ""));
                param.Append("\"");
            }

            Process p = UACHelper.ElevateToUACIfNeed(param.ToString(), false);
            p.WaitForExit();
            // The child exits with -1 when saving fails, which makes this return false.
            if (p.ExitCode != 0)
                return false;

            return true;
        }

        public bool ProcessStartup()
        {
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so at least the marker and the settings file must
            // follow it.
            if (args.Length < 3)
                return false;
            switch (args[1])
            {
                case MANAGMENT_STARTUP_SAVE_RFID_PRINTER_SETTINGS:
                    {
                        // Missing arguments become empty strings. If only a user name was passed,
                        // it arrives in args[3] and is read as the machine name.
                        return ProcessStartupSaveRfidPrinterSettings(args[2],
                            args.Length >= 4 ? args[3] : "",
                            args.Length >= 5 ? args[4] : ""
                            );
                    }
            }

            return false;
        }

        private bool ProcessStartupSaveRfidPrinterSettings(string settingsFile, string machinename, string username)
        {
            try
            {
                RFIDPrinterSettings settings = RFIDPrinterSettings.LoadSettings(settingsFile);

                bool nonadmin = true;
                // Non-admin settings are saved with true only when both machine and user names
                // were given.
                if (string.IsNullOrEmpty(machinename) || string.IsNullOrEmpty(username))
                    nonadmin = false;
                settings.SaveNonAdminSettings(nonadmin);
                settings.SaveAdminSettings(true);

            }
            catch (Exception ex)
            {
                AppLog.Write("ProcessStartupSaveRfidPrinterSettings", ex);
                // The process ends here with -1, so the true below is reached only after both
                // saves succeed.
                Environment.Exit(-1);
            }

            return true;
        }
    }
}
