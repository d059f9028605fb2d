using System;
using System.Linq;
using System.IO;
using System.Net;

namespace Alnotor.Infrastructure
{
    /// <summary>
    /// Класс для разбора  строки подключения "Мобильные Смарты"
    /// из 2d-кода или код-128
    /// </summary>
    public class MSConnectionString
    {
        /// <summary>
        /// Any link containing this host text is resolved through GetUrlFromShortUrl before
        /// parsing.
        /// </summary>
        public const string DefaultShortUrlHost = "shortlink.example";

        /// <summary>
        /// Defaults: empty strings, no alternative hosts, and port 10501.
        /// </summary>
        private MSConnectionString()
        {
            UrlScheme = string.Empty;
            MainHost = string.Empty;
            HaveAltHosts = false;
            BaseIdentifier = "";
            AltHosts = new string[0];
            Port = 10501;
        }

        /// <summary>
        /// Any exception from Parse, including a null url, gives false and a default instance.
        /// </summary>
        public bool TryParse(string url, out MSConnectionString result)
        {
            bool res = false;
            try
            {
                result = MSConnectionString.Parse(url);
                res = true;
            }
            catch (Exception) // Ошибка в формате строки
            {
                result = new MSConnectionString();
            }
            return res;
        }

        public static MSConnectionString Parse(String url)
        {
            // Кто-то решил сократить ссылочку?
            if (url.Contains(DefaultShortUrlHost))
                url = GetUrlFromShortUrl(url);
            
            MSConnectionString r = new MSConnectionString();

            String resError = null;
            try
            {
                url = url.Trim();
                if (!url.StartsWith("zhttp://") && !url.StartsWith("http://") && !url.StartsWith("https://") && !url.StartsWith("zalvavik://"))
                {
                    url = "http://" + url;
                }

                System.Uri uri = null;
                try
                {
                    uri = new Uri(url);
                }
                catch
                {
                    resError = LR.Get("Error in the database link format ");
                }
                if (resError == null)
                {
                    if (uri.Segments.Length > 1) // Поскольку первый сегмент - "/", ищем сегмент посли нулевого
                    {
                        String sbaseIdentifier = uri.Segments[1].Trim();

                        if (String.IsNullOrEmpty(sbaseIdentifier))
                        {
                            resError = LR.Get("Empty database code in the link");
                        }

                        if (resError == null)
                        {
                            // Authority carries the port only when it differs from the scheme's
                            // default, e.g. "h:10501".
                            r.MainHost = uri.Authority;
                            r.UrlScheme = uri.Scheme;
                            r.BaseIdentifier = sbaseIdentifier;
                            // Uri supplies the scheme's default port when none is written, so
                            // 10501 is used only if Port comes back as 0 or -1.
                            r.Port = uri.Port <= 0 ? 10501 : uri.Port;

                            if (!String.IsNullOrEmpty(uri.Query))
                            {
                                System.Collections.Specialized.NameValueCollection qry = System.Web.HttpUtility.ParseQueryString(uri.Query);
                                String altip = qry["altip"];
                                if (!String.IsNullOrEmpty(altip))
                                {
                                    // altip=a,b gives ["a","b"]. Split always returns at least one
                                    // element, so any non-empty altip sets HaveAltHosts.
                                    String[] splt = altip.Split(',');
                                    if (splt.Length > 0)
                                    {
                                        r.HaveAltHosts = true;
                                        r.AltHosts = splt;
                                    }
                                }

                                String tempuid = qry["tempuid"];
                                if (!String.IsNullOrEmpty(tempuid))
                                {
                                    r.TempUid = tempuid;
                                }
                            }
                        }
                    }
                    else
                    {
                        resError = LR.Get("Error in the database link format ");
                    }
                }
            }
            catch (Exception e)
            {
                // Unexpected exceptions are logged and rethrown unchanged. Only the expected
                // format problems below become a FormatException.
                resError = LR.Get("Error attempting to connect / add database ");
                Log.Write(LR.Get("Error when scanning the database barcode."), e);
                throw;
            }
            
            if (resError != null)
            {
                throw new FormatException(resError);
            }

            return r;
        }


        public string UrlScheme { get; set; }
        public string MainHost { get; set; }
        public int Port { get; set; }
        public string[] AltHosts { get; set; }
        public string BaseIdentifier { get; set; }
        public string BaseIdentifierAsString
        {
            // A null identifier reads as an empty string.
            get { return (BaseIdentifier == null) ? string.Empty : BaseIdentifier.ToString(); }
        }

        public bool HaveAltHosts { get; set; }

        /// <summary>
        /// Set only from the tempuid query value.
        /// </summary>
        public string TempUid { get; private set; }


        public static string GetUrlFromShortUrl(string url)
        {
            try
            {
                if (!Uri.IsWellFormedUriString(url, UriKind.Absolute))
                    url = "https://" + url;
                
                var req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "HEAD";
                req.AllowAutoRedirect = false;
                using (var response = (HttpWebResponse)req.GetResponse())
                {
                    return response.Headers["Location"];
                }

            }
            catch(Exception ex)
            {
                Log.Write(ex);
                return url;
            }

        }
    }
}
