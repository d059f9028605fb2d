/*
 * Registers one creator for both the zhttp and zhttps schemes, so WebRequest.Create routes those
 * URIs to ZHttpWebRequest.
 */
using System.Net;

namespace Alnotor.Web
{
    public class ZHttpProtocol
    {
        public static bool Register()
        {
            bool result1 = WebRequest.RegisterPrefix("zhttp", new ZHttpWebRequestCreate());
            bool result2 = WebRequest.RegisterPrefix("zhttps", new ZHttpWebRequestCreate());

            return result1 & result2;
        }
    }
}
