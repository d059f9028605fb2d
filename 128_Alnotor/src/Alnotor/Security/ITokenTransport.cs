/*
 * Contract for posting a form body with headers, returning a TokenResponse.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace Alnotor.Security
{
    public interface ITokenTransport
    {
        TokenResponse Post(string url, string formBody, IDictionary<string, string> headers);
    }
}
