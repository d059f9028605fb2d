/*
 * Shared HTTP header names and status texts, plus lookups from request and response header enum
 * values to names.
 */
using System;
using System.Net;


namespace Alnotor.Common
{
    public static class HttpHelper
    {
        /// <summary>
        /// ClientAuthenticate sends DeviceId and reads TokenMS and RefreshTokenMS from OK
        /// responses.
        /// </summary>
        public static readonly string HEADER_NAME_DEVICE_ID = "DeviceId";
        public static readonly string HEADER_NAME_TOKEN = "TokenMS";
        public static readonly string HEADER_NAME_REFRESH_TOKEN = "RefreshTokenMS";
        public static readonly string RESPONSE_STATUS_DESCR_503 = "Сервис недоступен";
        public static readonly string RESPONSE_STATUS_DESCR_401 = "Не авторизован";
        public static readonly string RESPONSE_STATUS_DESCR_403 = "Запрещено";
        public static readonly string SOAP_ACTION = "HTTP_SOAPACTION";
        
        /// <summary>
        /// The names come ordered by value, which for these enums runs from 0 without gaps, so
        /// casting a value indexes its member name, e.g. Authorization, or ContentType without a
        /// hyphen.
        /// </summary>
        private static string[] _requestHeaderNames = Enum.GetNames(typeof(HttpRequestHeader));
        private static string[] _responseHeaderNames = Enum.GetNames(typeof(HttpResponseHeader));

        public static string GetRequestHeaderName(HttpRequestHeader header)
        {
            return _requestHeaderNames[(int)header];
        }

        public static string GetResponseHeaderName(HttpResponseHeader header)
        {
            return _responseHeaderNames[(int)header];
        }
    }
}
