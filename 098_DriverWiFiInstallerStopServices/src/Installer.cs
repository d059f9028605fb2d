/*
 * Before uninstall, finds the installed service whose name equals DefaultServiceName, stops it if
 * it accepts stop requests, and waits up to one minute for it to stop. Any exception in this
 * lookup or stop is caught, so the base uninstall handler still runs afterward.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace DriverWiFiInstaller.StopServices
{
    [RunInstaller(true)]
    public partial class Installer : System.Configuration.Install.Installer
    {
        public static string DefaultServiceName = "1C driver server PROF";

        public Installer()
        {
            InitializeComponent();
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            ServiceController serviceToStop = null;

            try
            {
                // Compares by the exact service name, not the display name, and the first match
                // ends the search.
                foreach (ServiceController controller in ServiceController.GetServices())
                {
                    if (controller.ServiceName == DefaultServiceName)
                    {
                        serviceToStop = controller;
                        break;
                    }
                }

                if (serviceToStop != null)
                {
                    if (serviceToStop.CanStop)
                    {
                        serviceToStop.Stop();
                        // This blocks for up to one minute, and a timeout throws an exception that
                        // the empty catch below absorbs.
                        serviceToStop.WaitForStatus(ServiceControllerStatus.Stopped, new System.TimeSpan(0, 1, 0));
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Errors during disposal are ignored, so the base uninstall step is still reached.
                try { if (serviceToStop != null) serviceToStop.Dispose(); }
                catch { }
            }

            base.OnBeforeUninstall(savedState);
        }
    }
}
