using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.IO;

namespace OneCWebServiceApacheInstaller
{
    public class WindowsServiceManager
    {

        /// <summary>
        /// Apache services are named with this prefix followed by the port, for example
        /// "AlnotorWebOnlineExchange_8080".
        /// </summary>
        public const string WEB_SERVICE_PREFIX = "AlnotorWebOnlineExchange_";

        public const int SC_MANAGER_CREATE_SERVICE = 0x0002;
        public const int SC_MANAGER_ALL_ACCESS = 0xF003F;
        public const int SERVICE_WIN32_OWN_PROCESS = 0x00000010;
        public const int SERVICE_AUTO_START = 0x00000002;
        public const int SERVICE_ERROR_NORMAL = 0x00000001;
        public const int SERVICE_ALL_ACCESS = 0xF01FF;
        /// <summary>
        /// Passing -1 to ChangeServiceConfig leaves that setting as it is.
        /// </summary>
        public const int SERVICE_NO_CHANGE = -1;

        public const int SERVICE_CHANGE_CONFIG = 0x0002;
        public const int ERROR_SERVICE_EXISTS = 1073;


        [DllImport("advapi32.dll",
            CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr OpenSCManager(string lpMachineName,
                     string lpDatabaseName, int dwDesiredAccess);
        [DllImport("advapi32.dll",
            CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr CreateService(
        IntPtr hSCManager, // Handle to SCM database
        String lpServiceName, // Name of service to start
        String lpDisplayName, // Display name of service
        int dwDesiredAccess, // Type of access to service
        int dwServiceType, // Type of service
        int dwStartType, // When to start service
        int dwErrorControl, // Severity if service fails to start
        String lpBinaryPathName, // Name of binary file for the service
        String lpLoadOrderGroup, // Service load ordering group
        IntPtr lpdwTagId,
        String lpDependencies,
        String lpServiceStartName, // Account name of service
        String lpPassword);

        [DllImport("advapi32.dll",
            CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool ChangeServiceConfig(
              IntPtr hService, // handle of service
              int dwServiceType, // type of service
              int dwStartType, // when to start service
              int dwErrorControl, // severity if service fails to start
              String lpBinaryPathName, // pointer to service binary file name
              String lpLoadOrderGroup, // pointer to load ordering group name
              IntPtr lpdwTagId, // pointer to variable to get tag identifier
              String lpDependencies, // pointer to array of dependency names
              String lpServiceStartName, // pointer to account name of service
              String lpPassword, // pointer to password for service account
              String lpDisplayName); // pointer to display name

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern IntPtr OpenService(
            IntPtr hSCManager, // handle to service control manager database
            string lpServiceName, // pointer to name of service to start
            int dwDesiredAccess); // type of access to service


        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CloseServiceHandle(IntPtr hSCObject);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool QueryServiceStatusEx(SafeHandle hService, int infoLevel, IntPtr lpBuffer, int cbBufSize, out int pcbBytesNeeded);

        private static int GetServiceProcessId(ServiceController sc)
        {
            // SERVICE_STATUS_PROCESS is 36 bytes; dwProcessId sits at offset 28.
            IntPtr buffer = Marshal.AllocHGlobal(36);
            try
            {
                int needed;
                if (!QueryServiceStatusEx(sc.ServiceHandle, 0, buffer, 36, out needed))
                {
                    throw new Exception(string.Format("Error querying service: {0}", Marshal.GetLastWin32Error()));
                }
                return Marshal.ReadInt32(buffer, 28);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }


        public static void InstallApacheService(string serviceName, string apacheRoot)
        {
            // Only create rights are requested, which is enough for CreateService.
            var serviceManagerHandler = OpenSCManager(null, null, SC_MANAGER_CREATE_SERVICE);

            if (serviceManagerHandler == IntPtr.Zero)
            {
                throw new Exception("Fail to open SCManager");
            }

            var BinPath = System.IO.Path.Combine(apacheRoot, "bin", "httpd.exe");

            // "-k runservice" makes httpd run under the Service Control Manager; the service name
            // doubles as its display name.
            IntPtr serviceHandle = CreateService(serviceManagerHandler, serviceName, serviceName, SERVICE_ALL_ACCESS, SERVICE_WIN32_OWN_PROCESS, SERVICE_AUTO_START, SERVICE_ERROR_NORMAL, "\"" + BinPath + "\" -k runservice", null, IntPtr.Zero, null, null, null);

            // The last error is read right after the failed call so no other API call can
            // overwrite it.
            if (serviceHandle == IntPtr.Zero)
            {
                int err = Marshal.GetLastWin32Error();
                if (err == ERROR_SERVICE_EXISTS)
                {
                    // The manager handle stays open on these error paths.
                    throw new Exception("Service " + serviceName + " already exists.");
                }

                throw new Exception(string.Format("Error creating service: {0}", err));
            }

            // The service handle is closed before the manager handle it was opened through.
            CloseServiceHandle(serviceHandle);
            CloseServiceHandle(serviceManagerHandler);
        }


        /// <summary>
        /// The start type changes only while the service is stopped; a running service is left as
        /// it is.
        /// </summary>
        public static void SetServiceToAutoStart(string serviceName)
        {
            using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(serviceName))
            {
                if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                {
                    ChangeServiceConfig(serviceName, SERVICE_AUTO_START);
                }
            }
        }

        public static void StartWindowsService(string serviceName)
        {

            using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(serviceName))
            {
                if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Stopped)
                {
                    sc.Start();
                    // WaitForStatus throws System.ServiceProcess.TimeoutException if the service
                    // is not running within 10 seconds.
                    sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
                }
            }

        }


        public static void StopWindowsService(string serviceName)
        {
            using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(serviceName))
            {
                // Any status other than Stopped, including pending states, goes through the stop
                // path.
                if (sc.Status != System.ServiceProcess.ServiceControllerStatus.Stopped)
                {
                    try { 

                    sc.Stop();
                    sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
                    }
                    catch 
                    { 
                        // Runs only when Stop or the 10-second wait failed and the service still
                        // reports not stopped.
                        if (sc.Status != System.ServiceProcess.ServiceControllerStatus.Stopped)
                        {
                            int pid = GetServiceProcessId(sc);
                            if (pid != 0)
                            {
                                Process p1 = Process.GetProcessById(pid);
                                p1.Kill();
                                p1.WaitForExit();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// An empty match list returns without doing anything; Kill on a process that has already
        /// exited throws.
        /// </summary>
        public static void KillAllProcess(string processName)
        {

            var processes = Process.GetProcessesByName(processName);
            if (processes.Length == 0)
            {
                return;
            }

            foreach (var process in processes)
            {
                process.Kill();
            }

        }

        public static void RestartWindowsService(string serviceName)
        {
            using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(serviceName))
            {
                // Only a running service is restarted; stopped or pending services are left
                // untouched.
                if (sc.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    sc.Stop();
                    sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));

                    sc.Start();
                    sc.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
                }
            }
        }


        public static void ChangeServiceConfig(string serviceName, int startType)
        {
            // Failure to open the manager returns silently, with no error to the caller.
            IntPtr hscm = OpenSCManager(null, null, SC_MANAGER_ALL_ACCESS);

            if (hscm == IntPtr.Zero)
                return;

            IntPtr svc = OpenService(hscm, serviceName, SERVICE_CHANGE_CONFIG);

            if (svc != IntPtr.Zero)
            {
                // Only the start type is changed; every null or SERVICE_NO_CHANGE argument keeps
                // the current value.
                ChangeServiceConfig(
                    svc,
                    SERVICE_NO_CHANGE,
                    startType,
                    SERVICE_NO_CHANGE,
                    null,
                    null,
                    IntPtr.Zero,
                    null, null, null, null);

                CloseServiceHandle(svc);
            }

            CloseServiceHandle(hscm);
        }

        /// <summary>
        /// Stops a running Windows Service and deletes it.
        /// </summary>
        /// <param name="serviceName">The name of the Windows Service to delete.</param>
        /// <exception cref="ArgumentNullException">Thrown if serviceName is null or empty.</exception>
        public static void StopAndDeleteService(string serviceName)
        {
            if (string.IsNullOrEmpty(serviceName))
                throw new ArgumentNullException("ServiceName cannot be null");

            // A missing service is not an error, so uninstalling twice is harmless.
            if (!ServiceExists(serviceName))
                return;

            // The service is stopped before deletion so sc does not leave it marked for deletion
            // while still running.
            StopWindowsService(serviceName);
            DeleteService(serviceName);
        }


        /// <summary>
        /// Checks if a Windows Service exists.
        /// </summary>
        /// <param name="serviceName">The name of the service to check.</param>
        /// <returns>True if the service exists, false otherwise.</returns>
        public static bool ServiceExists(string serviceName)
        {
            var services = ServiceController.GetServices();

            foreach (ServiceController service in services)
            {
                // Service names are compared without regard to case, matching how Windows treats
                // them.
                if (service.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if a Windows Service AlnotorWebOnlineExchange_%port% exists.
        /// </summary>
        /// <returns>True if the service exists, false otherwise.</returns>
        public static bool AlnotorOneCApacheServiceExist(string port)
        {
            // Without a port the prefix alone would be searched, so an empty port is rejected.
            if (string.IsNullOrEmpty(port))
                throw new ArgumentNullException("port cannot be empty or null");

            string serviceName = WEB_SERVICE_PREFIX + port;

            var services = ServiceController.GetServices();

            foreach (ServiceController service in services)
            {
                if (service.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes a Windows Service by its name using sc.exe.
        /// </summary>
        /// <param name="serviceName">The name of the service to delete.</param>
        public static void DeleteService(string serviceName)
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "sc",
                Arguments = $"delete \"{serviceName?.Replace("\"", string.Empty)}\"",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (var process = new Process
            {
                StartInfo = startInfo
            })
            {
                process.Start();
                // Both streams are read to the end before WaitForExit so a full pipe buffer cannot
                // block sc.
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();

                // Failure is detected only from text on standard error; the exit code is not
                // checked.
                if (!string.IsNullOrWhiteSpace(error))
                {
                    throw new Exception($"Erorr: {error}");
                }
            }
        }
    }
}
