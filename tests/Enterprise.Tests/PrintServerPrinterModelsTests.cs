using System;
using System.IO;
using System.Reflection;
using Alnotor.Printing.Labels;
using Xunit;

namespace Enterprise.Tests
{
    // The print server's printer models (131's PrintHelper over the PrinterSetting in Alnotor.Common), in which its
    // graphic label printing (PrintingRaw) looks the printer up: PrinterModels.xml in the documents folder, a model
    // found by its name or by its template folder, an unknown one not at all. 114's data service holds another
    // Alnotor.Printing.PrintHelper, so the class is taken from the print server's assembly.
    public class PrintServerPrinterModelsTests
    {
        [Fact]
        public void PrinterModelsAreFoundByNameOrFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "printer-models-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "PrinterModels.xml"),
                "<PrinterModels><PrinterModel Name=\"Zebra ZQ620\" Directory=\"Zebra QLn320\" />" +
                "<PrinterModel Name=\"TSC Alpha-3RB\" Language=\"TSPL\" DpiX=\"300\" DpiY=\"300\" /></PrinterModels>");
            string mainPath = Alnotor.Warehouse.PathConfiguration.MainPath;
            string documentsPath = Alnotor.Warehouse.PathConfiguration.DocumentsPath;
            Alnotor.Warehouse.PathConfiguration.DocumentsPath = dir;
            try
            {
                MethodInfo find = typeof(Alnotor.ZalvaVik.Printing.RawPrinter).Assembly
                    .GetType("Alnotor.Printing.PrintHelper").GetMethod("FindPrinterSetting");

                var tsc = (PrinterSetting)find.Invoke(null, new object[] { "tsc alpha-3rb" });
                Assert.Equal(PrinterLanguageType.TSPL, tsc.LanguageType);
                Assert.Equal(300f, tsc.DpiX);

                var zq620 = (PrinterSetting)find.Invoke(null, new object[] { "Zebra QLn320" });
                Assert.Equal("Zebra ZQ620", zq620.Name);
                Assert.Equal(PrinterLanguageType.ZPL, zq620.LanguageType);

                Assert.Null(find.Invoke(null, new object[] { "Unknown" }));
            }
            finally
            {
                Alnotor.Warehouse.PathConfiguration.MainPath = mainPath;
                Alnotor.Warehouse.PathConfiguration.DocumentsPath = documentsPath;
                Directory.Delete(dir, true);
            }
        }
    }
}
