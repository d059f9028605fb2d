/*
 * Probes a server to find out whether it demands CloudLite authorization. It requests
 * databasePageUrl plus "/api/v1", and returns true only when that request fails with an error
 * response whose CloudLiteAuthorize header parses as true.
 */
namespace Alnotor.CloudLite
{
    using System.Net;

    public static class AuthTypeChecker
    {
        public const string CLOUD_LITE_AUTHORIZE_HEADER = "CloudLiteAuthorize";

        public static bool GetCloudLiteAuthInfo(string databasePageUrl)
        {
            var request = WebRequest.Create(databasePageUrl + @"/api/v1");
            try
            {
                // A successful response means no authorization was demanded, so the response is
                // closed and false returned.
                var response = request.GetResponse();
                response.Close();
                return false;
            }
            catch (WebException ex)
            {
                using (var errorResponse = ex.Response)
                {
                    return errorResponse != null && CheckCloudLiteAuthorizationHeader(errorResponse);
                }
            }
        }

        public static bool CheckCloudLiteAuthorizationHeader(WebResponse response)
        {
            var headerValue = string.Empty;
            foreach (var key in response.Headers.AllKeys)
            {
                // The key match is exact and case-sensitive.
                if (key == CLOUD_LITE_AUTHORIZE_HEADER)
                {
                    headerValue = response.Headers[CLOUD_LITE_AUTHORIZE_HEADER];
                    break;
                }
            }

            try
            {
                // A missing header leaves the empty string, which bool.Parse rejects, so the
                // result is false. "True" or "false" in any letter case parse normally.
                return bool.Parse(headerValue);
            }
            catch
            {
                return false;
            }
        }
    }
}
