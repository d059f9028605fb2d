/*
 * Opens a URL string through Android's view action: the text is parsed into an Android Uri and an
 * activity is started for it. Both overloads catch any failure, including the case where no
 * activity can handle the link, and log it as an error with the URL instead of throwing.
 */
using System;
using Android.Content;
using Android.Net;

namespace Alnotor
{
    /// <summary>
    /// Хелпер работы с ссылками
    /// </summary>
    public static class LinkHelper
    {
        private const string BASE_URL_HOST = "kb.example";

        /// <summary>
        /// Открыть ссылку в браузере
        /// </summary>
        public static void OpenLinkInBrowser(Context context, string urlStr)
        {
            try
            {
                var uri = ConvertUrl(urlStr);

                var intent = new Intent(Intent.ActionView, uri);

                context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Log.Write("Error opening link in browser " + urlStr, ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Открыть ссылку в браузере с заранее созданным intent
        /// </summary>
        public static void OpenLinkInBrowser(Context context, Intent intent, string urlStr)
        {
            try
            {
                var uri = ConvertUrl(urlStr);

                // The caller's intent keeps its own action and flags; only its data is replaced.
                intent.SetData(uri);

                context.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Log.Write("Error opening link in browser " + urlStr, ex, Log.LogType.Error);
            }
        }

        private static Android.Net.Uri ConvertUrl(string urlStr)
        {
            // Uri.Parse does not validate the text, so a malformed URL usually fails only at
            // StartActivity.
            var uri = Android.Net.Uri.Parse(urlStr);

            return uri;

        }          
    }
}
