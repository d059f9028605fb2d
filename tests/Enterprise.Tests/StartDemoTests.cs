using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Threading;
using Xunit;

namespace Enterprise.Tests
{
    public class StartDemoTests
    {
        // Mono keeps the registry in files: MONO_REGISTRY_PATH/LocalMachine/<key path, lower case>/values.xml.
        // The 1C 7.7 stand-in is a script that writes its arguments, one a line, to args.txt beside it.
        static (string Registry, string Launcher, string Args) Prepare()
        {
            string root = Path.Combine(Path.GetTempPath(), "startdemo-" + Path.GetRandomFileName());
            string bin = Path.Combine(root, "1cv77", "BIN");
            Directory.CreateDirectory(bin);
            string launcher = Path.Combine(bin, "1cv7s.sh");
            string args = Path.Combine(bin, "args.txt");
            File.WriteAllText(launcher, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.tmp\" && mv \"$0.tmp\" \"" + args + "\"\n");
            using (var chmod = Process.Start("chmod", "+x \"" + launcher + "\""))
                chmod.WaitForExit();
            return (Path.Combine(root, "registry"), launcher, args);
        }

        static Process Start(string registry) =>
            MessageBoxProgram.Start(Path.Combine(ProgramRunner.OutDir, "StartDemo.exe"),
                new Dictionary<string, string> { ["MONO_REGISTRY_PATH"] = registry });

        [Fact]
        public void StartsInstalledEnterpriseOnDemoFolder()
        {
            var env = Prepare();
            string key = Path.Combine(env.Registry, "LocalMachine", "software", "1c", "1cv7", "7.7", "demo");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, "values.xml"),
                "<values>\n<value name=\"1CPath\" type=\"string\">" + SecurityElement.Escape(env.Launcher) + "</value>\n</values>\n");

            using (var p = Start(env.Registry))
                Assert.False(MessageBoxProgram.StaysOpen(p, 60000), "StartDemo showed its error box");
            for (int i = 0; i < 300 && !File.Exists(env.Args); i++)
                Thread.Sleep(100);
            Assert.Equal(new[] { "ENTERPRISE", "/D" + ProgramRunner.OutDir, "/NAdmin" }, File.ReadAllLines(env.Args));
        }

        [Fact]
        public void NoInstalledEnterpriseShowsErrorAndStartsNothing()
        {
            var env = Prepare();
            using (var p = Start(env.Registry))
                Assert.True(MessageBoxProgram.ShowsBox(p, "Запуск демо конфигурации", 30000), "StartDemo showed no error box");
            Assert.False(File.Exists(env.Args));
        }
    }
}
