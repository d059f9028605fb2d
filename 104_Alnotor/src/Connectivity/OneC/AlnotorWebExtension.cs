using System;
using System.Net;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace Alnotor.Connectivity.OneC
{
    /// <summary>
    /// The SOAP client of the 1C web service "AlnotorWebExtension" (an address ending in "1cws"; the default is in
    /// Properties/Settings): one operation Invoke(methodName, params, idBaseSmarts) that answers a string, the same call
    /// AlnotorHttpExtension makes over plain HTTP. Written from OneC8_WebConnector's calls; the service namespace is
    /// the service's name, a guess.
    /// </summary>
    [WebServiceBinding(Name = "AlnotorWebExtensionSoap12Binding", Namespace = "AlnotorWebExtension")]
    public class AlnotorWebExtension : SoapHttpClientProtocol, IWebClient
    {
        public bool IsStart { get; set; }
        public bool IsStop { get; set; }

        [SoapDocumentMethod("AlnotorWebExtension#AlnotorWebExtension:Invoke", RequestNamespace = "AlnotorWebExtension", ResponseNamespace = "AlnotorWebExtension")]
        [return: System.Xml.Serialization.XmlElement("return")]
        public string Invoke(string methodName, string @params, string idBaseSmarts)
        {
            return (string)Invoke("Invoke", new object[] { methodName, @params, idBaseSmarts })[0];
        }

        /// <summary>The SOAP client signs in with its credentials; there is no impersonation to set up.</summary>
        public string InvokeWithInpersonation(string methodName, string @params, string idBaseSmarts)
        {
            return Invoke(methodName, @params, idBaseSmarts);
        }

        public void SetUserNamePassword(string userName, string password)
        {
            Credentials = new NetworkCredential(userName, password);
        }

        public void SetUserNamePasswordWin(string userName, string password, string domain)
        {
            Credentials = new NetworkCredential(userName, password, domain);
        }
    }
}
