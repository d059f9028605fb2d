using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    public class SyncConTests
    {
        [Fact]
        public void NoArgumentsPrintsUsageAndReturnsMinusOne()
        {
            var (code, output) = ProgramRunner.Run(Path.Combine(ProgramRunner.OutDir, "SyncCon.exe"), "");
            Assert.Equal(-1, code == 255 ? -1 : code);
            Assert.Contains("full|upload|download", output);
        }

        // Stand-in for Alnotor.ZalvaVik.Synchronizer.exe until the real one is built: prints its arguments, returns 7.
        const string SynchronizerStandIn =
            "class S { static int Main(string[] a) { System.Console.WriteLine(\"synchronizer: \" + string.Join(\" \", a)); return 7; } }";

        [Fact]
        public void FullRunsSynchronizerBesideItRelaysOutputAndExitCode()
        {
            string dir = Path.Combine(Path.GetTempPath(), "synccon-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(Path.Combine(dir, "S.cs"), SynchronizerStandIn);
                using (var mcs = Process.Start(new ProcessStartInfo("mcs", "-out:Alnotor.ZalvaVik.Synchronizer.exe S.cs")
                    { WorkingDirectory = dir, UseShellExecute = false }))
                {
                    mcs.WaitForExit();
                    Assert.Equal(0, mcs.ExitCode);
                }
                File.Copy(Path.Combine(ProgramRunner.OutDir, "SyncCon.exe"), Path.Combine(dir, "SyncCon.exe"));

                var (code, output) = ProgramRunner.Run(Path.Combine(dir, "SyncCon.exe"), "full noclose");
                Assert.Equal(7, code);
                Assert.Contains("synchronizer: full noclose", output);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
