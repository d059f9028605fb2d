using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>158_MelleVia print processor util, with the winspool stand-in's store in a temporary folder.
    /// `-exec add` re-launches itself elevated unless run as root (Mono maps Administrator to root).</summary>
    public class PrintProcessorUtilTests : IDisposable
    {
        readonly string store = Path.Combine(Path.GetTempPath(), "winspool-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(store)) Directory.Delete(store, true);
        }

        (int ExitCode, string Output) Run(string args) =>
            ProgramRunner.Run(Path.Combine(ProgramRunner.OutDir, "MelleVia.PrintProcessor.Util.exe"), args,
                environment: new Dictionary<string, string> { ["WINSPOOL_STORE"] = store });

        // As the installer does: the processor DLL goes into the spooler's print-processor folder before it is added.
        void InstallProcessorDll()
        {
            Directory.CreateDirectory(Path.Combine(store, "prtprocs"));
            File.WriteAllText(Path.Combine(store, "prtprocs", "Clspprf.dll"), "");
        }

        static string LastListing(string output) =>
            output.Substring(output.LastIndexOf("PRINT PROCESSOR LIST:", StringComparison.Ordinal));

        [Fact]
        public void AddRegistersTheProcessorAndListsIt()
        {
            InstallProcessorDll();
            var (code, output) = Run("-exec add");
            Assert.Equal(0, code);
            Assert.Contains("STATUS: Добавлен обработчик печати", output);
            // The registered processors alone: the store's prtprocs folder is none.
            Assert.Equal(new[] { "PRINT PROCESSOR LIST:", "winprint", "Clspprf" },
                LastListing(output).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void RemoveUnregistersTheProcessor()
        {
            InstallProcessorDll();
            Run("-exec add");
            var (_, output) = Run("-exec remove");
            Assert.Contains("STATUS: Удален обработчик печати", output);
            Assert.DoesNotContain("Clspprf", LastListing(output));
        }

        [Fact]
        public void RemoveOfMissingProcessorReportsSpoolerError()
        {
            var (_, output) = Run("-exec remove");
            Assert.Contains("LOG: Неудалось удалить. LastWin32Error: 1798, Отсутствует с таким именем.", output);
        }

        [Fact]
        public void UnknownArgumentsExitSilently()
        {
            var (code, output) = Run("-exec list");
            Assert.Equal(0, code);
            Assert.Equal("", output);
            Assert.False(Directory.Exists(store));
        }
    }
}
