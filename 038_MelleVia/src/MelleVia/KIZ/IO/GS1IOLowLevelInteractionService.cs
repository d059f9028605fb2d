/*
 * Signs in to a remote web service with a login and password, uploads import files, requests
 * exports and downloads result files, and reads the HTML tables it returns with HtmlAgilityPack.
 * Every public operation first calls SetLoginFlag, which logs in only when the cached logined flag
 * is clear. All requests go through GetWebClient, which builds a fresh client over one shared
 * cookie container, so the session cookies from Login carry over to later calls. A WebException in
 * any request clears the flag, and the next call logs in again.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

using Alnotor.Core;

using MelleVia.KIZ.IO.Web;

using HtmlAgilityPack;

namespace MelleVia.KIZ.IO
{
    public class GS1IOLowLevelInteractionService : IGs1LowLevelInteractionService
    {
        #region Constants

        private const string BASE_URL = "https://srs.gs1ru.org/";
        private const string LOGIN_URI = "https://srs.gs1ru.org/io/login/perform_login";
        private const string REQUEST_EXPORT_URI = "https://srs.gs1ru.org/io/ui/start_export?tpl=FURS";
        private const string EXPORT_TABLE_URI = "https://srs.gs1ru.org/io/ui/export_table";
        private const string IMPORT_TABLE_URI = "https://srs.gs1ru.org/io/ui/import_table";
        private const string DOWNLOAD_FILE_URI = "https://srs.gs1ru.org/io/ui/download_file?fileId=";
        private const string UPLOAD_URI = "https://srs.gs1ru.org/io/ui/upload_file";
        private const int SLEEP_BEFORE_DOWNLOAD_DEFAULT = 5000;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Holds the session cookies for every client made by GetWebClient; Login counts a sign-in
        /// as successful only when this holds more than one cookie afterwards.
        /// </summary>
        private readonly CookieContainer container = new CookieContainer();

        /// <summary>
        /// Serialises Test and the creation of clients; GetWebClient takes it again from inside
        /// Test, which works because C# locks are re-entrant on the same thread.
        /// </summary>
        private readonly object webClientLoginedLockObject = new object();

        /// <summary>
        /// Set by SetLoginFlag and cleared by Test and by any WebException in GetWebClient, so it
        /// controls whether the next call logs in again.
        /// </summary>
        private bool logined;

        private int sleepBeforeDownload;

        #endregion Fields

        #region Properties

        public int SleepBeforeDownload
        {
            // A stored value of 0, the field's starting value, reads as 5000 ms, so setting 0
            // restores the default.
            get { return sleepBeforeDownload == 0 ? SLEEP_BEFORE_DOWNLOAD_DEFAULT : sleepBeforeDownload; }
            set { sleepBeforeDownload = value; }
        }

        #endregion Properties

        #region Public Methods and Operators

        public bool Test(string gln, string pass)
        {
            lock (webClientLoginedLockObject)
            {
                // Clearing the flag forces a fresh login even if an earlier one succeeded; a
                // rejected login throws from SetLoginFlag, any other failed one returns false.
                logined = false;
                SetLoginFlag(gln, pass);
                return logined;
            }
        }

        public string GetCompanyName(string gln, string pass)
        {
            return null;
        }

        public bool UploadImport(string gln, string password, string pathToFile)
        {
            // Throws if the login is rejected; otherwise the upload runs with whatever cookies the
            // container holds.
            SetLoginFlag(gln, password);
            var result = false;
            this.GetWebClient((client) =>
            {
                try
                {
                    var responseBytes = client.UploadFile(UPLOAD_URI, "POST", pathToFile);
                    // Waits the fixed 5000 ms, not SleepBeforeDownload, so the server has time to
                    // take the file before the caller looks for it in the import table.
                    Thread.Sleep(GS1IOLowLevelInteractionService.SLEEP_BEFORE_DOWNLOAD_DEFAULT);
                    if (responseBytes != null && responseBytes.Length > 0)
                        result = true;
                }
                catch (WebException e)
                {
                    if (e.Status == WebExceptionStatus.ProtocolError)
                    {
                        result = true;
                    }
                }
            });
            return result;
        }

        public bool DownloadImport(string gln, string password, string fileId, string pathToSave, Alnotor.Core.ILog log)
        {
            SetLoginFlag(gln, password);
            var result = false;
            this.GetWebClient((client) =>
            {
                // A null or empty link, meaning the file was not found or is not finished, makes
                // the result false without attempting a download.
                var url = TryGetDownloadLink(client, IMPORT_TABLE_URI, fileId);
                result = !string.IsNullOrEmpty(url)
                    && TryDownloadAndSaveFile(client, BASE_URL + url, pathToSave);
            });
            return result;
        }

        public string RequestExportAndReturnFileName(string gln, string password)
        {
            SetLoginFlag(gln, password);
            string href = string.Empty;

            // An empty container means no session cookies exist, so Test forces a full login even
            // if the flag is set.
            if (this.container.Count == 0)
            {
                this.Test(gln, password);
            }

            this.GetWebClient((client) =>
            {
                // Only the side effect of this request matters: it starts the export, and the
                // response body is discarded.
                client.DownloadString(GS1IOLowLevelInteractionService.REQUEST_EXPORT_URI);
                Thread.Sleep(GS1IOLowLevelInteractionService.SLEEP_BEFORE_DOWNLOAD_DEFAULT);
                string contain_string_table = client.DownloadString(GS1IOLowLevelInteractionService.EXPORT_TABLE_URI);
                HtmlAgilityPack.HtmlDocument document1 = new HtmlAgilityPack.HtmlDocument();
                document1.LoadHtml(contain_string_table);
                HtmlAgilityPack.HtmlNode frstA1 = document1.DocumentNode.Descendants("a")
                    .FirstOrDefault();
                // Takes the href of the first anchor on the export table page; the file id is then
                // cut from its query string.
                href = frstA1?.Attributes.FirstOrDefault((x) => x.Name == "href")?.Value;
            });
            if (!string.IsNullOrEmpty(href))
                return GetFileId(href);
            else
                throw new InvalidOperationException("Ошибка при парсинге страници https://srs.gs1ru.org/io/ui/export_table");
        }

        public bool DownloadExport(string gln, string password, string fileId, string pathToSave)
        {
            SetLoginFlag(gln, password);
            var result = false;
            this.GetWebClient((client) =>
            {
                var url = TryGetDownloadLink(client, GS1IOLowLevelInteractionService.EXPORT_TABLE_URI, fileId);
                result = !string.IsNullOrEmpty(url)
                    && this.TryDownloadAndSaveFile(client, BASE_URL + url, pathToSave);
            });

            return result;
        }

        #endregion Public Methods and Operators

        #region Methods

        private void SetLoginFlag(string gln, string pass)
        {
            if (!logined)
            {
                string warrningMessage;
                // Login returns false without a message when the response is empty or too few
                // cookies were set; only a detected rejection produces a message, which becomes an
                // exception here.
                logined = Login(gln, pass, out warrningMessage);
                if (!string.IsNullOrEmpty(warrningMessage))
                {
                    throw new Exception(warrningMessage);
                }
            }
        }

        private bool Login(string gln, string password, out string warrningMessage)
        {
            var result = false;
            var checkMessage = string.Empty;
            this.GetWebClient((client) =>
            {

                client.Headers.Clear();
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // Both values are percent-escaped and null becomes an empty string, so a login "a
                // b" is sent as username=a%20b.
                var login = string.Format("username={0}&password={1}", Uri.EscapeDataString(gln ?? string.Empty), Uri.EscapeDataString(password ?? string.Empty));
                var response = client.UploadString(GS1IOLowLevelInteractionService.LOGIN_URI, login);
                // A response containing the phrase, in its given or upper-case form, is taken to
                // be the login page shown again, meaning the credentials were refused.
                if (CheckCorrectLogIn(response, "Забыли пароль", out checkMessage))
                {
                    if (container?.Count > 1) result = true;
                }
            });
            warrningMessage = checkMessage;
            return result;
        }
        private bool CheckCorrectLogIn(string response, string keyBadString, out string checkMessage)
        {
            checkMessage = string.Empty;
            if (string.IsNullOrEmpty(response)) return false;

            // Only the given text and its upper-case form are checked, and IndexOf here compares
            // culture-sensitively.
            if (this.KeyHit(response, keyBadString) || this.KeyHit(response, keyBadString.ToUpper()))
            {
                checkMessage = "GS1. Авторизация. Логин или пароль не верны.";
                return false;
            }
            return true;
        }

        private bool KeyHit(string response, string key)
        {
            if (response.IndexOf(key) < 0)
                return false;
            return true;
        }

        private void GetWebClient(Action<WebClient> action, bool needIgnoredException = false)
        {
            try
            {
                WebClientEx client = null;
                lock (webClientLoginedLockObject)
                {
                    // A new client is made for every call, and only the cookie container is
                    // shared, so headers set in Login do not reach later requests.
                    client = new WebClientEx(this.container);
                    client.Encoding = Encoding.UTF8;
                }
                using (var toDispose = client)
                {
                    action(client);
                }
            }
            catch (WebException e)
            {
                logined = false;
                // Clearing logined before this check means any web failure forces a new login on
                // the next call; 401 and 403 become a WebException with a credentials message, and
                // failures that are not protocol errors are rethrown unchanged.
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    var response = e.Response as HttpWebResponse;
                    if (response != null && (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden))
                        throw new WebException("Ошибка при доступе к GS1, вероятно указан неверный логин и/или пароль.", e);
                }
                else
                    throw;
            }
            catch (Exception e)
            {
                Alnotor.Log.Write(e, Alnotor.Log.LogType.Error);
                // With needIgnoredException set, the exception is only logged and the call returns
                // as if the action had finished.
                if (needIgnoredException)
                    return;
                throw;
            }
        }

        private string TryGetDownloadLink(WebClient client, string tableLink, string fileId)
        {
            string reference = string.Empty;
            var response = client.DownloadString(tableLink);
            var doc = new HtmlDocument();
            doc.LoadHtml(response);
            // Matches the first anchor whose href contains fileId as a substring, so a short id
            // can match a longer one that appears earlier in the table.
            var node = doc.DocumentNode.Descendants("a").FirstOrDefault((node1) => node1.Attributes.FirstOrDefault((attr) => attr.Name == "href").Value.Contains(fileId));
            // Climbs two levels from the anchor to its row and takes the fifth cell as the status;
            // a row with fewer than five cells makes ElementAt throw.
            HtmlNode status = node?.ParentNode.ParentNode.Descendants("td").ElementAt(4);
            if (node == null || status == null)
            {
                return null;
            }

            // Returns the href only for the three finished states; for any other status it returns
            // an empty string, which callers treat as not ready.
            if (status.InnerHtml.Contains("Есть ошибочные записи") || status.InnerHtml.Contains("Завершено") || status.InnerHtml.Contains("Ошибка"))
            {
                reference = node.Attributes["href"].Value;
            }

            return reference;
        }

        private bool TryDownloadAndSaveFile(WebClient client, string link, string pathToSave)
        {
            // Tries five times; after each missing or empty file it waits SleepBeforeDownload, so
            // a file that never arrives costs five waits, 25 s at the default.
            for (int i = 0; i < 5; i++)
            {
                client.DownloadFile(link, pathToSave);
                if (File.Exists(pathToSave))
                {
                    try
                    {
                        var fileInfo = new FileInfo(pathToSave);
                        if (fileInfo.Length > 0)
                            return true;
                        else
                            File.Delete(pathToSave);
                    }
                    catch (Exception)
                    {
                    }
                }
                Thread.Sleep(this.SleepBeforeDownload);
            }

            return false;
        }

        private string GetFileId(string path)
        {
            // Returns the value of the first query parameter, for example
            // "download_file?fileId=42&x=1" gives "42"; an href without '?' or '=' makes this
            // throw IndexOutOfRangeException.
            return path.Split('?')[1].Split('&')[0].Split('=')[1];
        }

        #endregion Methods
    }
}
