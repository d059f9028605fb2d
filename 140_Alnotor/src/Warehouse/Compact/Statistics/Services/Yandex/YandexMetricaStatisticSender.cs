/*
 * Sends statistics packages to AppMetrica on Android through a reporter obtained by Java
 * reflection. The first SendMessageAsync call runs InitAppMetrica once. That step reads an API key
 * from a JSON asset, activates the SDK, and caches the reporter with its reportEvent and
 * sendEventsBuffer methods in static fields. Later calls reuse that cached state. If
 * initialization failed, each call returns true without sending anything.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using IO.Appmetrica.Analytics;
using Java.Lang.Reflect;
using Newtonsoft.Json.Linq;

namespace Alnotor.Warehouse.Compact.Statistics.Services.Yandex
{
    public static class YandexMetricaStatisticSender
    {
        /// <summary>
        /// _triedToInit is set after the first attempt whether or not it succeeded, so a failed
        /// initialization is not retried.
        /// </summary>
        private static bool _triedToInit = false;
        private static bool _isSuccessfulInit = false;

        private static Java.Lang.Object _reporter;
        private static Method _reportEventMethod;
        private static Method _sendBufferMethod;

        /// <summary>
        /// This constant goes to NewConfigBuilder for activation. The key read from the asset is
        /// used only for getReporter.
        /// </summary>
        private const string INTERNAL_KEY = "00000000-0000-4000-8000-000000000001";

        public static async Task<bool> SendMessageAsync(
            StatisticsPackage package,
            CancellationToken cancellationToken
        )
        {
            if (!_triedToInit)
            {
                InitAppMetrica();
                _triedToInit = true;
            }

            if (!_isSuccessfulInit)
            {
                // When no reporter is available, nothing is sent but success is still reported.
                return true;
            }

            try
            {
                var eventForReport = package.Message;
                // The reflective calls run on a thread-pool task. The task passes the package
                // message to reportEvent, then calls sendEventsBuffer, and disposes the returned
                // Java objects at once. A token that is already cancelled, or any exception from
                // these calls, yields false.
                await Task.Run(() =>
                {
                    using (var str = new Java.Lang.String(eventForReport))
                    using (_reportEventMethod.Invoke(_reporter, str))
                    using (_sendBufferMethod.Invoke(_reporter))
                    {
                    }
                }, cancellationToken);

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        private static void InitAppMetrica()
        {
            try
            {
                // The asset is read as JSON with an api_key property. A blank file or a blank key
                // ends initialization as failed.
                var rawJson = AndroidOps.GetAssetTextFromFile("yandex_metrica_api_key.txt");
                if (string.IsNullOrWhiteSpace(rawJson))
                {
                    _isSuccessfulInit = false;
                    return;
                }

                var (apiKey, _) = ParseConfig(rawJson);
                if (string.IsNullOrWhiteSpace(apiKey))
                {
                    _isSuccessfulInit = false;
                    return;
                }

                var context = Alnotor.Common.ActiveContext;
                var version = MainApp.ProgramVersionOnly ?? "unknown";

                var builder = AppMetricaConfig
                    .NewConfigBuilder(INTERNAL_KEY)
                    .WithAppVersion(version)
                    .WithCrashReporting(false);

                AppMetrica.Activate(context, builder.Build());

                // Activation comes first; then the reporter for apiKey is fetched. If that lookup
                // fails, sending stays disabled.
                if (!InitReporterViaJni(context, apiKey))
                {
                    _isSuccessfulInit = false;
                    return;
                }

                // CallReporterMethod swallows any failure of resumeSession, so that failure does
                // not change the result of initialization.
                if (_reporter != null)
                    CallReporterMethod(_reporter, "resumeSession");

                _isSuccessfulInit = _reporter != null;
            }
            catch (Exception)
            {
                _isSuccessfulInit = false;
            }
        }

        /// <summary>
        /// Malformed JSON returns (null, null), and a missing property gives null for that item.
        /// The caller discards tracker_id.
        /// </summary>
        private static (string apiKey, string trackerId) ParseConfig(string raw)
        {
            try
            {
                raw = raw.Trim();
                var go = JObject.Parse(raw);
                var api = go.Value<string>("api_key");
                var tracker = go.Value<string>("tracker_id");
                return (api, tracker);
            }
            catch (Exception)
            {
                return (null, null);
            }
        }

        private static bool InitReporterViaJni(Context context, string apiKey)
        {
            try
            {
                var classLoader = context.ClassLoader;
                // The static getReporter(Context, String) is invoked with a null target. The using
                // blocks dispose the class and method handles, while the reporter and IReporter
                // methods stay cached in static fields.
                using (var contextClass = classLoader.LoadClass("android.content.Context"))
                using (var stringClass = classLoader.LoadClass("java.lang.String"))
                using (var appMetricaClass = classLoader.LoadClass("io.appmetrica.analytics.AppMetrica"))
                using (var getReporterMethod = appMetricaClass.GetDeclaredMethod(
                           "getReporter", contextClass, stringClass))
                using (var apiKeyJava = new Java.Lang.String(apiKey))
                {
                    var result = getReporterMethod.Invoke(null, context, apiKeyJava);
                    if (result == null)
                        return false;

                    using var iReporterClass = classLoader.LoadClass("io.appmetrica.analytics.IReporter");
                    _reportEventMethod = iReporterClass.GetMethod("reportEvent", stringClass);
                    _sendBufferMethod = iReporterClass.GetMethod("sendEventsBuffer");
                    _reporter = result;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static void CallReporterMethod(Java.Lang.Object reporter, string methodName)
        {
            try
            {
                using (var cls = reporter.Class)
                using (var method = cls.GetMethod(methodName))
                using (method.Invoke(reporter))
                {
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
