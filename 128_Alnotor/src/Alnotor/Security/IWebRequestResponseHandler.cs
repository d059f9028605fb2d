/*
 * Defines callbacks that receive a web request and an HTTP response.
 */
using System.Net;

namespace Alnotor.Security;

public interface IWebRequestResponseHandler
{
    void Request(WebRequest webRequest);

    void Response(HttpWebResponse httpResponse);
}
