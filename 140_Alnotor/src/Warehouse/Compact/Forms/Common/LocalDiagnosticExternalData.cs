/*
 * Bundles a server address, an app address, alternative server addresses, an error message and an
 * id into one mutable value type. The five-argument constructor first runs the four-argument one
 * and then sets the alternative list, which otherwise stays null.
 */
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact.Forms.Common
{
    public struct LocalDiagnosticExternalData
    {
        /// <summary>
        /// Calling this() zero-fills every backing field, so the struct is fully assigned before
        /// any property setter runs. Note that the server address is the first parameter, ahead of
        /// the app address.
        /// </summary>
        public LocalDiagnosticExternalData(string appServerAddress, string appAddress, string externalErrorMessage, string appId)
            : this()
        {
            AppAddress = appAddress;
            AppServerAddress = appServerAddress;
            ExternalErrorMessage = externalErrorMessage;
            AppId = appId;
        }

        public LocalDiagnosticExternalData(string appServerAddress, string appAddress, IList<string> appServerAddresses, string externalErrorMessage, string appId)
            : this(appServerAddress, appAddress, externalErrorMessage, appId)
        {
            AlternativeAppServerAddress = appServerAddresses;
        }

        public string AppAddress { get; set; }

        public string ExternalErrorMessage { get; set; }

        public string AppServerAddress { get; set; }

        public IList<string> AlternativeAppServerAddress { get; set; }

        public string AppId { get; set; }
    }
}
