/*
 * Wraps Windows Mobile phone state and provisioning for GPRS through one lazily created shared
 * instance. The read-only properties query SystemState on each call, so their values are never
 * cached. DeleteLegacyGPRSConnections clears dial-up phonebook entries, connection manager
 * connections and stored credentials from the registry. SetupGPRSConnection then writes a new GPRS
 * entry by submitting a provisioning XML document built from the given values, passing each value
 * through EscapeXml first.
 */
using System;
using System.Xml;
using Microsoft.Win32;
using Microsoft.WindowsMobile.Configuration;
using Microsoft.WindowsMobile.Status;

namespace Alnotor.Compact.Plugin.WMGSM
{
    public class GPRSConnectionHelper
    {
        /// <summary>
        /// Created on first read of Instance; the private constructor makes that the only way to
        /// obtain one.
        /// </summary>
        private static GPRSConnectionHelper _instance;

        public static GPRSConnectionHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GPRSConnectionHelper();
                }
                return _instance;
            }
        }

        private GPRSConnectionHelper()
        {
        }

        public bool IsConnected
        {
            get
            {
                // Needs both GPRS coverage and a signal strength above zero, so coverage with
                // strength 0 reports not connected.
                return SystemState.PhoneGprsCoverage && SystemState.PhoneSignalStrength > 0;
            }
        }

        public string OperatorName
        {
            get
            {
                return SystemState.PhoneOperatorName;
            }
        }

        public int? SignalStrength
        {
            get
            {
                try
                {
                    // Any exception while reading the strength becomes null rather than
                    // propagating, so callers must handle a missing value.
                    return SystemState.PhoneSignalStrength;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Deletes GPRS connection entries, connection manager connections and stored credentials from registry
        /// </summary>
        public void DeleteLegacyGPRSConnections()
        {
            // One try covers all three passes, so an exception stops the remaining deletions; it
            // is logged and not rethrown.
            try
            {
                using (RegistryKey rasBook = Registry.CurrentUser.OpenSubKey("Comm\\RasBook", true))
                {
                    if (rasBook != null)
                    {
                        foreach (string entryName in rasBook.GetSubKeyNames())
                        {
                            // Entries whose names start with a backtick are kept, and all others
                            // are removed.
                            if (!entryName.StartsWith("`"))
                            {
                                rasBook.DeleteSubKey(entryName);
                            }
                        }
                    }
                }

                using (RegistryKey providers = Registry.LocalMachine.OpenSubKey("Comm\\ConnMgr\\Providers", true))
                {
                    if (providers != null)
                    {
                        foreach (string providerName in providers.GetSubKeyNames())
                        {
                            // The provider key is opened read-only; only its Connections subkey is
                            // opened writable, and every subkey under it is deleted.
                            RegistryKey provider = providers.OpenSubKey(providerName);
                            if (provider != null)
                            {
                                RegistryKey connections = provider.OpenSubKey("Connections", true);
                                if (connections != null)
                                {
                                    foreach (string connectionName in connections.GetSubKeyNames())
                                    {
                                        connections.DeleteSubKey(connectionName);
                                    }
                                }
                            }
                        }
                    }
                }

                using (RegistryKey creds = Registry.LocalMachine.OpenSubKey("Comm\\Security\\CredMan\\Creds", true))
                {
                    if (creds != null)
                    {
                        foreach (string credName in creds.GetSubKeyNames())
                        {
                            // Every subkey under Creds is removed, whatever it holds.
                            creds.DeleteSubKey(credName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write("DeleteLegacyGPRSConnections failed", ex);
            }
        }

        /// <summary>
        /// Sets GPRS internet connection settings
        /// </summary>
        public void SetupGPRSConnection(string providerName, string userName, string userPass, string apn)
        {
            // Every caller-supplied value is escaped before it goes into an attribute, e.g. a
            // password a"b becomes a&quot;b so the attribute is not closed early; a null value
            // concatenates as an empty string.
            string strProvisioningXML = "<wap-provisioningdoc> <characteristic type=\"CM_GPRSEntries\">   <characteristic type=\"" +
                EscapeXml(providerName) +
                "\">    <parm name=\"DestId\" value=\"{436EF144-B4FB-4863-A041-8F905A62C572}\" />    <parm name=\"UserName\" value=\"" +
                EscapeXml(userName) +
                "\" />    <parm name=\"Password\" value=\"" +
                EscapeXml(userPass) +
                "\" />    <parm name=\"Domain\" value=\"\" />    <characteristic type=\"DevSpecificCellular\">     <parm name=\"GPRSInfoValid\" value=\"1\" />     <parm name=\"GPRSInfoAccessPointName\" value=\"" +
                EscapeXml(apn) +
                "\" />    </characteristic>   </characteristic>  </characteristic> </wap-provisioningdoc>";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strProvisioningXML);
            // Parse and provisioning failures propagate to the caller, unlike
            // DeleteLegacyGPRSConnections, which logs its failures.
            ConfigurationManager.ProcessConfiguration(doc, false);
        }

        private static string EscapeXml(string value)
        {
            // Null and empty values are returned unchanged. "&" is replaced first so the entities
            // made by the later replacements are not escaped again, e.g. a&<b becomes a&amp;&lt;b.
            if (string.IsNullOrEmpty(value))
                return value;
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")
                .Replace("\"", "&quot;").Replace("'", "&apos;");
        }
    }
}
