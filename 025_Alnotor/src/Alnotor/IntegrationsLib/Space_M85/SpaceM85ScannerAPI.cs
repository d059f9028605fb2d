/*
 * Wraps the device's scan service as a set of broadcast sends. Almost every method builds an
 * Intent whose action and extra key are the same constant, puts the one argument under that key,
 * and calls SendBroadcast. Every method does nothing when the context is null. IsOpen,
 * ScanStarted, ScannerKeyLocked, PowerEnabled and OutputMode are updated only by Open and Close,
 * StartScan and StopScan, LockScanKey and UnlockScanKey, EnablePower, and SetOutputMode. They
 * record what this instance last sent and are never read back from the service, so they can differ
 * from the real device state. Scan results do not come back through this class: they arrive as
 * RES_ACTION broadcasts that a separate receiver must register for.
 */
using Android.Content;
using Android.Content.PM;
using Android.Runtime;

namespace Alnotor.IntegrationsLib.Space_M85
{
    public class SpaceM85ScannerAPI
    {
        #region ActionParams

        // Internal const for receiving scanner results
        public const string RES_ACTION = "android.intent.action.SCANRESULT";
        // Let scanner enable scanning or not
        public const string KEY_BARCODE_ENABLE_ACTION = "android.intent.action.BARCODESCAN";
        // Start scan, for input trigger
        public const string KEY_BARCODE_STARTSCAN_ACTION = "android.intent.action.BARCODESTARTSCAN";
        // Stop scan, for input trigger
        public const string KEY_BARCODE_STOPSCAN_ACTION = "android.intent.action.BARCODESTOPSCAN";
        // lock scan, scanvkey not response scan action
        public const string KEY_LOCK_SCAN_ACTION = "android.intent.action.BARCODELOCKSCANKEY";
        // unlock scan
        public const string KEY_UNLOCK_SCAN_ACTION = "android.intent.action.BARCODEUNLOCKSCANKEY";
        // Bool, true is beep, false is not
        public const string KEY_BEEP_ACTION = "android.intent.action.BEEP";
        // Bool, true is beep, false is not
        public const string KEY_FAILUREBEEP_ACTION = "android.intent.action.FAILUREBEEP";
        // Bool, true is vibrate, false is not
        public const string KEY_VIBRATE_ACTION = "android.intent.action.VIBRATE";
        // 0 is focus
        // 1 is broadcast
        // 2 is inputmethod
        // 3 is clipboard
        public const string KEY_OUTPUT_ACTION = "android.intent.action.BARCODEOUTPUT";
        // let the scanner input string order, for no longer used now, the scanner php virtual keyboard, this column has no meaning.
        public const string KEY_CHARSET_ACTION = "android.intent.actionCHARSET";
        // Bool, true power up scanner, false is power off
        public const string KEY_POWER_ACTION = "android.intent.action.POWER";
        // int, 0 is none
        // 1 is tab
        // 2 is enter
        // 3 is space
        public const string KEY_TERMINATOR_ACTION = "android.intent.TERMINATOR";
        // 1 is display icon on notification. 0 is not.
        public const string KEY_SHOWNOTICEICON_ACTION = "android.intent.action.SHOWNOTICEICON";
        // 1 is display icon on launcher. 0 is not.
        public const string KEY_SHOWICON_ACTION = "android.intent.action.SHOWAPPICON";
        // Display scan settings UI. Just support to the application of default setting that launched by default launcher.(Now is ScanToolsOneV3.4)
        public const string KEY_SHOWSCANUI = "com.android.auto.scan.show_setting_ui";
        // Prefix.
        public const string KEY_PREFIX_ACTION = "android.intent.action.PREFIX";
        // Suffix.
        public const string KEY_SUFFIX_ACTION = "android.intent.action.SUFFIX";
        // Intercept scanner left important, interception num, num greater than 0.
        public const string KEY_TRIMLEFT_ACTION = "android.intent.action.TRIMLEFT";
        // Intercept scanner right important, interception num, num greater than 0.
        public const string KEY_TRIMRIGHT_ACTION = "android.intent.action.TRIMRIGHT";
        // Bool, true light up laser, false light off.
        public const string KEY_LIGHT_ACTION = "android.intent.action.LIGHT";
        // Set scan result timeout time in idle state. (not support the scanner that binded to PointAPI camera scan engine.).
        public const string KEY_TIMEOUT_ACTION = "android.intent.action.TIMEOUT";
        // Character filtering.
        public const string KEY_FILTERCHARACTER_ACTION = "android.intent.action.FILTERCHARACTER";
        // Whether to support continuous scanning.
        public const string KEY_CONTINUCESCAN_ACTION = "android.intent.action.CONTINUCESCAN";
        // Interval time.
        public const string KEY_INTERVALTIME_ACTION = "android.intent.action.INTERVALTIME";
        //Is the original return result.
        public const string KEY_DELELCTED_ACTION = "android.intent.action.DELELCTED";
        //Reset setting to default.
        public const string KEY_RESET_ACTION = "android.intent.action.RESET";
        //UI setting.
        public const string SCANKEY_CONFIG_ACTION = "android.intent.action.scankeyConfig";
        //Support to operation of CopyActivity, 0/1.
        public const string KEY_FAILUREBROADCAST_ACTION = "android.intent.action.FAILUREBROADCAST";
        //Set the maximum number of reads.
        public const string KEY_SETMAXMULTIREADCOUNT_ACTION = "android.intent.action.MAXMULTIREADCOUNT";
        #endregion

