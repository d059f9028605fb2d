/*
 * Drives a scanner service that is controlled entirely through Android broadcasts. Nearly every
 * method builds an Intent whose action is one of the constants below, usually attaches its single
 * setting as an extra keyed by that same action string, and sends it with the stored Context; no
 * method waits for or reads a reply. Open, Close, StartScan, StopScan, the key lock pair,
 * EnablePower and SetOutputMode also record what they sent in read-only properties, so those
 * properties show the last request rather than confirmed device state. A null Context makes every
 * method a no-op, and ShowUI is the only method that catches exceptions.
 */
using System;
using Android.Content;
using Android.Content.PM;

namespace Alnotor.Compact.Hardware.iData
{
    /// <summary>
    /// Interface to iData scanner API provided by scanner service SharedScanner25_V2.apk
    /// </summary>
    public class iData25ScannerAPI
    {
        #region Common fields

        /// <summary>
        /// The package whose launcher activity ShowUI opens; it is consulted only while
        /// SettingsAppLaunchIntent is null.
        /// </summary>
        public string SettingsAppPackage { get; set; } = "com.idata.iscanv2";

        /// <summary>
        /// Caches the launch intent, which ShowUI fills on its first successful lookup; setting it
        /// directly bypasses the package lookup, and once it is set, later changes to
        /// SettingsAppPackage have no effect.
        /// </summary>
        public Intent SettingsAppLaunchIntent { get; set; }

        /// <summary>
        /// Most setters reuse their action string as the key of the extra that carries the value,
        /// so changing one of these constants changes both the action and the extra key.
        /// </summary>
        public const string RES_ACTION = "android.intent.action.SCANRESULT";
        public const string KEY_BARCODE_ENABLESCANNER_ACTION = "android.intent.action.BARCODESCAN";
        public const string KEY_BARCODE_STARTSCAN_ACTION = "android.intent.action.BARCODESTARTSCAN";
        public const string KEY_BARCODE_STOPSCAN_ACTION = "android.intent.action.BARCODESTOPSCAN";
        public const string KEY_LOCK_SCAN_ACTION = "android.intent.action.BARCODELOCKSCANKEY";
        public const string KEY_UNLOCK_SCAN_ACTION = "android.intent.action.BARCODEUNLOCKSCANKEY";
        public const string KEY_BEEP_ACTION = "android.intent.action.BEEP";
        public const string KEY_FAILUREBEEP_ACTION = "android.intent.action.FAILUREBEEP";
        public const string KEY_VIBRATE_ACTION = "android.intent.action.VIBRATE";
        public const string KEY_OUTPUT_ACTION = "android.intent.action.BARCODEOUTPUT";
        public const string KEY_CHARSET_ACTION = "android.intent.actionCHARSET";
        public const string KEY_POWER_ACTION = "android.intent.action.POWER";
        public const string KEY_TERMINATOR_ACTION = "android.intent.TERMINATOR";
        public const string KEY_SHOWNOTICEICON_ACTION = "android.intent.action.SHOWNOTICEICON";
        public const string KEY_SHOWICON_ACTION = "android.intent.action.SHOWAPPICON";
        public const string KEY_SHOW_SETTING_UI = "com.android.auto.iscan.show_setting_ui";
        public const string KEY_PREFIX_ACTION = "android.intent.action.PREFIX";
        public const string KEY_SUFFIX_ACTION = "android.intent.action.SUFFIX";
        public const string KEY_TRIMLEFT_ACTION = "android.intent.action.TRIMLEFT";
        public const string KEY_TRIMRIGHT_ACTION = "android.intent.action.TRIMRIGHT";
        public const string KEY_LIGHT_ACTION = "android.intent.action.LIGHT";
        public const string KEY_TIMEOUT_ACTION = "android.intent.action.TIMEOUT";
        public const string KEY_FILTERCHARACTER_ACTION = "android.intent.action.FILTERCHARACTER";
        public const string KEY_CONTINUCESCAN_ACTION = "android.intent.action.BARCODECONTINUCESCAN";
        public const string KEY_INTERVALTIME_ACTION = "android.intent.action.INTERVALTIME";
        public const string KEY_DELELCTED_ACTION = "android.intent.action.DELELCTED";
        public const string KEY_RESET_ACTION = "android.intent.action.RESET";
        public const string KEY_SETBARCODE_ACTION = "android.intent.action.SETBARCODE";
        public const string SCANKEY_CONFIG_ACTION = "android.intent.action.scankeyConfig";
        public const string KEY_FAILUREBROADCAST_ACTION = "android.intent.action.FAILUREBROADCAST";
        private const string SET_STATUSBAR_EXPAND = "com.android.set.statusbar_expand";
        private const string SET_USB_DEBUG = "com.android.set.usb_debug";
        private const string SET_INSTALL_PACKAGE = "com.android.set.install.package";
        private const string SET_SCREEN_LOCK = "com.android.set.screen_lock";
        private const string SET_CFG_WAKEUP_ANYKEY = "com.android.set.cfg.wakeup.anykey";
        private const string SET_UNINSTALL_PACKAGE = "com.android.set.uninstall.package";
        private const string SET_SYSTEM_TIME = "com.android.set.system.time";
        private const string SET_KEYBOARD_CHANGE = "com.android.disable.keyboard.change";
        private const string SET_INSTALL_PACKAGE_WITH_SILENCE = "com.android.set.install.packege.with.silence";
        private const string SET_INSTALL_PACKAGE_EXTRA_APK_PATH = "com.android.set.install.packege.extra.apk.path";
        private const string SET_INSTALL_PACKAGE_EXTRA_TIPS_FORMAT = "com.android.set.install.packege.extra.tips.format";
        private const string SET_SIMULATION_KEYBOARD = "com.android.simulation.keyboard";
        private const string SET_SIMULATION_KEYBOARD_STRING = "com.android.simulation.keyboard.string";

