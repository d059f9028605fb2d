/*
 * Holds the scanner's settings as static ScannerParameter objects. Each one pairs a key string
 * with a value type and a starting value. SetDefaultConfig writes the declared starting values
 * back, and ToggleTriggerKeysBinding sets the four trigger-key parameters together. All fields are
 * shared static state, so a change made by one caller is seen by every other user of this class.
 */
namespace Alnotor.IntegrationsLib.Newland.NewlandApi
{
    internal static class ScannerConfig
    {
        /// <summary>
        /// Each member has an explicit number, so reordering members keeps their values, but
        /// renumbering changes which member an existing number casts to.
        /// </summary>
        internal enum EnumEncoding
        {
            UTF_8 = 1,
            GBK = 2,
            ISO_8859_1 = 3,
            AUTO = 4,
            Other = 5,
            windows_1251 = 6,
        }

        internal enum EnumScanMode
        {
            FillEditText = 1,
            SimulateKeyboard = 2,
            ApiOutput = 3
        }

        /// <summary>
        /// Delay is 4, not 3, so the numbers are not contiguous. Casting 3 to this enum yields an
        /// unnamed value.
        /// </summary>
        internal enum EnumTriggerMode
        {
            LevelMode = 0,
            Continuous = 1,
            Pulse = 2,
            Delay = 4
        }

        /// <summary>
        /// Each field passes a key string, the value type and a default value whose runtime type
        /// matches that type.
        /// </summary>
        public static readonly ScannerParameter EnableScanner = new ScannerParameter("EXTRA_SCAN_POWER", typeof(OffOn), OffOn.Enable);
        public static readonly ScannerParameter TriggerMode = new ScannerParameter("EXTRA_TRIG_MODE", typeof(EnumTriggerMode), EnumTriggerMode.LevelMode);
        public static readonly ScannerParameter ScanMode = new ScannerParameter("EXTRA_SCAN_MODE", typeof(EnumScanMode), EnumScanMode.ApiOutput);
        public static readonly ScannerParameter ScanFailBroadcast = new ScannerParameter("SEND_SCAN_FAIL_BROADCAST", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter AutoEnter = new ScannerParameter("EXTRA_SCAN_AUTOENT", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter NotifySound = new ScannerParameter("EXTRA_SCAN_NOTY_SND", typeof(OffOn), OffOn.Enable);
        public static readonly ScannerParameter NotifyVibration = new ScannerParameter("EXTRA_SCAN_NOTY_VIB", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter NotifyLED = new ScannerParameter("EXTRA_SCAN_NOTY_LED", typeof(OffOn), OffOn.Enable);
        /// <summary>
        /// The L suffix boxes the default as a long. A plain 9000 would box as an int and would not
        /// match typeof(long).
        /// </summary>
        public static readonly ScannerParameter ScanTimeOut = new ScannerParameter("SCAN_TIMEOUT", typeof(long), 9000L);
        public static readonly ScannerParameter ScanInterval = new ScannerParameter("SCAN_INTERVAL", typeof(long), 50L);
        public static readonly ScannerParameter MainTriggerMode = new ScannerParameter("TRIGGER_MODE_MAIN", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter LeftTriggerMode = new ScannerParameter("TRIGGER_MODE_LEFT", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter RightTriggerMode = new ScannerParameter("TRIGGER_MODE_RIGHT", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter PistolGripTriggerMode = new ScannerParameter("TRIGGER_MODE_BLACK", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter RepeatDelay = new ScannerParameter("NON_REPEAT_TIMEOUT", typeof(long), 100L);
        public static readonly ScannerParameter SwitchPrefix = new ScannerParameter("SCAN_PREFIX_ENABLE", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter SwitchSuffix = new ScannerParameter("SCAN_SUFFIX_ENABLE", typeof(OffOn), OffOn.Disable);
        public static readonly ScannerParameter Prefix = new ScannerParameter("SCAN_PREFIX", typeof(string), "");
        public static readonly ScannerParameter Suffix = new ScannerParameter("SCAN_SUFFIX", typeof(string), "");
        public static readonly ScannerParameter ScanEncoding = new ScannerParameter("SCAN_ENCODE", typeof(EnumEncoding), EnumEncoding.GBK);

        /// <summary>
        /// Gives every parameter declared above, except ScanEncoding, the same value it was
        /// constructed with. After this call those parameters equal their declared defaults again;
        /// for example, ScanTimeOut goes back to 9000 and Prefix to an empty string.
        /// </summary>
        internal static void SetDefaultConfig()
        {
            EnableScanner.Value = OffOn.Enable;

            TriggerMode.Value = EnumTriggerMode.LevelMode;
            ScanMode.Value = EnumScanMode.ApiOutput;
            ScanFailBroadcast.Value = OffOn.Disable;
            AutoEnter.Value = OffOn.Disable;
            NotifySound.Value = OffOn.Enable;
            NotifyVibration.Value = OffOn.Disable;
            NotifyLED.Value = OffOn.Enable;
            ScanTimeOut.Value = 9000L;
            ScanInterval.Value = 50L;
            MainTriggerMode.Value = OffOn.Disable;
            LeftTriggerMode.Value = OffOn.Disable;
            RightTriggerMode.Value = OffOn.Disable;
            PistolGripTriggerMode.Value = OffOn.Disable;
            RepeatDelay.Value = 100L;
            SwitchPrefix.Value = OffOn.Disable;
            SwitchSuffix.Value = OffOn.Disable;
            Prefix.Value = "";
            Suffix.Value = "";
        }

        /// <summary>
        /// Writes one shared OffOn value into all four trigger-mode parameters, so after this call
        /// they always agree.
        /// </summary>
        internal static void ToggleTriggerKeysBinding(bool enable)
        {
            // true casts to the OffOn member numbered 1, and false casts to the one numbered 0.
            var offOn = (OffOn)(enable ? 1 : 0);

            MainTriggerMode.Value = offOn;
            LeftTriggerMode.Value = offOn;
            RightTriggerMode.Value = offOn;
            PistolGripTriggerMode.Value = offOn;
        }
    }
}
