using System.Diagnostics;
using System.IO;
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
                Assert.DoesNotContain("\"OK\"", titles);
            }
            finally { StorageConnectorTests.RemoveDatabase(instance); }
        }
    }
}