        /// <summary>
        /// Every method checks this for null before sending, so an instance built with a null
        /// context does nothing and its state properties keep their defaults.
        /// </summary>
        private readonly Context context;
        #endregion

        public iData25ScannerAPI(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// True after Open has sent its broadcast and false after Close; the service's actual state
        /// is never queried.
        /// </summary>
        public bool IsOpen { get; private set; }

        /// <summary>
        /// Nothing in this class clears it except StopScan, even if the device finishes a decode on
        /// its own.
        /// </summary>
        public bool ScanStarted { get; private set; }

        public bool ScannerKeyLocked { get; private set; }

        public bool PowerEnabled { get; private set; }

        /// <summary>
        /// The last mode passed to SetOutputMode, or 0 before the first call.
        /// </summary>
        public int OutputMode { get; private set; }

        public void ShowUI()
        {
            if (this.context != null)
            {
                try
                {
                    var packageManager = context.PackageManager;

                    // A null lookup result leaves the cache empty, so the lookup runs again on
                    // every call until it succeeds.
                    if (SettingsAppLaunchIntent == null)
                    {
                        SettingsAppLaunchIntent = packageManager.GetLaunchIntentForPackage(SettingsAppPackage);
                    }

                    if (SettingsAppLaunchIntent != null)
                    {
                        this.context.StartActivity(SettingsAppLaunchIntent);
                    }
                    else
                    {
                        // Without a launchable package, the settings screen is requested through
                        // the service's own broadcast instead.
                        this.context.SendBroadcast(new Intent(KEY_SHOW_SETTING_UI));
                    }
                }
                catch (Exception ex)
                {
                    // Lookup or launch failures are logged and swallowed, so they do not reach the
                    // caller.
                    Log.Write(ex);
                }
            }
        }

        public void Open()
        {
            if (this.context != null)
            {
                Intent intent = new Intent(KEY_BARCODE_ENABLESCANNER_ACTION);
                // The enable flag travels under an extra whose key is the action string itself;
                // Close sends the same intent with false.
                intent.PutExtra(iData25ScannerAPI.KEY_BARCODE_ENABLESCANNER_ACTION, true);
                this.context.SendBroadcast(intent);
                // Set once the broadcast is sent, whether or not any component receives it.
                this.IsOpen = true;
            }
        }

        public void Close()
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_BARCODE_ENABLESCANNER_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_BARCODE_ENABLESCANNER_ACTION, false);
                this.context.SendBroadcast(intent);
                this.IsOpen = false;
            }
        }

        public void StartScan()
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_BARCODE_STARTSCAN_ACTION);
                // Start and stop carry no extras; the action alone is the request.
                this.context.SendBroadcast(intent);
                this.ScanStarted = true;
            }
        }

        public void StopScan()
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_BARCODE_STOPSCAN_ACTION);
                this.context.SendBroadcast(intent);
                this.ScanStarted = false;
            }
        }

        public void LockScanKey()
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_LOCK_SCAN_ACTION);
                this.context.SendBroadcast(intent);
                // ScannerKeyLocked mirrors the last lock or unlock request that was sent.
                this.ScannerKeyLocked = true;
            }
        }

        public void UnlockScanKey()
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_UNLOCK_SCAN_ACTION);
                this.context.SendBroadcast(intent);
                this.ScannerKeyLocked = false;
            }
        }

        public void SetOutputMode(int mode)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_OUTPUT_ACTION);
                // The mode is passed through without a range check, and OutputMode records it only
                // when a context is present.
                intent.PutExtra(iData25ScannerAPI.KEY_OUTPUT_ACTION, mode);
                this.context.SendBroadcast(intent);
                this.OutputMode = mode;
            }
        }

        public void EnablePlayBeep(bool enable)
        {
            if (this.context != null)
            {
                // Beep, failure-beep and vibrate settings are sent but not stored in any property,
                // so their current value cannot be read back from this class.
                Intent intent = new Intent(iData25ScannerAPI.KEY_BEEP_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_BEEP_ACTION, enable);
                this.context.SendBroadcast(intent);
            }
        }

        public void EnableFailurePlayBeep(bool enable)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_FAILUREBEEP_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_FAILUREBEEP_ACTION, enable);
                this.context.SendBroadcast(intent);
            }
        }

        public void EnablePlayVibrate(bool enable)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_VIBRATE_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_VIBRATE_ACTION, enable);
                this.context.SendBroadcast(intent);
            }
        }

        public void EnablePower(bool enable)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_POWER_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_POWER_ACTION, enable);
                this.context.SendBroadcast(intent);
                // Unlike the other Enable methods here, this one tracks its flag locally in
                // PowerEnabled.
                this.PowerEnabled = enable;
            }
        }

        public void EnableAddKeyValue(int value)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_TERMINATOR_ACTION);
                // Sends the terminator setting as a raw int under the terminator action, with no
                // validation.
                intent.PutExtra(iData25ScannerAPI.KEY_TERMINATOR_ACTION, value);
                this.context.SendBroadcast(intent);
            }
        }

        public void EnablShowNoticeIcon(bool enable)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_SHOWNOTICEICON_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_SHOWNOTICEICON_ACTION, enable);
                this.context.SendBroadcast(intent);
            }
        }

        public void EnablShowAPPIcon(bool enable)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_SHOWICON_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_SHOWICON_ACTION, enable);
                this.context.SendBroadcast(intent);
            }
        }

        public void AddPrefix(string text)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_PREFIX_ACTION);
                // The text is sent as given, with no trimming or null check; AddSuffix treats its
                // text the same way.
                intent.PutExtra(iData25ScannerAPI.KEY_PREFIX_ACTION, text);
                this.context.SendBroadcast(intent);
            }
        }

        public void AddSuffix(string text)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_SUFFIX_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_SUFFIX_ACTION, text);
                this.context.SendBroadcast(intent);
            }
        }

        public void InterceptTrimleft(int num)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_TRIMLEFT_ACTION);
                // Trim counts are not checked here, so negative or oversized values reach the
                // service unchanged.
                intent.PutExtra(iData25ScannerAPI.KEY_TRIMLEFT_ACTION, num);
                this.context.SendBroadcast(intent);
            }
        }

        public void InterceptTrimright(int num)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_TRIMRIGHT_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_TRIMRIGHT_ACTION, num);
                this.context.SendBroadcast(intent);
            }
        }

        public void LightSet(bool enable)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_LIGHT_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_LIGHT_ACTION, enable);
                this.context.SendBroadcast(intent);
            }
        }

        public void TimeOutSet(int value)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_TIMEOUT_ACTION);
                // Timeout and interval values are sent as raw ints, with no unit conversion in
                // this class.
                intent.PutExtra(iData25ScannerAPI.KEY_TIMEOUT_ACTION, value);
                this.context.SendBroadcast(intent);
            }
        }

        public void FilterCharacter(string text)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_FILTERCHARACTER_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_FILTERCHARACTER_ACTION, text);
                this.context.SendBroadcast(intent);
            }
        }

        public void ContinceScan(bool enable)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_CONTINUCESCAN_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_CONTINUCESCAN_ACTION, enable);
                // Only requests continuous mode; ScanStarted is not changed by it.
                this.context.SendBroadcast(intent);
            }
        }

        public void IntervalSet(int value)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_INTERVALTIME_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_INTERVALTIME_ACTION, value);
                this.context.SendBroadcast(intent);
            }
        }

        public void SetErrorBroadCast(bool enable)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_FAILUREBROADCAST_ACTION);
                intent.PutExtra(iData25ScannerAPI.KEY_FAILUREBROADCAST_ACTION, enable);
                this.context.SendBroadcast(intent);
            }
        }

        public void ResultScan()
        {
            if (this.context != null)
            {
                // Sends the same reset action, with no extras, as ResetScanSettings, so the two
                // calls produce identical broadcasts.
                Intent intent = new Intent(iData25ScannerAPI.KEY_RESET_ACTION);
                this.context.SendBroadcast(intent);
            }
        }

        public void ScanKeySet(int keycode, int value)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.SCANKEY_CONFIG_ACTION);
                // Unlike the single-value setters, this uses the fixed extra keys "KEYCODE" and
                // "value" instead of the action string.
                intent.PutExtra("KEYCODE", keycode);
                intent.PutExtra("value", value);
                this.context.SendBroadcast(intent);
            }
        }

        public void ResetScanSettings()
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_RESET_ACTION);
                this.context.SendBroadcast(intent);
            }
        }

        public void SetBarcodeEnable(int barcodeid, bool value)
        {
            if (this.context != null)
            {
                Intent intent = new Intent(iData25ScannerAPI.KEY_SETBARCODE_ACTION);
                // Also uses fixed keys, "barcodeid" and "value"; the id is passed through
                // unchecked.
                intent.PutExtra("barcodeid", barcodeid);
                intent.PutExtra("value", value);
                this.context.SendBroadcast(intent);
            }
        }
    }
}