        #region Setting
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
        #endregion

        #region Fields

        private readonly Context _context;

        #endregion

        /// <summary>
        /// ShowUI uses this package name to look up a launch intent, but only while
        /// SettingsAppLaunchIntent is still null.
        /// </summary>
        public string SettingsAppPackage { get; set; } = "com.hs.scantool";

        public SpaceM85ScannerAPI(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// The five state properties start as false and 0. Each changes only after its intent has
        /// been sent from this instance.
        /// </summary>
        public bool IsOpen { get; private set; }
        public bool ScanStarted { get; private set; }
        public bool ScannerKeyLocked { get; private set; }
        public bool PowerEnabled { get; private set; }
        public int OutputMode { get; private set; }

        /// <summary>
        /// The intent is resolved once by ShowUI and then reused. Setting it before the first
        /// ShowUI call skips the package lookup entirely.
        /// </summary>
        public Intent SettingsAppLaunchIntent { get; set; }

        /// <summary>
        /// ShowUI first tries to start the settings app's launch intent. If the package manager
        /// returns no launch intent for SettingsAppPackage, it sends KEY_SHOWSCANUI as a broadcast
        /// instead. A null result is not cached, so the next call looks it up again. Any exception
        /// from either path is logged and not thrown.
        /// </summary>
        public void ShowUI()
        {
            if (_context != null)
            {
                try
                {
                    PackageManager packageManager = _context.PackageManager;
                    if (SettingsAppLaunchIntent == null)
                        SettingsAppLaunchIntent = packageManager.GetLaunchIntentForPackage(SettingsAppPackage);
                    if (SettingsAppLaunchIntent != null)
                        _context.StartActivity(SettingsAppLaunchIntent);
                    else
                        _context.SendBroadcast(new Intent(KEY_SHOWSCANUI));
                }
                catch (System.Exception e)
                {
                    Log.Write(e);
                }
            }
        }

        public void Open()
        {
            if (_context != null)
            {
                // Open sends the enable action with true under the same key. IsOpen becomes true
                // as soon as the send returns, without any confirmation from the service.
                var intentSetting = new Intent(KEY_BARCODE_ENABLE_ACTION);
                intentSetting.PutExtra(KEY_BARCODE_ENABLE_ACTION, true);
                _context.SendBroadcast(intentSetting);
                IsOpen = true;
            }
        }

        public void Close()
        {
            if (_context != null)
            {
                // Close is the same broadcast as Open with false, and it clears IsOpen. It can be
                // called when the service was never opened.
                var intentSetting = new Intent(KEY_BARCODE_ENABLE_ACTION);
                intentSetting.PutExtra(KEY_BARCODE_ENABLE_ACTION, false);
                _context.SendBroadcast(intentSetting);
                IsOpen = false;
            }
        }

        public void StartScan()
        {
            if (_context != null)
            {
                // The start intent carries no extra. ScanStarted is set even if the service
                // ignores the request, for example while the scan key is locked or power is off.
                Intent bcscan = new Intent(KEY_BARCODE_STARTSCAN_ACTION);
                _context.SendBroadcast(bcscan);
                ScanStarted = true;
            }
        }

        public void StopScan()
        {
            if (_context != null)
            {
                // Stop clears ScanStarted unconditionally, so it is safe to call when no scan is
                // running.
                Intent bcstop = new Intent(KEY_BARCODE_STOPSCAN_ACTION);
                _context.SendBroadcast(bcstop);
                ScanStarted = false;
            }
        }

        public void LockScanKey()
        {
            if (_context != null)
            {
                // Per the constant's note, the scan key stops triggering scans while it is locked.
                // ScannerKeyLocked records that this instance sent the lock.
                Intent locksk = new Intent(KEY_LOCK_SCAN_ACTION);
                _context.SendBroadcast(locksk);
                ScannerKeyLocked = true;
            }
        }

        public void UnlockScanKey()
        {
            if (_context != null)
            {
                // Unlock clears ScannerKeyLocked. SpaceM85Scanner sends it on every open.
                Intent unlocksk = new Intent(KEY_UNLOCK_SCAN_ACTION);
                _context.SendBroadcast(unlocksk);
                ScannerKeyLocked = false;
            }
        }

        ///<param name="mode">Set output mode to the scanner service</param>
        /// <summary>
        /// 0 is focus
        /// 1 is broadcast
        /// 2 is inputmethod
        /// 3 is clipboard
        /// </summary>
        public void SetOutputMode(int mode)
        {
            // The mode is not checked against 0 to 3. Any integer is sent and stored in
            // OutputMode. For example, SetOutputMode(1) asks for broadcast output, and OutputMode
            // reads 1 afterwards.
            if (_context != null)
            {
                var intent = new Intent(KEY_OUTPUT_ACTION);
                intent.PutExtra(KEY_OUTPUT_ACTION, mode);
                _context.SendBroadcast(intent);
                OutputMode = mode;
            }
        }

        public void EnablePlayBeep(bool enable)
        {
            if (_context != null)
            {
                // EnablePlayBeep sends a boolean extra. No property records the value.
                var intent = new Intent(KEY_BEEP_ACTION);
                intent.PutExtra(KEY_BEEP_ACTION, enable);
                _context.SendBroadcast(intent);
            }
        }

        public void EnableFailurePlayBeep(bool enable)
        {
            if (_context != null)
            {
                // EnableFailurePlayBeep controls the failure beep as a separate setting from
                // KEY_BEEP_ACTION. Its value is not recorded either.
                var intent = new Intent(KEY_FAILUREBEEP_ACTION);
                intent.PutExtra(KEY_FAILUREBEEP_ACTION, enable);
                _context.SendBroadcast(intent);
            }
        }

        public void EnablePlayVibrate(bool enable)
        {
            if (_context != null)
            {
                // EnablePlayVibrate sends a boolean extra. No property records the value.
                var intent = new Intent(KEY_VIBRATE_ACTION);
                intent.PutExtra(KEY_VIBRATE_ACTION, enable);
                _context.SendBroadcast(intent);
            }
        }

        public void EnablePower(bool enable)
        {
            if (_context != null)
            {
                // PowerEnabled always holds the last value sent, even if it equals the previous
                // one. SpaceM85Scanner reads it for IsTurnedOn and to decide whether to send a
                // power change.
                var intent = new Intent(KEY_POWER_ACTION);
                intent.PutExtra(KEY_POWER_ACTION, enable);
                _context.SendBroadcast(intent);
                PowerEnabled = enable;
            }
        }

        ///<param name="value">adds after data 0 - none, 1 - tab, 2 - enter, 3 - space</param>
        public void EnableAddKeyValue(int value)
        {
            if (_context != null)
            {
                // The value is sent as an int with no range check. For example,
                // EnableAddKeyValue(2) asks the service to append enter after each barcode.
                var intent = new Intent(KEY_TERMINATOR_ACTION);
                intent.PutExtra(KEY_TERMINATOR_ACTION, value);
                _context.SendBroadcast(intent);
            }
        }

        public void AddPrefix(string text)
        {
            if (_context != null)
            {
                // The prefix text is sent as a string extra. Nothing is stored locally, so the
                // current prefix cannot be read back.
                var intent = new Intent(KEY_PREFIX_ACTION);
                intent.PutExtra(KEY_PREFIX_ACTION, text);
                _context.SendBroadcast(intent);
            }
        }

        public void AddSuffix(string text)
        {
            if (_context != null)
            {
                // The suffix works the same way as the prefix: the text is sent as a string extra
                // and is not stored locally.
                var intent = new Intent(KEY_SUFFIX_ACTION);
                intent.PutExtra(KEY_SUFFIX_ACTION, text);
                _context.SendBroadcast(intent);
            }
        }

        ///<param name="num">Intercept scanner left important, interception num, num greater than 0.</param>
        public void InterceptTrimleft(int num)
        {
            if (_context != null)
            {
                // num is sent as given. The rule that it must be greater than 0 is not checked
                // here.
                var intent = new Intent(KEY_TRIMLEFT_ACTION);
                intent.PutExtra(KEY_TRIMLEFT_ACTION, num);
                _context.SendBroadcast(intent);
            }
        }

        ///<param name="num">Intercept scanner right important, interception num, num greater than 0.</param>
        public void InterceptTrimright(int num)
        {
            if (_context != null)
            {
                // This is the right-hand counterpart of InterceptTrimleft. num is likewise sent
                // without a check.
                var intent = new Intent(KEY_TRIMRIGHT_ACTION);
                intent.PutExtra(KEY_TRIMRIGHT_ACTION, num);
                _context.SendBroadcast(intent);
            }
        }

        public void LightSet(bool enable)
        {
            if (_context != null)
            {
                // Per the constant's note, true lights the laser and false turns it off.
                // SpaceM85Scanner sends false on every open.
                var intent = new Intent(KEY_LIGHT_ACTION);
                intent.PutExtra(KEY_LIGHT_ACTION, enable);
                _context.SendBroadcast(intent);
            }
        }

        public void TimeOutSet(int value)
        {
            if (_context != null)
            {
                // The timeout value is passed through as an int without a check.
                var intent = new Intent(KEY_TIMEOUT_ACTION);
                intent.PutExtra(KEY_TIMEOUT_ACTION, value);
                _context.SendBroadcast(intent);
            }
        }

        public void FilterCharacter(string text)
        {
            if (_context != null)
            {
                // The filter text is sent as a string extra under the same key as the action.
                var intent = new Intent(KEY_FILTERCHARACTER_ACTION);
                intent.PutExtra(KEY_FILTERCHARACTER_ACTION, text);
                _context.SendBroadcast(intent);
            }
        }

        public void ContinceScan(bool enable)
        {
            if (_context != null)
            {
                // ContinceScan sends a boolean extra that enables or disables continuous scanning.
                // It does not start a scan and does not change ScanStarted.
                var intent = new Intent(KEY_CONTINUCESCAN_ACTION);
                intent.PutExtra(KEY_CONTINUCESCAN_ACTION, enable);
                _context.SendBroadcast(intent);
            }
        }

        public void IntervalSet(int value)
        {
            if (_context != null)
            {
                // The interval is sent as an int without a check and is not recorded.
                var intent = new Intent(KEY_INTERVALTIME_ACTION);
                intent.PutExtra(KEY_INTERVALTIME_ACTION, value);
                _context.SendBroadcast(intent);
            }
        }

        public void SetErrorBroadCast(bool enable)
        {
            if (_context != null)
            {
                // SetErrorBroadCast sends a boolean extra under KEY_FAILUREBROADCAST_ACTION.
                var intent = new Intent(KEY_FAILUREBROADCAST_ACTION);
                intent.PutExtra(KEY_FAILUREBROADCAST_ACTION, enable);
                _context.SendBroadcast(intent);
            }
        }

        public void ResultScan()
        {
            if (_context != null)
            {
                // ResultScan sends the reset action, which carries no extra. None of the tracked
                // properties is cleared, so IsOpen, PowerEnabled, OutputMode and the others keep
                // the values they had before the reset.
                Intent intent = new Intent(KEY_RESET_ACTION);
                _context.SendBroadcast(intent);
            }
        }
    }
}
