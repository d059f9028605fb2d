/*
 * Grants the current Windows user rights on a folder by running a helper executable that sits
 * beside the running assembly, passing the folder and the user's SID as arguments.
 * AddRightsToFolder checks that the executable exists, starts it through StartProcess, waits up to
 * two minutes and returns true only on exit code zero. A missing file, a failed start or a timeout
 * yields false.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Security.AccessControl;

namespace Alnotor.Infrastructure
{
    static class FolderAccessHelper
    {        
        /// <summary>
        /// Resolved once, on first use of the class, from the directory of the executing assembly.
        /// </summary>
        static string _path = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Alnotor.Requirements.exe");

        static bool CheckPath()
        {
            if (!File.Exists(_path))
            {
                Log.Write(string.Format(MultiLang.TR.Translate("AXsPLA-173", "No file in path:"), _path));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null instead of throwing when Start fails, so callers must check for null.
        /// </summary>
        static Process StartProcess(string path, string args)
        {
            Log.Write("starting process " + path + " " + args);

            var startInfo = new ProcessStartInfo();

            startInfo.FileName = path;
            startInfo.Arguments = args;
            startInfo.UseShellExecute = true;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            var newProc = new Process();

            newProc.EnableRaisingEvents = true;
            newProc.StartInfo = startInfo;
            try
            {
                newProc.Start();
                Log.Write("starting process " + path + " " + args);
            }
            catch (Exception)
            {
                return null;
            }
            return newProc;
        }
       
        public static bool AddRightsToFolder(string folder)
        {
            if (CheckPath())
            {                
                // The current user's SID string is passed as the sddl value.
                string sid = WindowsIdentity.GetCurrent().User.Value;
                // Quotes are removed so the folder cannot end the quoted folder= argument early; a
                // null folder stays null and concatenates as empty.
                folder = folder?.Replace("\"", "");
                string args = "/set_folder_rights folder=\"" + folder + "\" sddl=\"" + sid + "\"";
                var proc = StartProcess(_path, args);                
                if (proc != null)
                {
                    // Waits at most 120000 ms; if the tool is still running then, false is
                    // returned without reading ExitCode.
                    if (!proc.WaitForExit(2 * 60 * 1000))
                    {
                        Log.Write(string.Format("timeout waiting for {0} {1}", _path, args), Log.LogType.Error);
                        return false;
                    }
                    // A non-zero exit code is logged and gives false.
                    if (proc.ExitCode != 0)
                    {
                        Log.Write(string.Format("exit code {0} for {1} {2}", proc.ExitCode, _path, args), Log.LogType.Error);
                    }
                    return proc.ExitCode == 0;
                }
            }
   
            // Reached when the executable is missing or the process could not be started.
            return false;            
        }
    }
}
