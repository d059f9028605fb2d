using System;
using System.Web;

namespace Cassini
{
    /// <summary>The HTML pages the server writes itself: an error page and the info page of the root.</summary>
    internal static class Messages
    {
        public static string FormatErrorMessageBody(int statusCode, string appName, string version)
        {
            string status = HttpWorkerRequest.GetStatusDescription(statusCode);
            return string.Format("<html><head><title>{0}</title></head><body><h1>Server Error in '{1}' Application.</h1>" +
                "<h2>HTTP Error {2} - {0}.</h2><hr>ZalvaVik/{3}</body></html>",
                HttpUtility.HtmlEncode(status), HttpUtility.HtmlEncode(appName), statusCode, HttpUtility.HtmlEncode(version));
        }

        public static string FormatInfoMessageBody(string serverName, DateTime startTime, TimeSpan workingTime, string version, string statistic)
        {
            return string.Format("<html><head><title>{0}</title></head><body><h1>{0}</h1>" +
                "<p>Version: {1}</p><p>Started: {2}</p><p>Working time: {3}</p>{4}</body></html>",
                HttpUtility.HtmlEncode(serverName), HttpUtility.HtmlEncode(version), startTime, workingTime, statistic);
        }
    }
}
