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
    }
}
