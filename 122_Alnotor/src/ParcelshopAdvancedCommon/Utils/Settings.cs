/*
 * Loads application settings from settings.xml beside the executing assembly into private string
 * fields and exposes them through a lazily created singleton. Update maps each XML element to the
 * private field with the same name by reflection, so element names in the file must match field
 * names exactly, such as gprsApn. Flag properties turn the stored text into a boolean by comparing
 * its upper-case form with YES. Assigning Instance drops the cached object, so the next read
 * reloads the file and logs the new values.
 */
using System;
using System.IO;
using Alnotor;
using System.Reflection;

/// <summary>
/// Holds application settings
/// </summary>
namespace ParcelshopAdvancedCommon.Utils
{
    /// <summary>
    /// Settings parsed from file
    /// </summary>
    public class Settings
    {
        public const string NO = "NO";
        public const string YES = "YES";

        private const string FILE_SETTINGS_XML = "settings.xml";

        private const string SETTINGS_XML_ROOT_ELEMENT = "settings";

        private static Settings instance;

        /// <summary>
        /// These defaults apply when the file is missing or lacks the element; flags default to NO
        /// or an empty string, and both read as false.
        /// </summary>
        private string cardPaymentEnabled = NO;

        private string cashRegisterPaymentEnabled = NO;

        private string gprsApn = "";

        private string gprsOn = NO;

        private string gprsPassword = "";

        private string gprsProvider = "";

        private string gprsUsername = "";

        private string hiddenNetwork = "";

        private string kioskPaymentEnabled = NO;

        private string powerSavingOn = "";

        private string timeZone = "";

        private string wlanNetworkKey = "";
        private string wlanNetworkName = "";

        private string wlanOn = NO;

        /// <summary>
        /// Constructor. Initializable settings from settings.xml file.
        /// </summary>
        private Settings()
        {
            // Fields start at their declared defaults, and Update overwrites only those named in
            // the file.
            Update();
        }

