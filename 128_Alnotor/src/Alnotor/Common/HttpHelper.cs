/*
 * Holds the string names of custom HTTP headers and a SOAP action key, plus localized descriptions
 * for status codes 401, 403, 404 and 503.
 */
using System.Xml.XPath;

using Alnotor.Warehouse;

namespace Alnotor.Common
{
    public static class HttpHelper
    {
        /// <summary>
        /// As consts, these values are copied into any calling assembly at compile time, unlike the
        /// static readonly fields below.
        /// </summary>
        public const string HEADER_MS_AUTH_TYPE = "MSAuthType";
        public const string HEADER_MS_AUTH_BARCODE = "Barcode";
        public const string HEADER_MS_AUTH_PASSWORD = "Password";

        public static readonly string HEADER_NAME_DEVICE_ID = "DeviceId";
        public static readonly string HEADER_NAME_TOKEN = "TokenMS";
        public static readonly string HEADER_NAME_REFRESH_TOKEN = "RefreshTokenMS";

        /// <summary>
        /// Translated once, at class initialization, so these texts stay fixed afterwards.
        /// </summary>
        public static readonly string RESPONSE_STATUS_DESCR_503 =
            MultiLang.TR.Translate("AZAyaQ-155", "The service is not available");
        public static readonly string RESPONSE_STATUS_DESCR_401 =
            MultiLang.TR.Translate("AZAyaw-156", "Not authorized");
        public static readonly string RESPONSE_STATUS_DESCR_403 =
            MultiLang.TR.Translate("AZAybQ-157", "Forbidden");
        public static readonly string RESPONSE_STATUS_DESCR_404 =
            MultiLang.TR.Translate("AZAybQ-158", "Not found");

        public static readonly string SOAP_ACTION = "HTTP_SOAPACTION";
    }
}
