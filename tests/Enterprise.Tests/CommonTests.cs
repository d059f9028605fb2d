using System;
using System.IO;
using System.Threading;
using Alnotor;
using Alnotor.Security;
using Xunit;

namespace Enterprise.Tests
{
    public class CommonTests
    {
        private static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), "CommonTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void LogWritesErrorsToFileThroughNLogger()
        {
            string path = TempFile("main.log");
            try
            {
                NLogger.SetLogProvider(path);
                for (int i = 0; i < 600 && !(Log.Provider is NLogger); i++)
                    Thread.Sleep(50);
                Assert.IsType<NLogger>(Log.Provider);

                Log.Write("saving document", new InvalidOperationException("disk is full"));
                Log.Write("#Debug not written at the default level");
                Log.Provider.Shutdown();

                string text = File.ReadAllText(path);
                Assert.Contains("ERROR", text);
                Assert.Contains("saving document", text);
                Assert.Contains("System.InvalidOperationException", text);
                Assert.Contains("disk is full", text);
                Assert.DoesNotContain("#Debug", text);
            }
            finally
            {
                Log.Provider = null;
            }
        }

        [Fact]
        public void NLoggerMovesAFileThatPassesItsMaximumSizeToTheArchive()
        {
            string path = TempFile("main.log");
            try
            {
                NLogger.SetLogProvider(path);
                for (int i = 0; i < 600 && !(Log.Provider is NLogger); i++)
                    Thread.Sleep(50);
                string small = Path.Combine(Path.GetDirectoryName(path), "small.log");
                ((NLogger)Log.Provider).AddFileTarget(small, 20000);

                for (int i = 0; i < 100; i++)
                    Log.Write("saving document " + i, new InvalidOperationException("disk is full"));
                Log.Provider.Shutdown();

                Assert.InRange(new FileInfo(small).Length, 1, 20000);
                Assert.True(new FileInfo(path).Length > 20000);
            }
            finally
            {
                Log.Provider = null;
            }
        }

        [Fact]
        public void LogWithoutProviderWritesItsFileAndDropsEntriesBelowTheLevel()
        {
            string path = TempFile("plain.log");
            LevelLog level = Log.LevelLog;
            try
            {
                Log.Initialize(path);
                Log.Write("scanner connected", Log.LogType.Warning);
                Log.LevelLog = LevelLog.Error;
                Log.Write("battery low", Log.LogType.Warning);

                string text = File.ReadAllText(path);
                Assert.Contains("WARNING\r\nscanner connected", text);
                Assert.DoesNotContain("battery low", text);
            }
            finally
            {
                Log.LevelLog = level;
            }
        }

        [Fact]
        public void EncryptorRoundTripsAndAWrongKeyGivesEmptyText()
        {
            string secret = Encryptor.EncryptString("p@ssw0rd-Кассир", "device-key");
            Assert.NotEqual("p@ssw0rd-Кассир", secret);
            Assert.Equal("p@ssw0rd-Кассир", Encryptor.DecryptString(secret, "device-key"));

            Assert.Equal("", Encryptor.DecryptString(secret, "other-key"));
            // An empty key leaves the text as it is, both ways.
            Assert.Equal("plain", Encryptor.EncryptString("plain", ""));
        }

        [Fact]
        public void IniFileReadsNumbersBySectionAndKeyAndFallsBackToTheDefault()
        {
            string path = TempFile("scanner.ini");
            File.WriteAllText(path, "[Scanner]\r\nTimeout=30\r\nMode=fast\r\n\r\n[Beep]\r\nVolume=7\r\n");

            var ini = new IniFile();
            Assert.True(ini.Read(path));
            Assert.Equal(30, ini.GetValue("SCANNER", "timeout", -1));
            Assert.Equal(7, ini.GetValue("beep", "Volume", -1));
            Assert.Equal(-1, ini.GetValue("scanner", "mode", -1));
            Assert.Equal(-1, ini.GetValue("scanner", "absent", -1));
            Assert.Equal(-1, ini.GetValue("absent", "timeout", -1));

            Assert.False(new IniFile().Read(path + ".missing"));
        }

        public class PathCalls : MarshalByRefObject
        {
            // Math.Max has overloads for int, long, double, ...: the digit literals take the int one, as C# does;
            // String.Equals takes a string or an object: the quoted literal takes the string one.
            public string Run() { return Evaluation.Evaluate(null, "global::System.Math.Max(3, 5)") + "|" + Evaluation.Evaluate("Done", "Equals(\"Done\")"); }
        }

        [Fact]
        public void PathCallsWithLiteralsTakeTheOverloadOfTheLiteral()
        {
            // In a domain of its own: the extension-method lookup reads every loaded assembly's types, and under Mono
            // the WPF-bound ones that other tests load cannot be read.
            AppDomain domain = AppDomain.CreateDomain("paths", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var calls = (PathCalls)domain.CreateInstanceAndUnwrap(typeof(PathCalls).Assembly.FullName, typeof(PathCalls).FullName);
                Assert.Equal("5|True", calls.Run());
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void XamlLabelTemplateStartingWithAnXmlDeclarationIsXaml()
        {
            string xaml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<FlowDocumentReportTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" />";
            Assert.Equal(LabelTypes.Xaml, xaml.GetTypeLabel());
            using (var reader = new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xaml))))
                Assert.Equal(LabelTypes.Xaml, String_Extensions2.GetTypeLabel(reader));
        }
    }
}