        /// <summary>
        /// Initializable settings from settings.xml file.
        /// </summary>
        public void Update()
        {
            // The assembly's CodeBase is a URI, so LocalPath turns it into a file path before the
            // directory is taken and settings.xml is appended.
            Uri uri = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
            string assemblyPath = Path.GetDirectoryName(uri.LocalPath);
            assemblyPath = Path.Combine(assemblyPath, FILE_SETTINGS_XML);
            if (!File.Exists(assemblyPath))
            {
                // A missing file leaves every field unchanged: the defaults on first load, or
                // earlier values on a later Update.
                return;
            }
            using (System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(assemblyPath))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        try
                        {
                            string readerName = reader.Name;
                            // The root element is skipped so its text is not read; every other
                            // element is treated as a setting.
                            if (readerName.Equals(SETTINGS_XML_ROOT_ELEMENT))
                            {
                                continue;
                            }
                            string readerValeu = reader.ReadString();
                            // Lookup is case-sensitive and limited to private instance fields, all
                            // of which are strings. An unknown element name gives a null field,
                            // and the resulting exception is swallowed, so unknown elements are
                            // ignored, as are any other errors for that element.
                            this.GetType().GetField(readerName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this, readerValeu);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Displays settings.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The password and network key print as **** when set and as empty otherwise; Instance
            // writes this text to the log.
            return "GprsOn: " + GprsOn + Environment.NewLine +
               "GprsProvider: " + GprsProvider + Environment.NewLine +
               "GprsApn: " + GprsApn + Environment.NewLine +
               "GprsUsername: " + GprsUsername + Environment.NewLine +
               "GprsPassword: " + (string.IsNullOrEmpty(GprsPassword) ? "" : "****") + Environment.NewLine +
               "WlanOn: " + WlanOn + Environment.NewLine +
               "WlanNetworkName: " + WlanNetworkName + Environment.NewLine +
               "WlanNetworkKey: " + (string.IsNullOrEmpty(WlanNetworkKey) ? "" : "****") + Environment.NewLine +
               "HiddenNetwork: " + HiddenNetwork + Environment.NewLine +
               "PowerSavingOn: " + PowerSavingOn + Environment.NewLine +
               "CashRegisterPaymentEnabled: " + CashRegisterPaymentEnabled + Environment.NewLine +
               "CardPaymentEnabled: " + CardPaymentEnabled + Environment.NewLine +
               "KioskPaymentEnabled: " + KioskPaymentEnabled + Environment.NewLine +
               "TimeZone: " + TimeZone;
        }

        /// <summary>
        /// Is accept by card enabled
        /// </summary>
        public bool CardPaymentEnabled
        {
            get
            {
                // Comparison uses ToUpper, so yes or Yes enables the flag, and any other text,
                // including empty, disables it.
                return cardPaymentEnabled.ToUpper().Equals(YES);
            }
        }

        /// <summary>
        /// Is accept by cash enabled
        /// </summary>
        public bool CashRegisterPaymentEnabled
        {
            get
            {
                return cashRegisterPaymentEnabled.ToUpper().Equals(YES);
            }
        }

        /// <summary>
        /// GPRS apn
        /// </summary>
        public string GprsApn
        {
            get
            {
                return gprsApn;
            }
        }

        /// <summary>
        /// Is GPRS enabled
        /// </summary>
        public bool GprsOn
        {
            get
            {
                // RadioManager reads this to decide whether the GPRS radio is initialised, powered
                // on or counted as connected.
                return gprsOn.ToUpper().Equals(YES);
            }
        }

        /// <summary>
        /// GPRS password
        /// </summary>
        public string GprsPassword
        {
            get
            {
                return gprsPassword;
            }
        }

        /// <summary>
        /// GPRS provider
        /// </summary>
        public string GprsProvider
        {
            get
            {
                return gprsProvider;
            }
        }

        /// <summary>
        /// GPRS user name
        /// </summary>
        public string GprsUsername
        {
            get
            {
                return gprsUsername;
            }
        }

        /// <summary>
        /// if <code>true</code>, WLAN network is hidden (as opposed to broadcasting its name (SSID))
        /// </summary>
        public bool HiddenNetwork
        {
            get
            {
                return hiddenNetwork.ToUpper().Equals(YES);
            }
            set
            {
                // Stores NO or YES so the getter reads back the same value.
                hiddenNetwork = NO;
                if (value)
                {
                    hiddenNetwork = YES;
                }
            }
        }

        /// <summary>
        /// Singleton getter
        /// </summary>
        public static Settings Instance
        {
            set
            {
                // The assigned value is ignored; any assignment, including null, only clears the
                // cache so the next get rebuilds from the file.
                instance = null;
            }
            get
            {
                if (instance == null)
                {
                    instance = new Settings();
                    // Logged only when a new instance is built, not on every access.
                    Log.Write(instance.ToString());
                }
                return instance;
            }
        }

        /// <summary>
        /// Is accept by kiosk enabled
        /// </summary>
        public bool KioskPaymentEnabled
        {
            get
            {
                return kioskPaymentEnabled.ToUpper().Equals(YES);
            }
        }

        /// <summary>
        /// Power Saving of mobile device
        /// </summary>
        public bool PowerSavingOn
        {
            get
            {
                // powerSavingOn defaults to empty, so power saving is off unless the file says
                // YES.
                return powerSavingOn.ToUpper().Equals(YES);
            }
        }

        /// <summary>
        /// Timezone name
        /// </summary>
        public string TimeZone
        {
            get
            {
                return timeZone;
            }
        }

        /// <summary>
        /// WLAN network key
        /// </summary>
        public string WlanNetworkKey
        {
            get
            {
                return wlanNetworkKey;
            }
            set
            {
                wlanNetworkKey = value;
            }
        }

        /// <summary>
        /// WLAN network name
        /// </summary>
        public string WlanNetworkName
        {
            get
            {
                return wlanNetworkName;
            }
            set
            {
                wlanNetworkName = value;
            }
        }

        /// <summary>
        /// Is WLAN enabled
        /// </summary>
        public bool WlanOn
        {
            get
            {
                return wlanOn.ToUpper().Equals(YES);
            }
            set
            {
                // Uses the same NO or YES storage as HiddenNetwork; the change lives only in
                // memory and is not written to settings.xml.
                wlanOn = NO;
                if (value)
                {
                    wlanOn = YES;
                }
            }
        }
    }
}
