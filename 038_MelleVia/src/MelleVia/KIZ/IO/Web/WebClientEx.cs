using System;
using System.Net;

namespace MelleVia.KIZ.IO.Web
{
    /// <summary>
    /// A WebClient whose requests carry the given cookie container, so that the portal's session cookies set at login are
    /// sent with every later request of the clients built over the same container.
    /// </summary>
    public class WebClientEx : WebClient
    {
        public CookieContainer CookieContainer { get; set; }

        public WebClientEx(CookieContainer container)
        {
            CookieContainer = container;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            var request = base.GetWebRequest(address);
            if (request is HttpWebRequest http)
                http.CookieContainer = CookieContainer;
            return request;
        }
    }
}
