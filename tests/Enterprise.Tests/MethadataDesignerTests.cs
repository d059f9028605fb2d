using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    public class MethadataDesignerTests
    {
        /// <summary>
        /// The configuration designer as its users start it (087's Main, `/noaskdatasource /id`): its main window
        /// (073's EditorMainForm) opens on the folder database named, without asking for a data source, its title
        /// naming the database, and no error box comes up on the way.
        /// </summary>
        [Fact]
        public void DesignerOpensItsMainWindowOnTheNamedFolderDatabase()
        {
            var instance = StorageConnectorTests.AddFolderDatabase();
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutDir, "Alnotor.Warehouse.MethadataDesigner.exe") + "\" /noaskdatasource /id " + instance.Id) { UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            string title = "\"ZalvaVik - Control Panel - " + instance.Name + "\"";
            string titles = "";
            int boxesBefore = Boxes(MessageBoxProgram.WindowTitles());
            try
            {
                using (var p = Process.Start(psi))
                {
                    var clock = Stopwatch.StartNew();
                    while (!p.HasExited && clock.ElapsedMilliseconds < 60000 && !titles.Contains(title))
                    {
                        Thread.Sleep(500);
                        titles = MessageBoxProgram.WindowTitles();
                    }
                    if (!p.HasExited) p.Kill();
                    p.WaitForExit();
                }
                Assert.True(titles.Contains(title), titles);
                Assert.True(Boxes(titles) <= boxesBefore, titles);
            }
            finally { StorageConnectorTests.RemoveDatabase(instance); }
        }

        /// <summary>
        /// An AddIns\*.dll beside the program (087's InitializeExtensions, before the main window is made) is loaded
        /// into the designer's process, where 073's action lists (ActionsControl.FillActions, CreateActionForm) scan
        /// the loaded assemblies for Action types: the program, copied to a temp folder with a small add-in holding
        /// one action, opens its main window with the add-in mapped into the process and no error box.
        /// </summary>
        [Fact]
        public void DesignerLoadsTheAddInsBesideTheProgram()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string addins = Path.Combine(folder, "AddIns");
            var instance = StorageConnectorTests.AddFolderDatabase();
            try
            {
                using (var cp = Process.Start("cp", "-r \"" + ProgramRunner.OutDir + "\" \"" + folder + "\"")) cp.WaitForExit();
                Directory.CreateDirectory(addins);
                File.WriteAllText(Path.Combine(addins, "Stamp.cs"),
                    "namespace StampAddIn { [Alnotor.Warehouse.Design.DisplayTypeName(\"Stamp\")] public class StampAction : Alnotor.Warehouse.Action { } }");
                string references = string.Join(" ", new[] { "Alnotor.Warehouse.Com", "Alnotor.DataCollection", "Alnotor.Common" }
                    .Select(a => "-r:\"" + Path.Combine(folder, a + ".dll") + "\""));
                using (var mcs = Process.Start(new ProcessStartInfo("mcs", "-target:library -out:Stamp.Actions.dll " + references + " Stamp.cs")
                    { WorkingDirectory = addins, UseShellExecute = false }))
                {
                    mcs.WaitForExit();
                    Assert.Equal(0, mcs.ExitCode);
                }
                string dll = Path.Combine(addins, "Stamp.Actions.dll");
                string titles = "", maps = "";
                int boxesBefore = Boxes(MessageBoxProgram.WindowTitles());
                using (var p = Start(Path.Combine(folder, "Alnotor.Warehouse.MethadataDesigner.exe"), instance.Id))
                {
                    string title = "\"ZalvaVik - Control Panel - " + instance.Name + "\"";
                    var clock = Stopwatch.StartNew();
                    while (!p.HasExited && clock.ElapsedMilliseconds < 60000 && !titles.Contains(title))
                    {
                        Thread.Sleep(500);
                        titles = MessageBoxProgram.WindowTitles();
                    }
                    if (!p.HasExited) maps = File.ReadAllText("/proc/" + p.Id + "/maps");
                    if (!p.HasExited) p.Kill();
                    p.WaitForExit();
                }
                Assert.Contains(dll, maps);
                Assert.True(Boxes(titles) <= boxesBefore, titles);
            }
            finally
            {
                StorageConnectorTests.RemoveDatabase(instance);
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// An unknown /id takes the code's path: StorageConnector.SelectCurrentApp, from EditorMainForm's constructor, takes
        /// it for a data server's address and throws "Cannot create remote connection"; 087's Main logs it and shows its
        /// "ZalvaVik" error box; no main window.
        /// </summary>
        [Fact]
        public void DesignerWithAnUnknownIdShowsItsErrorBox()
        {
            string titles = "";
            int boxesBefore = Boxes(MessageBoxProgram.WindowTitles());
            using (var p = Start(Path.Combine(ProgramRunner.OutDir, "Alnotor.Warehouse.MethadataDesigner.exe"), Guid.NewGuid().ToString()))
            {
                var clock = Stopwatch.StartNew();
                while (!p.HasExited && clock.ElapsedMilliseconds < 60000 && !(titles.Contains("\"ZalvaVik\"") && Boxes(titles) > boxesBefore))
                {
                    Thread.Sleep(500);
                    titles = MessageBoxProgram.WindowTitles();
                }
                if (!p.HasExited) p.Kill();
                p.WaitForExit();
            }
            Assert.Contains("\"ZalvaVik\"", titles);
            Assert.True(Boxes(titles) > boxesBefore, titles);
            Assert.DoesNotContain("Control Panel", titles);
        }

        static Process Start(string exe, string id)
        {
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" /noaskdatasource /id " + id) { UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(psi);
        }

        /// <summary>The "OK" buttons on the display: the tests' own process may hold some already (forms of earlier tests).</summary>
        static int Boxes(string titles) { return titles.Split(new[] { "\"OK\"" }, StringSplitOptions.None).Length - 1; }
    }
}
