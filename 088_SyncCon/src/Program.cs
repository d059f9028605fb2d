/*
 * Passes its arguments to a synchronizer executable beside it, prints that process's captured
 * output and returns its exit code.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text;

namespace SyncCon
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args == null || args.Length == 0)
            {
                Help();
                // With no arguments only the usage line is printed and no process starts.
                return -1;
            }
            string strArg = String.Join(" ", args);

            ProcessStartInfo processInfo = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Alnotor.ZalvaVik.Synchronizer.exe"), strArg);
            processInfo.RedirectStandardOutput = true;
            processInfo.UseShellExecute = false;
            Process process = new Process();
            process.StartInfo = processInfo;
            process.Start();

            // Reading all output before WaitForExit keeps a full pipe from stalling the child; the
            // text is then re-decoded with Encoding.Default.
            byte[] buf = process.StandardOutput.CurrentEncoding.GetBytes(process.StandardOutput.ReadToEnd());
            string str = Encoding.Default.GetString(buf);
            Console.WriteLine(str);
            process.WaitForExit();

            return process.ExitCode;
        }

        static void Help()
        {
            Console.WriteLine("SyncCon.exe full|upload|download  [close|noclose] [nocloseerr|closeerr] [tray|notray]");
        }
    }
}
