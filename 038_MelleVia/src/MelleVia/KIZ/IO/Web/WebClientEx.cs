using System;
using System.Net;

namespace MelleVia.KIZ.IO.Web
{
    /// <summary>
    /// A WebClient whose requests carry the given cookie container, so that the portal's session cookies set at login are
    /// sent with every later request of the clients built over the same container. The GS1 portal client names its pages
    /// by path alone ("/Pages/Export"): the portal's address comes from the host's configuration (appSettings key
    /// "GS1PortalUrl"), as the TX/RX clients take their endpoints from it.
    /// </summary>
    public class WebClientEx : WebClient
    {
        public CookieContainer CookieContainer { get; set; }

        public WebClientEx(CookieContainer container)
        {
            CookieContainer = container;
            string portal = System.Configuration.ConfigurationManager.AppSettings["GS1PortalUrl"];
            if (!string.IsNullOrEmpty(portal))
                BaseAddress = portal;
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
