/*
 * Turns a failed connection into a new WebException whose message starts with "#MSE1005: " and
 * ends with the fixed connection-error sentences. One overload picks its middle text from the HTTP
 * status, using an ExceptionModel for 402. The other strips tags from an InvalidOperationException
 * message. Both return null for a null receiver and attach no inner exception, so only message
 * text survives.
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Alnotor.Connectivity.OneC.ExceptionHandlers;
using MultiLang;

namespace Alnotor.Connectivity.OneC
{
    public static class WebExceptionExtension
    {
        /// <summary>
        /// Создает новый <see cref="WebException"/>, с пользовательским сообщением об ошибке на основе информации из <see cref="HttpWebResponse.StatusCode"/>
        /// </summary>
        /// <returns><c>null</c> если <paramref name="ex"/> не инициализирован, <see cref="WebException"/></returns>
        public static WebException CreateErrorMSE1005(this WebException ex, string url, ExceptionModel xmlException)
        {
            if (ex == null)
            {
                return ex;
            }

            var text = new StringBuilder();
            text.Append("#MSE1005: ");

            // Response is not an HttpWebResponse when no HTTP reply is present, including when it
            // is null. That case takes the shorter message at the end.
            if (ex.Response is HttpWebResponse response)
            {
                text.Append(string.Format(TR.Translate("BqU7Tg-1", "Remote server \"{0}\" caused an error: "), url));
                switch (response.StatusCode)
                {
                    case HttpStatusCode.PaymentRequired: //402
                        // Without a model the raw exception message is used instead. Newlines are
                        // flattened so the message stays on one line.
                        if (xmlException != null)
                        {
                            var description = xmlException.Description.Replace("\n", " ");
                            var info = xmlException.InnerDescription.Replace("\n", " ");
                            text.Append("\"(402) ").Append(description).Append(" ").Append(info).Append("\" ");
                        }
                        else
                        {
                            text.Append(ex.Message).Append(" ");
                        }
                        break;
                    case HttpStatusCode.Unauthorized: //401
                        text.Append(TR.Translate("BqU7UQ-2","\"(401) Authorization error\". "));
                        break;
                    case HttpStatusCode.InternalServerError: //500
                        text.Append(TR.Translate("BqU7Ug-3","\"(500) Internal server problem\". "));
                        break;
                    case HttpStatusCode.NotFound: //404
                        text.Append(TR.Translate("BqU7Uw-4", "\"(404) Not found\". "));
                        break;
                    // Any other status, for example 403 or 405, falls back to the framework's
                    // message rather than a translated one.
                    default:
                        text.Append(ex.Message).Append(" ");
                        break;
                }

                text.Append(TR.Translate("BqU7Uw-6", "Check the operation of the published Web/HTTP service in the browser. "));
                text.Append(TR.Translate("BqU7VA-7", "Error when connecting to the accounting system."));
                return new WebException(text.ToString());
            }

            // With message "Timeout" and url "srv", this builds "#MSE1005: Timeout "srv", "
            // followed by the two translated sentences.
            return new WebException(text.
                Append(string.Format("{0} \"{1}\", ", ex.Message, url)).
                Append(TR.Translate("BqU7VA-9","check the operation of the published Web/HTTP service in the browser. ")).
                Append(TR.Translate("BqU7VA-7", "Error when connecting to the accounting system.")).ToString());
        }

        /// <summary>
        /// Создает новый <see cref="WebException"/>, с пользовательским сообщением об ошибке на основе информации из <see cref="InvalidOperationException.Message"/>
        /// </summary>
        /// <returns><c>null</c> если <paramref name="ex"/> не инициализирован, <see cref="WebException"/></returns>
        public static InvalidOperationException CreateErrorMSE1005(this InvalidOperationException ex, string url)
        {
            if (ex == null)
            {
                return ex;
            }

            // Each tag such as <faultstring> is removed but the text between tags is kept.
            // "<faultstring>Bad login</faultstring>\r\nEnd" becomes "Bad login End". Only CRLF
            // pairs are replaced, so a lone "\n" stays.
            const string SOAP_FAULTCODE = @"<[^>]+>";
            var message = Regex.Replace(ex.Message, SOAP_FAULTCODE, String.Empty).Replace("\r\n", " ");

            StringBuilder text = new StringBuilder();
            text.Append("#MSE1005: ");

            // A WebException fits this return type because it derives from
            // InvalidOperationException.
            return new WebException(text.
                Append(string.Format(TR.Translate("BqU8cQ-11", "\"{0}\". Remote server: \"{1}\", "), message, url)).
                Append(TR.Translate("BqU7VA-9", "check the operation of the published Web/HTTP service in the browser. ")).
                Append(TR.Translate("BqU7VA-7","Error when connecting to the accounting system.")).ToString());
        }
    }
}
