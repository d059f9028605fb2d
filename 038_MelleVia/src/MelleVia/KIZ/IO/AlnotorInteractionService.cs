/*
 * Serializes a stat record to JSON, Base64-encodes its UTF-8 bytes and posts that text to a fixed
 * endpoint on a thread-pool thread, so SendStat returns before the upload happens. CydaLixStat
 * supplies the JSON body, and the log passed in receives exceptions raised by the background work.
 */
using System;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Alnotor;
using System.ServiceModel;
using System.Net;
using Alnotor.Common;
using Alnotor.Core;

namespace MelleVia.KIZ.IO
{
    public class AlnotorInteractionService : IAlnotorInteractionService
    {
        private const string StatUrl = "https://stats.example/api/stat";

        public void SendStat(CydaLixStat stat, ILog log)
        {
            // The caller gets no result or error back; stat is serialized only when the work item
            // runs, so changes made to it before then are what gets sent.
            ThreadPool.QueueUserWorkItem(s =>
            {
                try
                {
                    string serBuf = JsonConvert.SerializeObject(stat);
                    // The body is Base64 of the JSON bytes, not raw JSON; for example "{}" becomes
                    // "e30=".
                    string base64str = Convert.ToBase64String(Encoding.UTF8.GetBytes(serBuf));
                    WebClient reqClient = new WebClient();
                    try
                    {
                        string dataUrl = StatUrl;
                        reqClient.UploadString(dataUrl, base64str);
                    }
                    catch (WebException ex)
                    {
                        // Only an HTTP 401 triggers one retry with Basic credentials (the host's
                        // appSettings "StatCredentials", as user:password); any other WebException
                        // is swallowed here without logging, and a failing retry reaches the outer catch.
                        if (ex.Status == WebExceptionStatus.ProtocolError && ex.Response is HttpWebResponse && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                        {
                            // If the setting is absent, GetBytes receives null and throws, which
                            // the outer catch logs.
                            string base64cred = Convert.ToBase64String(Encoding.ASCII.GetBytes(System.Configuration.ConfigurationManager.AppSettings["StatCredentials"]));
                            reqClient.Headers[HttpRequestHeader.Authorization] = String.Format("Basic {0}", base64cred);
                            string dataUrl = StatUrl;
                            reqClient.UploadString(dataUrl, base64str);
                        }
                    }
                    finally
                    {
                        // Runs after the first upload or the retry, whether they succeed or throw.
                        if (reqClient != null) reqClient.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    // Serialization errors and failed retries end here, logged from the pool
                    // thread.
                    log.Write(ex);
                }
            });
        }
    }

    /// <summary>
    /// Json.NET uses these property names unchanged, so the JSON keys are exactly these short
    /// names.
    /// </summary>
    public class CydaLixStat
    {
        public string l { get; set; }
        public string did { get; set; }
        public string g { get; set; }
        public string gm { get; set; }
        public int kc { get; set; }
        public int dmc { get; set; }
        public int mc { get; set; }
        public int umc { get; set; }
        public int sc { get; set; }
        public int mdc { get; set; }
        public bool il { get; set; }
    }
}
