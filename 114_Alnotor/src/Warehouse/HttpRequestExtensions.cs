using System;
using System.Web;

namespace Alnotor.Warehouse
{
    /// <summary>
    /// The client address of a request, or "" when the request cannot give it (no request context,
    /// a request already finished).
    /// </summary>
    public static class HttpRequestExtensions
    {
        public static string UserHostAddressSafe(this HttpRequest request)
        {
            try
            {
                return request == null ? "" : request.UserHostAddress ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
