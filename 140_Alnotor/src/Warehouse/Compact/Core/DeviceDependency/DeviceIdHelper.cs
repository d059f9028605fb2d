/*
 * Works out one string that identifies this device for licensing and caches it.
 * NeedHardIdPermission uses the SDK level, the NeedDeviceId setting and the current permission to
 * decide whether the READ_PHONE_STATE prompt is still needed. RequestPhoneStatePermission shows
 * that prompt when needed and then runs a callback, and GetDeviceHardId builds the id inside that
 * callback. A serial, IMEI or MAC that matches an id from LicenseManager comes first; otherwise
 * the code falls back through serial, telephony id, MAC and an error marker, each prefixed with
 * the model. All state is static, so once readHardwareId is set it is reused by later calls.
 */
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Net.Wifi;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Alnotor.Warehouse.Compact.Config;
using System;
using System.Threading.Tasks;
using Alnotor.CompactForms;
using Alnotor.Licensing;
using System.Linq;
using LogType = Alnotor.Log.LogType;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
    public static class DeviceIdHelper
    {
        /// <summary>
        /// Null means not yet decided; NeedHardIdPermission fills it in and the permission
        /// callbacks overwrite it.
        /// </summary>
        private static bool? needHardId = null;
        /// <summary>
        /// Null until NeedHardIdPermission, a setter or a permission callback assigns it;
        /// GetDeviceHardId reads its Value on the non-licensed path.
        /// </summary>
        private static bool? hasPhoneStatePermission = null;
        /// <summary>
        /// Cached result: while null, GetDeviceHardId rebuilds the id; once set, it is returned
        /// without further work.
        /// </summary>
        private static string readHardwareId = null;
        /// <summary>
        /// Guards only the check-and-set of Reading, so two callers cannot both start a read.
        /// </summary>
        private static object lockValue = new object();
        /// <summary>
        /// Fetched once from LicenseManager; it stays null if the fetch throws, so the next read
        /// tries again, while an empty array is kept and disables licensed matching.
        /// </summary>
        private static string[] licensedDeviceIds = null;

        /// <summary>
        /// Сохраняет значение, определяющее, требуется ли доступ к идентификатору устройства.
        /// </summary>
        /// <param name="value">Значение.</param>
        public static void SetNeedHardIdPermission(bool value)
        {
            needHardId = value;
        }

        /// <summary>
        /// Сохраняет значение, определяющее, предоставлен ли доступ к идентификатору устройства.
        /// </summary>
        /// <param name="value">Значение.</param>
        public static void SetHasPhoneStatePermission(bool value)
        {
            hasPhoneStatePermission = value;
        }

        /// <summary>
        /// Определяет, нужно ли еще получить доступ к идентификатору устройства.
        /// </summary>
        /// <returns>
        /// true - если ключ идентификатора устройства не был еще получен или был получен с ошибкой,
        /// false - если ключ идентификатора устройства был получен ранее без ошибок.
        /// </returns>
        public static bool NeedHardIdPermission()
        {
            // The decision is made once; later calls return the stored answer.
            if (!needHardId.HasValue)
            {
                // From API level 29 the prompt is never shown, and GetDeviceHardId takes the
                // no-permission path.
                if ((int)Build.VERSION.SdkInt >= 29)
                {
                    hasPhoneStatePermission = false;
                    needHardId = false;
                }
                else if (!hasPhoneStatePermission.HasValue)
                {
                    if (Config.Config.Instance.NeedDeviceId)
                    {
                        hasPhoneStatePermission = ContextCompat.CheckSelfPermission(FormStack.OwnerForm, Manifest.Permission.ReadPhoneState)
                            == Permission.Granted;
                        // The prompt is needed only when the setting asks for a device id and the
                        // permission is not yet granted.
                        needHardId = hasPhoneStatePermission == false;
                    }
                    else
                    {
                        hasPhoneStatePermission = false;
                        needHardId = false;
                    }
                }
            }
            // needHardId can still be null here, for SDK below 29 when hasPhoneStatePermission was
            // already set. For example, calling SetHasPhoneStatePermission(true) first makes this
            // return true without checking the permission.
            return !needHardId.HasValue || needHardId.Value;
        }

        /// <summary>
        /// Запрашивает доступ к идентификатору устройства.
        /// </summary>
        /// <param name="successAction">Действие, выполняемое после получения доступа.</param>
        private static void RequestPhoneStatePermission(Action successAction = null)
        {
            // The prompt appears only when NeedHardIdPermission asks for it; otherwise the
            // callback runs at once on the calling thread.
            if (NeedHardIdPermission())
            {
                var list = new string[] { Manifest.Permission.ReadPhoneState };
                // The message is shown first, and the permission request runs from the action
                // passed to it. The first callback records a grant and the second a refusal, and
                // both then run successAction on a worker task.
                FormStack.OwnerForm.ShowMessagePermission(FormStack.OwnerForm, LR.Get("To get IMEI or serial number, the app needs permission to access the device status.\nThis is not mandatory, but you will face licensing problems."),
                    () => FormStack.OwnerForm.CheckAndRequestPermissions(list, () =>
                    {
                        hasPhoneStatePermission = true;
                        needHardId = true;
                        Task.Run(() => successAction?.Invoke());
                    }, () =>
                    {
                        hasPhoneStatePermission = false;
                        needHardId = false;
                        Task.Run(() => successAction?.Invoke());
                    }, true));
            }
            else
            {
                successAction?.Invoke();
            }
        }

        /// <summary>
        /// Получение MAC-address устройства.
        /// </summary>
        /// <returns>MAC-address устройства.</returns>
        private static string GetMacAddress()
        {
            var result = string.Empty;
            try
            {
                // Strips the separators, so "AA:BB:CC:11:22:33" becomes "AABBCC112233"; any
                // exception, including a missing Wi-Fi service, is logged and gives an empty
                // string.
                result = (FormStack.OwnerForm.GetSystemService(Context.WifiService) as WifiManager).ConnectionInfo.MacAddress.Replace(":", "");
            }
            catch (Exception e)
            {
                Alnotor.Log.Write("GetWiFiMac: ", e);
            }
            return result;
        }

        /// <summary>
        /// Получает значение, отражающее, ведется ли чтение идентификатора устройства:
        /// true - чтение ведется,
        /// false - чтение не ведется.
        /// </summary>
        public static bool Reading { get; private set; } = false;

        /// <summary>
        /// Получает идентификатор (ключ) устройства.
        /// </summary>
        /// <returns>Идентификатор (ключ) устройства.</returns>
        public static string GetDeviceHardId()
        {
            // Only one read runs at a time; a second caller gets an empty string at once instead
            // of waiting.
            lock (lockValue)
            {
                if (Reading)
                {
                    return string.Empty;
                }
                else
                {
                    Reading = true;
                }
            }
            // A cached id skips all work: Reading is cleared and the stored id is returned.
            if (readHardwareId == null)
            {
                // The prompt is started through FormStack, and the id is built inside the
                // callback, which may run later on a worker task.
                FormStack.Invoke(() =>
                {
                    RequestPhoneStatePermission(() =>
                    {
                        Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId RequestPhoneStatePermission onSuccess begin", LogType.Debug);
                        try
                        {
                            var id = string.Empty;
                            // Licensed ids are fetched lazily on the first read.
                            if (licensedDeviceIds == null)
                            {
                                try
                                {
                                    licensedDeviceIds = LicenseManager.GetAllDeviceIds();
                                }
                                catch (Exception e)
                                {
                                    Alnotor.Log.Write("Failed to get licensed device Ids", e, LogType.Error);
                                }
                            }
                            if (licensedDeviceIds != null && licensedDeviceIds.Length > 0)
                            {
                                // A match wins over every fallback below; the lambda returns
                                // early, but the finally block still clears Reading.
                                var licensedId = GetLicensedId();
                                if (!string.IsNullOrEmpty(licensedId))
                                {
                                    // GetLicensedId returns the raw source value, so the model
                                    // prefix is added here; for example, model "AB 12" and serial
                                    // "X9" give "AB12-X9".
                                    readHardwareId = PostProcessId(licensedId);
                                    return;
                                }
                            }

                            if (hasPhoneStatePermission.Value)
                            {
                                Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId hasPhoneStatePermission == true", LogType.Debug);
                                var serial = string.Empty;
                                try
                                {
                                    // GetSerial is used from API level 26 and the Serial field
                                    // below it; a failure leaves serial empty.
                                    serial = (int)Build.VERSION.SdkInt >= 26 ? Build.GetSerial() : Build.Serial;
                                }
                                catch (Exception e)
                                {
                                    Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId, Get serial error", e, LogType.Debug);
                                }
                                // A non-empty serial is rejected when it contains
                                // "0123456789ABCDEF" (case ignored), is ten or sixteen zeros, or
                                // equals "unknown". An empty serial is not rejected: it goes to
                                // the else branch and yields only the model and a dash.
                                if (!string.IsNullOrEmpty(serial) &&
                                    (serial.ToUpper().IndexOf("0123456789ABCDEF") > -1
                                    || serial == "0000000000" || serial == "0000000000000000"
                                    || string.Equals(serial, "unknown", StringComparison.OrdinalIgnoreCase)
                                    ))
                                {
                                    Alnotor.Log.Write($"DeviceIdHelper GetDeviceHardId, Bad serial '{serial}'", LogType.Debug);
                                    try
                                    {
                                        var telephonyManager = FormStack.OwnerForm.GetSystemService(Context.TelephonyService) as Android.Telephony.TelephonyManager;
                                        // Uses Imei from API level 26 and DeviceId below it.
                                        id = (int)Build.VERSION.SdkInt >= 26 ? telephonyManager.Imei : telephonyManager.DeviceId;
                                    }
                                    catch (Exception e)
                                    {
                                        Alnotor.Log.Write("GetTelephoneId: ", e);
                                    }
                                    if (string.IsNullOrWhiteSpace(id))
                                    {
                                        Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId, (1) id is empty, get mac", LogType.Debug);
                                        // The MAC is the second fallback when the telephony id is
                                        // blank.
                                        id = GetMacAddress();
                                    }
                                    if (string.IsNullOrWhiteSpace(id))
                                    {
                                        Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId, (2) id is empty", LogType.Debug);
                                        // The last resort keeps the rejected serial inside the
                                        // marker, for example "Error[unknown]".
                                        id = "Error[" + serial + "]";
                                    }
                                    // Same normalisation as PostProcessId: model prefix,
                                    // whitespace and NUL characters trimmed, spaces removed.
                                    id = Build.Model + "-" + id;
                                    id = id.Trim();
                                    id = id.Trim('\0');
                                    id = id.Replace(" ", "");
                                }
                                else
                                {
                                    Alnotor.Log.Write($"DeviceIdHelper GetDeviceHardId, serial is OK '{serial}'", LogType.Debug);
                                    id = Build.Model + "-" + serial;
                                    id = id.Trim();
                                    id = id.Trim('\0');
                                    id = id.Replace(" ", "");
                                }
                                readHardwareId = id;
                                Alnotor.Log.Write($"DeviceIdHelper GetDeviceHardId, (1) readHardwareId '{readHardwareId}'",
                                    LogType.Debug);
                            }
                            else
                            {
                                Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId hasPhoneStatePermission == false", LogType.Debug);
                                // Without the permission only the MAC is tried, and only when the
                                // setting asks for a device id.
                                if (Config.Config.Instance.NeedDeviceId)
                                {
                                    if (string.IsNullOrWhiteSpace(id))
                                    {
                                        Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId, (3) id is empty, get mac", LogType.Debug);
                                        id = GetMacAddress();
                                    }
                                    if (string.IsNullOrWhiteSpace(id))
                                    {
                                        Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId, (3) id is empty", LogType.Debug);
                                        // Used when even the MAC is empty, and prefixed like any
                                        // other id.
                                        id = "Error[unknown]";
                                    }
                                    id = Build.Model + "-" + id;
                                    id = id.Trim();
                                    id = id.Trim('\0');
                                    id = id.Replace(" ", "");
                                    readHardwareId = id;
                                    Alnotor.Log.Write($"DeviceIdHelper GetDeviceHardId, (2) readHardwareId '{readHardwareId}'",
                                        LogType.Debug);
                                }
                                else
                                {
                                    // When no device id is required, this fixed value is cached,
                                    // so later calls skip the read.
                                    readHardwareId = "Unknown";
                                    Alnotor.Log.Write($"DeviceIdHelper GetDeviceHardId, (3) readHardwareId 'Unknown'",
                                        LogType.Debug);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Any failure is logged and readHardwareId stays null, so the next
                            // call tries again.
                            Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId RequestPhoneStatePermission onSuccess error", e, LogType.Debug);
                        }
                        finally
                        {
                            // Cleared whatever the outcome, so the lock check in GetDeviceHardId
                            // admits the next call.
                            Reading = false;
                        }
                        Alnotor.Log.Write("DeviceIdHelper GetDeviceHardId RequestPhoneStatePermission onSuccess end", LogType.Debug);
                    });
                }, false);
            }
            else
            {
                Reading = false;
            }
            // If the callback has already finished, Reading is false and the cached id is
            // returned, which can still be null after an error. If the callback is still running,
            // the caller gets an empty string and must call again.
            return !Reading ? readHardwareId : string.Empty;
        }

        /// <summary>
        /// Turns a raw id into the stored form: model and dash prefixed, outer whitespace and NUL
        /// characters trimmed, all spaces removed.
        /// </summary>
        private static string PostProcessId(string id)
        {
            id = Build.Model + "-" + id;
            id = id.Trim();
            id = id.Trim('\0');
            id = id.Replace(" ", "");
            return id;
        }

        /// <summary>
        /// Tries the serial, then the telephony id, then the MAC (the last only when a device id is
        /// required). Each candidate goes through PostProcessId, NormalizeDeviceId and upper-casing
        /// and is looked up in licensedDeviceIds, which must be non-null. Returns the raw candidate
        /// that matched, or null.
        /// </summary>
        private static string GetLicensedId()
        {
            var serial = string.Empty;
            var id = string.Empty;
            try
            {
                serial = (int)Build.VERSION.SdkInt >= 26 ? Build.GetSerial() : Build.Serial;
            }
            catch (Exception e)
            {
                Alnotor.Log.Write("DeviceIdHelper GetLicensedId, Get serial error", e, LogType.Debug);
            }
            if (string.IsNullOrEmpty(serial)) Alnotor.Log.Write("DeviceIdHelper GetLicensedId serial is empty", LogType.Debug);
            if (!string.IsNullOrEmpty(serial))
            {
                id = PostProcessId(serial);
                id = Alnotor.Licensing.DeviceIdHelper.NormalizeDeviceId(id);
                id = id.ToUpper();
            }
            if (!string.IsNullOrEmpty(id) && licensedDeviceIds.Contains(id))
            {
                return serial;
            }

            try
            {
                var telephonyManager = FormStack.OwnerForm.GetSystemService(Context.TelephonyService) as Android.Telephony.TelephonyManager;
                // If this source is empty, id still holds the serial's normalised value, which
                // already failed the lookup, so the check below fails again.
                serial = (int)Build.VERSION.SdkInt >= 26 ? telephonyManager.Imei : telephonyManager.DeviceId;
            }
            catch (Exception e)
            {
                Alnotor.Log.Write("DeviceIdHelper GetLicensedId GetTelephoneId: ", e);
            }
            if (string.IsNullOrEmpty(serial)) Alnotor.Log.Write("DeviceIdHelper GetLicensedId imei is empty", LogType.Debug);
            if (!string.IsNullOrEmpty(serial))
            {
                id = PostProcessId(serial);
                id = Alnotor.Licensing.DeviceIdHelper.NormalizeDeviceId(id);
                id = id.ToUpper();
            }
            if (!string.IsNullOrEmpty(id) && licensedDeviceIds.Contains(id))
            {
                return serial;
            }

            // The MAC is tried only when the setting asks for a device id.
            if (Config.Config.Instance.NeedDeviceId)
            {
                serial = GetMacAddress();
                if (string.IsNullOrEmpty(serial)) Alnotor.Log.Write("DeviceIdHelper GetLicensedId mac is empty", LogType.Debug);
                if (!string.IsNullOrEmpty(serial))
                {
                    id = PostProcessId(serial);
                    id = Alnotor.Licensing.DeviceIdHelper.NormalizeDeviceId(id);
                    id = id.ToUpper();
                }
                if (!string.IsNullOrEmpty(id) && licensedDeviceIds.Contains(id))
                {
                    return serial;
                }
            }

            // No source matched, so the caller falls back to the unlicensed rules.
            return null;
        }
    }
}
