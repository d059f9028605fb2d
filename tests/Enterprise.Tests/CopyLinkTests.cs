using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    public class CopyLinkTests
    {
        // CopyLink takes its shortcut from beside the exe, as the CE setup lays them out, so each test
        // installs the exe, its .config and the coredll stand-in into a folder of its own. The stand-in
        // names the Programs and Desktop folders from COREDLL_PROGRAMS / COREDLL_DESKTOP.
        static (string App, string Programs, string Desktop) Install()
        {
            string root = Path.Combine(Path.GetTempPath(), "copylink-" + Path.GetRandomFileName());
            string app = Path.Combine(root, "app");
            // A non-ASCII name checks that the folder path crosses the P/Invoke intact.
            string programs = Path.Combine(root, "Программы");
            string desktop = Path.Combine(root, "Desktop");
            foreach (var dir in new[] { app, programs, desktop })
                Directory.CreateDirectory(dir);
            foreach (var file in new[] { "CopyLink.exe", "CopyLink.exe.config", "libcoredll.so" })
                File.Copy(Path.Combine(ProgramRunner.OutDir, file), Path.Combine(app, file));
            return (app, programs, desktop);
        }

        static Process Start((string App, string Programs, string Desktop) dirs) =>
            MessageBoxProgram.Start(Path.Combine(dirs.App, "CopyLink.exe"), new Dictionary<string, string>
            {
                ["COREDLL_PROGRAMS"] = dirs.Programs,
                ["COREDLL_DESKTOP"] = dirs.Desktop,
            });

        [Fact]
        public void CopiesShortcutToProgramsAndDesktop()
        {
            var dirs = Install();
            File.WriteAllText(Path.Combine(dirs.App, "ZalvaVik.lnk"), "shortcut");
            using (var p = Start(dirs))
                Assert.False(MessageBoxProgram.StaysOpen(p, 60000), "CopyLink showed a message box");
            Assert.Equal("shortcut", File.ReadAllText(Path.Combine(dirs.Programs, "ZalvaVik.lnk")));
            Assert.Equal("shortcut", File.ReadAllText(Path.Combine(dirs.Desktop, "ZalvaVik.lnk")));
        }

        [Fact]
        public void MissingShortcutShowsErrorAndCopiesNothing()
        {
            var dirs = Install();
            using (var p = Start(dirs))
                Assert.True(MessageBoxProgram.ShowsBox(p, "Ошибка", 30000), "CopyLink showed no error box");
            Assert.Empty(Directory.GetFiles(dirs.Programs));
            Assert.Empty(Directory.GetFiles(dirs.Desktop));
        }
    }

    /// <summary>Starts a program from out/ under Mono with its own environment; error paths show a modal
    /// message box, found by its title among the X windows.</summary>
    static class MessageBoxProgram
    {
        public static Process Start(string exePath, IDictionary<string, string> environment)
        {
            var psi = new ProcessStartInfo("mono", "\"" + exePath + "\"") { UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            foreach (var pair in environment)
                psi.EnvironmentVariables[pair.Key] = pair.Value;
            return Process.Start(psi);
        }

        /// <summary>True if the program is still running after waitMs; it is then closed.</summary>
        public static bool StaysOpen(Process p, int waitMs)
        {
            if (p.WaitForExit(waitMs))
                return false;
            p.Kill();
            p.WaitForExit();
            return true;
        }

        /// <summary>True if a window of that title opens while the program runs, within waitMs; the program is
        /// then closed.</summary>
        public static bool ShowsBox(Process p, string title, int waitMs)
        {
            var clock = Stopwatch.StartNew();
            try
            {
                while (!p.HasExited && clock.ElapsedMilliseconds < waitMs)
                {
                    if (WindowTitles().Contains("\"" + title + "\""))
                        return true;
                    Thread.Sleep(200);
                }
                return false;
            }
            finally
            {
                if (!p.HasExited) p.Kill();
                p.WaitForExit();
            }
        }

        /// <summary>The X windows' tree with their titles (xwininfo).</summary>
        public static string WindowTitles()
        {
            var psi = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
