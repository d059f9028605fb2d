/*
 * Exception that holds the client and server Version found to be incompatible. It builds localized
 * text through LR.Get from those two values: a plain form through the Message override and an HTML
 * form with bold versions and line breaks for display.
 */
using System;

namespace Alnotor.Warehouse.Compact.Exchanging.SOAP
{
    public class CompabilityException : Exception
    {
        public Version ClientVersion { get; }
        public Version ServerVersion { get; }

        public CompabilityException(Version clientVersion, Version serverVersion)
        {
            ClientVersion = clientVersion;
            ServerVersion = serverVersion;
        }

        public string GetHtmlMessage()
        {
            return String.Format(LR.Get("The current version of the application <b>{0}</b> is too low to work correctly with the server version <b>{1}</b>.<br/><br/>" +
                                        "Please update the application on your mobile device.\r\n" +
                                        "<a href=\"https://kb.vendor.example/client-server-version-compatibility/\">Read more</a>"),
                ClientVersion, ServerVersion);
        }

        public string GetHtmlMessage2()
        {
            return String.Format(LR.Get(""));
        }

        /// <summary>
        /// The text is rebuilt from the two versions on every read, since the constructor passes no
        /// message to the base Exception.
        /// </summary>
        public override string Message
        {
            get
            {
                return String.Format(LR.Get("The current version of the application '{0}' is too low to work correctly with the server version '{1}'."),
                    ClientVersion, ServerVersion);
            }
        }
    }
}
