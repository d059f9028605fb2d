/*
 * Wraps a WebException so its Message gains extra text from a static, replaceable handler,
 * appended in parentheses; if the handler throws, the error is logged and the plain base message
 * is returned.
 */
using System;
using System.Net;

namespace Alnotor
{
    public class ExtendedWebException : WebException
    {
        public static Func<WebException, string> ExceptionMessageHandler;

        public ExtendedWebException(WebException original) : base(original.Message, original.InnerException, original.Status, original.Response)
        {
        }

        public override string Message
        {
            get
            {
                try
                {
                    string message = ExceptionMessageHandler?.Invoke(this) ?? string.Empty;
                    // With no handler set, "Timeout" becomes "Timeout()", because the empty text
                    // still gets parentheses.
                    return (base.Message + "(" + message + ")").Trim();
                }
                catch (Exception exception)
                {
                    Log.Write(exception, Log.LogType.Error);
                    return base.Message;
                }
            }
        }
    }
}
