using System.IO;
using Xunit;

namespace Enterprise.Tests
{
    public class TestDriver1CTests
    {
        [Fact]
        public void PrintsBitnessAndReportsBothProgIdsWithoutPassing()
        {
            var (code, output) = ProgramRunner.Run(Path.Combine(ProgramRunner.OutDir, "Alnotor.TestDriver1C.exe"), "");
            Assert.Equal(0, code);
            Assert.Matches(@"App start in (32|64) bit process", output);
            Assert.Contains("ProgId=[AddIn.Alnotor.TO_RFID] started", output);
            Assert.Contains("ProgId=[AddIn.Alnotor.RfidDriver_Impl] started", output);
            // Mono has no COM activation: each ProgId ends in the driver's own error report, none passes.
            Assert.Contains("Ошибка при создании [Native COM]", output);
            Assert.Contains("Ошибка при создании [.NET COM]", output);
            Assert.DoesNotContain("прошла успешно", output);
            Assert.Contains("Завершено", output);
        }
    }
}
