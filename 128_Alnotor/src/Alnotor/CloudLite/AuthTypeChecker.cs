/*
 * Probes the "/api/v1" endpoint under a database page URL and reports whether the server signals
 * CloudLite authorization. A successful response yields false without any header check. Only an
 * error response is passed to the header check, which needs a CloudLiteAuthorize header whose
 * value parses as true.
 */
using System;
using System.Net;

namespace Alnotor.CloudLite
{
    public static class AuthTypeChecker
    {
        public const string CLOUD_LITE_AUTHORIZE_HEADER = "CloudLiteAuthorize";

        public static bool GetCloudLiteAuthInfo(string databasePageUrl)
        {
            string apiUrl = databasePageUrl + "/api/v1";
            WebRequest request = WebRequest.Create(apiUrl);
            try
            {
                // Reaching this line means the request succeeded, which counts as no CloudLite
                // auth.
                request.GetResponse().Close();
                return false;
            }
            catch (WebException wex)
            {
                // wex.Response can be null, for example when no connection was made; the checker
                // then returns false.
                using (var response = wex.Response)
                {
                    return CheckCloudLiteAuthorizationHeader(response);
                }
            }
        }

        public static bool CheckCloudLiteAuthorizationHeader(WebResponse response)
        {
            if (response == null)
            {
                return false;
            }

            var value = string.Empty;
            foreach (var key in response.Headers.AllKeys)
            {
                if (key == CLOUD_LITE_AUTHORIZE_HEADER)
                {
                    value = response.Headers[CLOUD_LITE_AUTHORIZE_HEADER];
                    break;
                }
            }

            try
            {
                // Boolean.Parse accepts "true" or "false" in any letter case; other text throws
                // and yields false.
                return value != "" && Boolean.Parse(value);
            }
            catch
            {
                return false;
            }
        }

    }
}
