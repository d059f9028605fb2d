using System;
using System.IO;
using Alnotor.Printing.Labels;
using Xunit;

namespace Enterprise.Tests
{
    // The servers' printer models (131's PrintHelper, built in the model, over Alnotor.Common's PrinterSetting), in
    // which the print server's graphic label printing (PrintingRaw) looks the printer up: PrinterModels.xml in the
    // documents folder, a model found by its name or by its template folder, an unknown one not at all.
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
                PrinterSetting tsc = Alnotor.Printing.PrintHelper.FindPrinterSetting("tsc alpha-3rb");
                Assert.Equal(PrinterLanguageType.TSPL, tsc.LanguageType);
                Assert.Equal(300f, tsc.DpiX);

                PrinterSetting zq620 = Alnotor.Printing.PrintHelper.FindPrinterSetting("Zebra QLn320");
                Assert.Equal("Zebra ZQ620", zq620.Name);
                Assert.Equal(PrinterLanguageType.ZPL, zq620.LanguageType);

                Assert.Null(Alnotor.Printing.PrintHelper.FindPrinterSetting("Unknown"));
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
