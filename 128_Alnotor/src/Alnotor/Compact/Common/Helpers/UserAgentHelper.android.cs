/*
 * Puts one shared User-Agent string on HttpWebRequest, HttpClient, WebClient or a header
 * collection. The static constructor runs SetVersion before any setter is used; it appends the
 * app's Android version name to the default text, and each setter copies USER_AGENT as it stands.
 */
using System;
using System.Net;
using System.Net.Http;
using Android.Content.PM;

namespace Alnotor.Compact.Common.Helpers;

public static class UserAgentHelper
{
    static string? DEFAULT_USER_AGENT = "Alnotor Application";
    /// <summary>
    /// Starts as the default so the setters still have a value when the version lookup returns
    /// early or fails.
    /// </summary>
    static string? USER_AGENT = DEFAULT_USER_AGENT;

    /// <summary>
    /// Runs once on first use; with no package name, no version or a failure, the user agent stays
    /// "Alnotor Application".
    /// </summary>
    static UserAgentHelper()
    {
        SetVersion();
    }
  
    public static void SetDefaultUserAgent(this HttpWebRequest request)
    {
        request.UserAgent = USER_AGENT;
    }

    public static void SetDefaultUserAgent(this HttpClient client)
    {
        client.DefaultRequestHeaders.Add("User-Agent", USER_AGENT);
    }

    public static void SetDefaultUserAgent(this WebClient client)
    {
        client.Headers.Add("User-Agent", USER_AGENT);
    }
    
    /// <summary>
    /// Not an extension method, so it is called as UserAgentHelper.SetDefaultUserAgent(headers).
    /// </summary>
    public static void SetDefaultUserAgent(System.Net.Http.Headers.HttpHeaders headers)
    {
        headers.Add("User-Agent", USER_AGENT);
    }

    static void SetVersion()
    {
        try
        {
            if (Alnotor.Common.Context.PackageName == null)
            {
                return;
            }

            string? version = Alnotor.Common.Context.PackageManager?.GetPackageInfo(
                Alnotor.Common.Context.PackageName, (PackageInfoFlags) 0)?.VersionName;
            if (version == null )
                return;

            // Drops trailing non-digit characters, so "2.4.1-beta" becomes "2.4.1".
            while (!char.IsDigit(version[version.Length - 1]))
                version = version.Substring(0, version.Length - 1);

            // For example "Alnotor Application 2.4.1".
            USER_AGENT = DEFAULT_USER_AGENT + " " + version;
        }
        catch (Exception ex)
        {
            // Failures are only logged at debug level, and USER_AGENT keeps its earlier value.
            Log.Write(ex, Log.LogType.Debug);
        }
    }
}
