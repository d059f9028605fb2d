using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

// The jobs share process-wide state (Log, the Mono registry, /usr/share/Alnotor): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Enterprise.Tests
{
    /// <summary>Starts a program from out/ under Mono, the way the README starts it.</summary>
    static class ProgramRunner
    {
        public static readonly string OutDir =
            Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "out"));

        public static (int ExitCode, string Output) Run(string exePath, string args, int timeoutMs = 60000,
            IDictionary<string, string> environment = null)
        {
            var psi = new ProcessStartInfo("mono", "\"" + exePath + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (environment != null)
                foreach (var pair in environment) psi.EnvironmentVariables[pair.Key] = pair.Value;
            using (var p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exePath); }
                return (p.ExitCode, output + err.Result);
            }
        }

        /// <summary>
        /// Reads away what a server started with its output redirected writes, for as long as it runs: a full pipe would
        /// stop the server at its next write to its console, and its
        /// clients would wait for their timeouts.
        /// </summary>
        public static void Drain(Process server)
        {
            // Threads of their own: a pool thread blocked in a pipe's read would be one the clients' calls lack.
            foreach (var stream in server.StartInfo.RedirectStandardError ? new[] { server.StandardOutput.BaseStream, server.StandardError.BaseStream } : new[] { server.StandardOutput.BaseStream })
                new System.Threading.Thread(() => { try { stream.CopyTo(Stream.Null); } catch (Exception) { } }) { IsBackground = true }.Start();
        }
    }
}

namespace Enterprise.Tests
{
    /// <summary>
    /// The handheld client's tests run in a domain of their own: the client carries its own Alnotor.Warehouse model,
    /// of the desktop model's names, which the desktop code's type lookups over the loaded assemblies would find.
    /// </summary>
    static class ClientDomain
    {
        static AppDomain domain;

        public static T Get<T>() where T : MarshalByRefObject
        {
            if (domain == null)
            {
                domain = AppDomain.CreateDomain("client", null, AppDomain.CurrentDomain.SetupInformation);
                domain.DoCallBack(SendBodiesAtOnce);
                domain.DoCallBack(LeaveNoFormsContext);
            }
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }

        /// <summary>
        /// The domain's web calls send their body with their headers, not after an "Expect: 100-continue" wait.
        /// </summary>
        public static void SendBodiesAtOnce()
        {
            System.Net.ServicePointManager.Expect100Continue = false;
        }

        /// <summary>
        /// Controls made in the domain leave no WinForms synchronization context on their thread. Mono gives one to every
        /// thread that makes a control, posting to the control of the first such thread; here those are the tests' pool
        /// threads and the client's exchange thread, which pump no messages. Mono's HttpWebRequest resumes steps of a
        /// synchronous call on the caller's context when its socket write or read ends before the step awaits it, so under
        /// load a call to the loopback data server, answered at once, waited out its 100-s timeout (and the client's
        /// exchange stayed busy for the tests after it).
        /// </summary>
        public static void LeaveNoFormsContext()
        {
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
        }
    }

    /// <summary>
    /// The client with one device driver beside it, as CommonDevice finds its driver: a folder of the tests' assemblies
    /// (hard links) without the other Alnotor.Compact.Core.*.dll, and a domain of its own over that folder.
    /// </summary>
    static class ClientDriverDomain
    {
        static readonly Dictionary<string, AppDomain> domains = new Dictionary<string, AppDomain>();

        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int link(string oldPath, string newPath);

        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int symlink(string target, string linkPath);

        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int unlink(string path);

        public static T Get<T>(params string[] drivers) where T : MarshalByRefObject
        {
            string key = string.Join(",", drivers);
            if (!domains.TryGetValue(key, out AppDomain domain))
            {
                string bin = AppDomain.CurrentDomain.BaseDirectory;
                // One folder a driver and test folder, made anew each run (the links of the subfolders go first, so that
                // the folder's removal leaves their targets).
                string dir = Path.Combine(Path.GetTempPath(), "client-" + key + bin.Replace('/', '_'));
                if (Directory.Exists(dir))
                {
                    foreach (string sub in Directory.GetDirectories(dir)) unlink(sub);
                    Directory.Delete(dir, true);
                }
                Directory.CreateDirectory(dir);
                foreach (string file in Directory.GetFiles(bin))
                {
                    string name = Path.GetFileName(file);
                    if (name.StartsWith("Alnotor.Compact.Core.") && !name.StartsWith("Alnotor.Compact.Core.dll")
                        && Array.IndexOf(drivers, Path.GetFileNameWithoutExtension(name)) < 0)
                        continue;
                    if (link(file, Path.Combine(dir, name)) != 0) File.Copy(file, Path.Combine(dir, name));
                }
                foreach (string sub in Directory.GetDirectories(bin))
                    symlink(sub, Path.Combine(dir, Path.GetFileName(sub)));
                var setup = AppDomain.CurrentDomain.SetupInformation;
                setup.ApplicationBase = dir;
                domains[key] = domain = AppDomain.CreateDomain("client " + key, null, setup);
                domain.DoCallBack(ClientDomain.SendBodiesAtOnce);
                domain.DoCallBack(ClientDomain.LeaveNoFormsContext);
            }
            return (T)domain.CreateInstanceAndUnwrap(typeof(T).Assembly.FullName, typeof(T).FullName);
        }
    }
}
