using System;
using System.IO;
using System.Linq;
using NativeExcel;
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

        /// <summary>
        /// SyncCon beside the synchronizer (both in out/): "download" runs the synchronizer's download from the phone,
        /// SyncCon relays its output, and returns its exit code (1: no licence can be made, so the run is a demo one and
        /// says so). The phone's finished document comes out as an XLS file by the template, cut to three lines in
        /// demo mode, and leaves the phone.
        /// </summary>
        [Fact]
        public void DownloadRunsTheSynchronizerBesideItAndRelaysItsOutputAndExitCode()
        {
            using (var sync = new SynchronizerTests())
            {
                sync.PutDocumentOnPhone();
                sync.PutDownloadTemplate();

                var (code, output) = sync.Run("SyncCon.exe", "download close closeerr");

                Assert.Equal(1, code);
                Assert.Contains("Режим ДЕМО", output);
                Assert.Contains("Документ Приход7.xml загружен", output);
                IWorksheet sheet = Factory.OpenWorkbook(Path.Combine(sync.FromTerminal, "Приход 7.xls")).Worksheets[1];
                Assert.Equal("Приход 7", sheet.Cells[1, 2].Value);
                Assert.Equal(new object[] { "p1", "p2", "p3", null }, Enumerable.Range(2, 4).Select(r => sheet.Cells[r, 1].Value));
                Assert.Equal(30.0, sheet.Cells[4, 2].Value);
                Assert.False(File.Exists(Path.Combine(sync.PhoneDocuments, "Приход7.xml")));
            }
        }
    }
}
