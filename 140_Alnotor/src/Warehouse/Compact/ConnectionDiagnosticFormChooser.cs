/*
 * Opens the connection diagnostic form and chooses the cloud-lite or local provider by flag. First
 * it collects the app address, any pending startup error stored in the form session, and a host
 * list built from the MS connection string.
 */
using Alnotor.CompactForms;
using Alnotor.Connectivity.CloudLite;
using Alnotor.Infrastructure;
using Alnotor.Warehouse.Compact.Forms.Common;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    public class ConnectionDiagnosticFormChooser
    {
        private const string SESSION_ERROR_MESSAGE_KEY = "startupError";

        public static void StartDiagnosticForm(
            bool isCloudLiteBase,
            string appServerAddress,
            string appAddress = null,
            string appId = null,
            MSConnectionString msString = null)
        {
            // When no app address is passed, it falls back to the server URL of the current data
            // storage service.
            appAddress = appAddress ?? MainApp.DataStorageService.GetServerUrl();

            string errorMessage = null;

            // The startup error is read once and then blanked in the session, so the next
            // diagnostic form opened does not show it again.
            if (!string.IsNullOrEmpty((string)FormStack.Session[SESSION_ERROR_MESSAGE_KEY]))
            {
                errorMessage = (string)FormStack.Session[SESSION_ERROR_MESSAGE_KEY];

                FormStack.Session[SESSION_ERROR_MESSAGE_KEY] = string.Empty;
            }

            IList<string> alternativeHosts = null;
            if(msString != null)
            {
                alternativeHosts = new List<string>();
                alternativeHosts.Add(msString.MainHost);
                if (msString.HaveAltHosts)
                {
                    foreach (var altHost in msString.AltHosts)
                    {
                        alternativeHosts.Add(string.Format("{0}:{1}", altHost, msString.Port));
                    }
                }
            }
            
            // The cloud-lite branch uses only the error message and appId. The server address, app
            // address and host list are passed only to the local provider.
            if (isCloudLiteBase)
            {
                CommonConnectionDiagnosticForm.StartForm(
                    new CloudLiteConnectionDiagnosticFormProvider(
                        new CloudLiteDiagnosticExternalData(
                            CloudLiteHelper.Instance,
                            errorMessage,
                            appId
                            )
                        )
                    );
            }
            else
            {
                CommonConnectionDiagnosticForm.StartForm(
                    new LocalConnectionDiagnosticFormProvider(
                        new LocalDiagnosticExternalData(
                            appServerAddress,
                            appAddress,
                            alternativeHosts,
                            errorMessage,
                            appId
                            )
                        )
                    );
            }
        }
    }
}
