/*
 * Runs as an installer custom action: it first delegates to PrintingInstaller, then copies
 * Clspprf.dll from the folder named by the "targ" parameter into the system's x64 print processor
 * directory. It then registers that DLL with the spooler and starts welcome.exe from the same
 * folder inside the interactive console user's session. On uninstall it calls
 * RawPrinterApi.ResetSettings for every printer that WMI reports, then removes the Clspprf print
 * processor registration. Starting the program in the user's session chains several Win32 calls:
 * get the console session id, get that session's token, duplicate it as a primary token, build an
 * environment block, then call CreateProcessAsUser on the interactive desktop.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using System.Management;
using System.Collections;
using System.Configuration.Install;
using System.Collections.Generic;
using MelleVia.Printing.Management;
using System.ServiceProcess;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace RfidPrintingInstaller {
    /// <summary>
    /// RunInstaller(true) lets installer tools that scan the assembly, such as InstallUtil, create
    /// this class and call its Install and uninstall overrides.
    /// </summary>
    [RunInstaller(true)]
    public class MainInstaller : Installer {

        /// <summary>
        /// Asks for the most access the caller is allowed on the duplicated token.
        /// </summary>
        private const uint   MAXIMUM_ALLOWED             = 0x02000000;
        /// <summary>
        /// Tells CreateProcessAsUser to use the wShowWindow value in STARTUPINFO.
        /// </summary>
        private const uint   STARTF_USESHOWWINDOW        = 0x00000001;
        private const ushort SW_SHOW                     = 5;
        /// <summary>
        /// Needed because the block from CreateEnvironmentBlock holds Unicode strings; without this
        /// flag the new process would read them as ANSI.
        /// </summary>
        private const uint   CREATE_UNICODE_ENVIRONMENT  = 0x00000400;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        #region Вспомогательные структуры WinAPI
        
        /// <summary>
        /// Returns 0xFFFFFFFF when no session is attached to the physical console, and
        /// CreateProcessAsLoggedInUser checks for that value.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint WTSGetActiveConsoleSessionId();
        
        /// <summary>
        /// Returns the token of the user logged into the given session; it succeeds only for
        /// callers that hold the TCB privilege, such as LocalSystem.
        /// </summary>
        [DllImport("wtsapi32.dll", SetLastError=true)]
        extern static bool WTSQueryUserToken(uint sessionId, out IntPtr pToken);

        [DllImport("kernel32.dll", SetLastError=true)]
        private static extern bool CloseHandle(IntPtr pHandle);

        /// <summary>
        /// Builds the user's environment variables from the token; passing false keeps the
        /// installer's own environment out of the block.
        /// </summary>
        [DllImport("userenv.dll", SetLastError=true)]
        private static extern bool CreateEnvironmentBlock(out IntPtr pEnvironment, IntPtr pToken, bool bInherit);

        [DllImport("userenv.dll", SetLastError=true)]
        private static extern bool DestroyEnvironmentBlock(IntPtr pEnvironment);

        [DllImport("advapi32.dll", SetLastError=true, CharSet=CharSet.Auto)]
        private static extern bool DuplicateTokenEx(
           IntPtr pExistingToken,
           uint dwDesiredAccess,
           ref SECURITY_ATTRIBUTES lpTokenAttributes,
           SECURITY_IMPERSONATION_LEVEL ImpersonationLevel,
           TOKEN_TYPE TokenType,
           out IntPtr pNewToken);
        
        /// <summary>
        /// The values count up from 0 in the same order as the Win32 enum, so members must not be
        /// reordered.
        /// </summary>
        enum SECURITY_IMPERSONATION_LEVEL
        {
            SecurityAnonymous,
            SecurityIdentification,
            SecurityImpersonation,
            SecurityDelegation
        }

        /// <summary>
        /// TokenPrimary starts at 1 so both members match the Win32 TOKEN_TYPE numbering.
        /// </summary>
        enum TOKEN_TYPE 
        {
            TokenPrimary = 1,
            TokenImpersonation
        }
        
        /// <summary>
        /// Fields mirror the Win32 STARTUPINFOW layout in order and size; cb must be set to the
        /// marshalled size before the struct is passed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct STARTUPINFO
        {
            public uint cb;
            public string lpReserved;
            public string lpDesktop;
            public string lpTitle;
            public uint dwX;
            public uint dwY;
            public uint dwXSize;
            public uint dwYSize;
            public uint dwXCountChars;
            public uint dwYCountChars;
            public uint dwFillAttribute;
            public uint dwFlags;
            public ushort wShowWindow;
            public ushort cbReserved2;
            public IntPtr lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }
        
        [DllImport("advapi32.dll", SetLastError=true, CharSet=CharSet.Auto)]
        private static extern bool CreateProcessAsUser(
            IntPtr pToken,
            string lpApplicationName,
            string lpCommandLine,
            ref SECURITY_ATTRIBUTES lpProcessAttributes,
            ref SECURITY_ATTRIBUTES lpThreadAttributes,
            bool bInheritHandles,
            uint dwCreationFlags,
            IntPtr lpEnvironment,
            string lpCurrentDirectory,
            ref STARTUPINFO lpStartupInfo,
            out PROCESS_INFORMATION lpProcessInformation);

        /// <summary>
        /// Only nLength is filled, so lpSecurityDescriptor stays zero (default security) and
        /// bInheritHandle stays false.
        /// </summary>
        private struct SECURITY_ATTRIBUTES
        {
            public uint nLength;
            public IntPtr lpSecurityDescriptor;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bInheritHandle;
        }
        
        /// <summary>
        /// Receives the handles and ids of the new process and its main thread from
        /// CreateProcessAsUser.
        /// </summary>
        private struct PROCESS_INFORMATION {
            public IntPtr hProcess;
            public IntPtr hThread;
            public uint dwProcessId;
            public uint dwThreadId;
        }
        
        
        #endregion
        
        #region Функции для установки процессоров печати
        
        /// <summary>
        /// Registers a DLL that already sits in the spooler's print processor folder; null server
        /// and environment mean the local machine and its current environment.
        /// </summary>
        [DllImport("winspool.drv", SetLastError=true, CharSet = CharSet.Auto)]
        private static extern bool AddPrintProcessor(string servername, string env, string path, string procName);

        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool DeletePrintProcessor(string pName, string pEnvironment, string pPrintProcessorName);
        
        #endregion
        
        /// <summary> 
        /// Declaration of installer class.
        /// </summary>
        public MainInstaller() {                        
            // Creates the components container that Dispose later releases.
            this.InitializeComponent();
        } // MainInstaller

        public override void Install(IDictionary stateSaver) {
            
            // The base call runs first, so any child installers run and their state is saved
            // before the custom steps below.
            base.Install(stateSaver);
            
            // Receives the same stateSaver, so its state is saved together with this installer's
            // state.
            PrintingInstaller pInst = new PrintingInstaller();

            pInst.Install(stateSaver);

            // With no "targ" parameter, or an empty one, the install ends after the
            // PrintingInstaller step, and nothing is copied, registered or launched.
            if (!this.Context.Parameters.ContainsKey("targ"))
                return;

            string targ = this.Context.Parameters["targ"];

            if (targ == null || targ == "")
                return;

            try {
              
                string processorDllPath = Path.Combine (targ, "Clspprf.dll");

                // If the folder has no Clspprf.dll, nothing is copied, but registration below is
                // still attempted.
                if (File.Exists(processorDllPath)) {
                    // With the system folder at C:\Windows\System32, the target is
                    // C:\Windows\System32\spool\prtprocs\x64\Clspprf.dll, the folder
                    // AddPrintProcessor searches for the x64 environment.
                    string destd = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"spool\prtprocs\x64\Clspprf.dll");
                    // A file left by an earlier install is overwritten.
                    File.Copy(processorDllPath, destd, true);
                }
                
            }
            catch (Exception e) {
                // Wrapping the error in InstallException makes the install framework fail and roll
                // back, so registration and the welcome program are never reached.
                throw new InstallException("Не удалось скопировать процессор печати: " + e.Message, e);
            }
            
            // A false result does not stop the install; only the copy step above can abort it.
            RegisterPrintProcessor("Clspprf", "Clspprf.dll");

            try {
                // Launch errors are swallowed, including the exceptions
                // CreateProcessAsLoggedInUser throws when nobody is logged on, so they never fail
                // an otherwise finished install.
                string welcomePath = Path.Combine(targ, "welcome.exe");

                if (File.Exists(welcomePath))
                    CreateProcessAsLoggedInUser(welcomePath);
            }
            catch {
            }
          
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            base.OnBeforeUninstall(savedState);

            // Runs PrintingInstaller's own before-uninstall step with the same saved state, before
            // the printer reset below.
            PrintingInstaller pInst = new PrintingInstaller();

            pInst.OnBeforeUninstall(savedState);

            

            try {
                RawPrinterApi f = new RawPrinterApi();
                // Lists every printer through WMI, so settings are reset on all of them, not only
                // the ones this product set up.
                string query = String.Format("SELECT * from Win32_Printer");
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher(query);
                ManagementObjectCollection coll = searcher.Get();
                foreach (ManagementObject printer in coll) {
                    string name = printer.Properties["Name"].Value as string;
                    if (!String.IsNullOrEmpty(name)) {
                        // The inner catch lets one failing printer leave the rest unaffected; the
                        // outer catch covers WMI failures, so uninstall goes on in both cases.
                        try {
                            f.ResetSettings(name);
                        }
                        catch (Exception) {
                        }
                    }
                }
            }
            catch (Exception) {
            }

            try {
                // Removes the registration made at install time; the result is ignored and
                // exceptions are swallowed so uninstall continues.
                DeletePrintProcessor(null, null, "Clspprf");
            }
            catch {
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            // Adds nothing; the cleanup happens in OnBeforeUninstall, which runs before this.
            base.Uninstall(savedState);
        }
        
        /// <summary>
        /// The argument is passed as the whole command line with no application name, so Windows
        /// takes its first token as the program to run.
        /// </summary>
        private void CreateProcessAsLoggedInUser (string url) {
            

            uint sessionId = WTSGetActiveConsoleSessionId();

            if (sessionId == 0xFFFFFFFF)
                throw new Exception ("Нет вошедшего пользователя!!!");

            IntPtr hToken = IntPtr.Zero;
            if (!WTSQueryUserToken(sessionId, out hToken))
                throw new Exception("Запрос токена завершился с ошибкой: " + Marshal.GetLastWin32Error());

            SECURITY_ATTRIBUTES sa = new SECURITY_ATTRIBUTES();
            sa.nLength = (uint)Marshal.SizeOf(sa);

            IntPtr hDupedToken = IntPtr.Zero;
            // Makes a primary token with maximum allowed access; the session token is closed right
            // after because only the copy is used later.
            if (!DuplicateTokenEx(hToken, MAXIMUM_ALLOWED, ref sa, SECURITY_IMPERSONATION_LEVEL.SecurityIdentification, TOKEN_TYPE.TokenPrimary, out hDupedToken))
                throw new Exception("Создание основного токена завершилось с ошибкой: " + Marshal.GetLastWin32Error());

            CloseHandle(hToken);

            IntPtr pEnv = IntPtr.Zero;
            // The result is not checked; on failure pEnv stays zero, and CreateProcessAsUser then
            // gives the new process the installer's own environment.
            CreateEnvironmentBlock(out pEnv, hDupedToken, false);

            SECURITY_ATTRIBUTES processAttr = new SECURITY_ATTRIBUTES();
            processAttr.nLength = (uint)Marshal.SizeOf(processAttr);

            SECURITY_ATTRIBUTES threadAttr = new SECURITY_ATTRIBUTES();
            threadAttr.nLength = (uint)Marshal.SizeOf(threadAttr);

            STARTUPINFO startupInfo = new STARTUPINFO();
            startupInfo.cb = (uint)Marshal.SizeOf(startupInfo);
            // Targets the interactive window station and default desktop, so the window shows on
            // the user's screen.
            startupInfo.lpDesktop = "winsta0\\default";
            startupInfo.dwFlags = STARTF_USESHOWWINDOW;
            startupInfo.wShowWindow = SW_SHOW;

            PROCESS_INFORMATION processInfo;
            // Handles are not inherited, and a null current directory makes the new process start
            // in the installer's current directory.
            if (!CreateProcessAsUser(hDupedToken, null, url, ref processAttr, ref threadAttr, false, CREATE_UNICODE_ENVIRONMENT, pEnv, null, ref startupInfo, out processInfo))
            {
                int error = Marshal.GetLastWin32Error();
                throw new Exception("Создание процесса завершилось с ошибкой: " + error);
            }

            // The environment block is released only after the process has been created from it.
            if (pEnv != IntPtr.Zero)
                DestroyEnvironmentBlock(pEnv);

            CloseHandle(hDupedToken);

        }
        
        /// <summary>
        /// Returns true only when the Spooler service ends up Stopped. The install flag only
        /// decides whether stop failures are shown; the not-found message is always shown.
        /// </summary>
        private bool StopSpooler (bool install) {
            ServiceController sc = null;
            ServiceController[] scServices = ServiceController.GetServices();
            // Searches all installed services for the one with the service name "Spooler".
            foreach (ServiceController s in scServices)
                if (s.ServiceName == "Spooler") {
                    sc = s;
                    break; 
                }
            if (sc == null) {
                MessageBox.Show("Служба диспетчера печати не найдена.",
                                "Инсталляция",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand
                               );
                return false;
            }
            if (sc.Status == ServiceControllerStatus.Running) {
                try {
                    sc.Stop();
                    // Waits up to one minute; a timeout throws and is reported through the catch
                    // below.
                    sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 1, 0));
                }
                catch (Exception e) {
                    if (install)
                        MessageBox.Show( "Не удалось остановить службу диспетчера печати. После завершения установки необходимо перезапустить её вручную! " + e.Message,
                                        "Инсталляция",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand
                                       );
                    return false;
                }
            }
            // Also reached when the service was in a pending state, because the block above only
            // stops a Running service; such a state returns false.
            if (sc.Status != ServiceControllerStatus.Stopped) {
                if (install)
                    MessageBox.Show( "Не удалось остановить службу диспетчера печати. После завершения установки необходимо перезапустить её вручную!",
                                    "Инсталляция",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand
                                   );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like StopSpooler but returns nothing, so callers cannot tell whether the Spooler
        /// is running afterward.
        /// </summary>
        private void StartSpooler (bool install) {
            ServiceController sc = null;
            ServiceController[] scServices = ServiceController.GetServices();
            foreach (ServiceController s in scServices)
                if (s.ServiceName == "Spooler") {
                    sc = s;
                    break;
                }
            if (sc == null) {
                MessageBox.Show( "Служба диспетчера печати не найдена.",
                                "Инсталляция",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand
                               );
                return;
            }
            if (sc.Status != ServiceControllerStatus.Running) {
                try {
                    sc.Start();
                    sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 1, 0));
                }
                catch (Exception e) {
                    if (install)
                        MessageBox.Show( "Не удалось запустить службу диспетчера печати. После завершения установки необходимо запустить её вручную! " + e.Message,
                                        "Инсталляция",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Hand
                                       );
                }
            }
            // Checked even after a caught exception, so with install true a failed start shows two
            // messages: one with the error text, then this one.
            if (sc.Status != ServiceControllerStatus.Running) {
                if (install)
                    MessageBox.Show( "Не удалось запустить службу диспетчера печати. После завершения установки необходимо запустить её вручную!",
                                    "Инсталляция",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand
                                   );
            }
        }
        
        private bool RegisterPrintProcessor (string name, string dllName) {

            

            try {
                // Note the argument order: the DLL name comes before the processor name, the
                // reverse of this method's parameters.
                bool res = AddPrintProcessor(null, null, dllName, name);


                return res;
            } catch (Exception) {

                // A P/Invoke exception, such as a missing winspool.drv entry, also turns into
                // false instead of propagating.
                return false;
            }

        }
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if ( disposing && components != null ) {
                components.Dispose();
            } // if
            
            base.Dispose(disposing);
        
        } // Dispose

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {        
            
            this.components = new System.ComponentModel.Container();
        
        } // InitializeComponent        
        
        #endregion
    } // MainInstaller

} // RfidPrintingInstaller
