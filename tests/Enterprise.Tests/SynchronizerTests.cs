using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Alnotor.Warehouse;
using NativeExcel;
using Xunit;
using Environment = System.Environment;

namespace Enterprise.Tests
{
    /// <summary>
    /// The synchronizer (029, out/Alnotor.ZalvaVik.Synchronizer.exe) as SyncCon starts it, with an Android phone played by
    /// the WPD stand-in (a folder in PORTABLE_DEVICES) holding the client's folder. Its settings live in the common
    /// application data folder (Mono: /usr/share/Alnotor/SyncUtil), made here for each run. No licence can be made, so
    /// every exchange runs in demo mode and reports that (exit code 1).
    /// </summary>
    public class SynchronizerTests : IDisposable
    {
        public const string AppFolder = "Internal storage/Android/data/com.alnotor.android.ZalvaVik.v3/files";
        public static readonly string AppData = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Alnotor", "SyncUtil");

        public readonly string Root = Path.Combine(Path.GetTempPath(), "sync-" + Guid.NewGuid().ToString("N"));
        public string Phone { get { return Path.Combine(Root, "phone"); } }
        public string PhoneDocuments { get { return Path.Combine(Phone, AppFolder, "Documents"); } }
        public string ToTerminal { get { return Path.Combine(Root, "to"); } }
        public string FromTerminal { get { return Path.Combine(Root, "from"); } }

        public SynchronizerTests()
        {
            Directory.CreateDirectory(PhoneDocuments);
            File.WriteAllText(Path.Combine(Phone, AppFolder, "ZalvaVik.exe.config"), "<configuration><appSettings /></configuration>");
            File.WriteAllText(Path.Combine(Phone, AppFolder, "DeviceID"), "phone-1");
            Directory.CreateDirectory(ToTerminal);
            Directory.CreateDirectory(FromTerminal);
            if (Directory.Exists(AppData)) Directory.Delete(AppData, true);
            Directory.CreateDirectory(AppData);
            WriteSettings("xls");
        }

        public void WriteSettings(string exchangeFormat)
        {
            File.WriteAllText(Path.Combine(AppData, "Alnotor.ZalvaVik.Synchronizer.exe.config"),
                "<configuration><appSettings><add key=\"exchangeformat\" value=\"" + exchangeFormat + "\" />" +
                "<add key=\"uploadConvertFolder\" value=\"" + ToTerminal + "\" /><add key=\"downloadConvertFolder\" value=\"" + FromTerminal + "\" />" +
                "</appSettings></configuration>");
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
            if (Directory.Exists(AppData)) Directory.Delete(AppData, true);
        }

        public (int ExitCode, string Output) Run(string program, string args, bool phone = true)
        {
            return ProgramRunner.Run(Path.Combine(ProgramRunner.OutDir, program), args, 120000,
                new Dictionary<string, string> { { "PORTABLE_DEVICES", phone ? Phone : "" } });
        }

        /// <summary>A finished document of 4 lines on the phone, as the client leaves it.</summary>
        public void PutDocumentOnPhone()
        {
            var document = new Document(new DocumentType { Name = "Приход" }) { Id = "doc-7", Name = "Приход 7", Finished = true };
            for (int i = 1; i <= 4; i++)
                document.CurrentItems.Add(new DocumentItem { ProductId = "p" + i, CurrentQuantity = i * 10 });
            WarehouseModel.Serializer.Serialize(document, Path.Combine(PhoneDocuments, "Приход7.xml"));
        }

        /// <summary>The download template: column A holds the row commands (the document's lines fill row 2).</summary>
        public void PutDownloadTemplate()
        {
            IWorkbook book = Factory.CreateWorkbook();
            IWorksheet sheet = book.Worksheets.Add();
            sheet.Cells[1, 2].Value = "Документ";
            sheet.Cells[1, 3].Value = "{Document.Name}";
            sheet.Cells[2, 1].Value = "{Document.CurrentItems}";
            sheet.Cells[2, 2].Value = "{Item.ProductId}";
            sheet.Cells[2, 3].Value = "{Item.CurrentQuantity}";
            string templates = Path.Combine(AppData, "Templates", "Download");
            Directory.CreateDirectory(templates);
            book.SaveAs(Path.Combine(templates, "Документ.xls"));
        }


        /// <summary>
        /// upload: the products of "Номенклатура.xls" in the folder "На терминал" become the products book and its index
        /// in the phone's documents folder, with the units book and the exchange's time stamp; the client then reads them.
        /// The next upload, of a changed file, replaces the book (the last upload's book is read first).
        /// </summary>
        [Fact]
        public void UploadPutsTheProductsOfTheXlsFileOnThePhone()
        {
            IWorkbook book = Factory.CreateWorkbook();
            IWorksheet sheet = book.Worksheets.Add();
            string[][] rows = { new[] { "product_id", "name", "barcode" }, new[] { "p1", "Молоко", "4600000000017" }, new[] { "p2", "Хлеб", "4600000000024" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < 3; c++)
                    sheet.Cells[r + 1, c + 1].Value = rows[r][c];
            book.SaveAs(Path.Combine(ToTerminal, "Номенклатура.xls"));

            var (code, output) = Run("Alnotor.ZalvaVik.Synchronizer.exe", "upload close closeerr");

            Assert.Equal(1, code);
            Assert.Contains("Файл номенклатуры Номенклатура.xls преобразован", output);
            foreach (string file in new[] { "Alnotor.Warehouse.ProductsBook.xml", "productsIndex.txt", "products.trie", "Alnotor.Warehouse.UnitsBook.xml", "update.txt" })
                Assert.True(File.Exists(Path.Combine(PhoneDocuments, file)), file);
            string products = File.ReadAllText(Path.Combine(PhoneDocuments, "Alnotor.Warehouse.ProductsBook.xml"));
            Assert.Contains("Молоко", products);
            Assert.Contains("4600000000024", products);

            sheet.Cells[3, 2].Value = "Батон";
            book.SaveAs(Path.Combine(ToTerminal, "Номенклатура.xls"));
            (code, output) = Run("Alnotor.ZalvaVik.Synchronizer.exe", "upload close closeerr");
            Assert.Equal(1, code);
            Assert.Contains("Файл номенклатуры Номенклатура.xls преобразован", output);
            products = File.ReadAllText(Path.Combine(PhoneDocuments, "Alnotor.Warehouse.ProductsBook.xml"));
            Assert.Contains("Батон", products);
            Assert.DoesNotContain("Хлеб", products);
        }

        /// <summary>
        /// The CSV converter (exchange format csv) reads the products file by its header, a quoted cell keeping its
        /// separator and doubled quotes.
        /// </summary>
        [Fact]
        public void UploadReadsQuotedCellsOfTheCsvProductsFile()
        {
            WriteSettings("csv");
            File.WriteAllLines(Path.Combine(ToTerminal, "Номенклатура.csv"), new[]
            {
                "product_id;name;barcode",
                "p1;\"Молоко \"\"Домик\"\"; 1 л\";4600000000017",
                "p2;Хлеб;4600000000024",
            }, System.Text.Encoding.GetEncoding(1251));

            var (code, output) = Run("Alnotor.ZalvaVik.Synchronizer.exe", "upload close closeerr");

            Assert.Equal(1, code);
            Assert.Contains("Файл номенклатуры Номенклатура.csv преобразован", output);
            string products = File.ReadAllText(Path.Combine(PhoneDocuments, "Alnotor.Warehouse.ProductsBook.xml"));
            Assert.Contains("Молоко &quot;Домик&quot;; 1 л", products);
            Assert.Contains("4600000000024", products);
        }

        /// <summary>
        /// A CSV download by a template with a section marker line and a control row configured: the control row holds
        /// the count of lines written, its own included, which the marker line (not written) does not add to.
        /// </summary>
        [Fact]
        public void CsvDownloadControlRowCountsTheLinesWritten()
        {
            File.WriteAllText(Path.Combine(AppData, "Alnotor.ZalvaVik.Synchronizer.exe.config"),
                "<configuration><appSettings><add key=\"exchangeformat\" value=\"csv\" /><add key=\"checkLine\" value=\"CHECK\" />" +
                "<add key=\"uploadConvertFolder\" value=\"" + ToTerminal + "\" /><add key=\"downloadConvertFolder\" value=\"" + FromTerminal + "\" />" +
                "</appSettings></configuration>");
            PutDocumentOnPhone();
            string templates = Path.Combine(AppData, "Templates", "Download");
            Directory.CreateDirectory(templates);
            File.WriteAllLines(Path.Combine(templates, "Документ.csv"), new[] { "#{Document.CurrentItems}", "ProductId;CurrentQuantity" },
                System.Text.Encoding.GetEncoding(1251));

            Run("Alnotor.ZalvaVik.Synchronizer.exe", "download close closeerr");

            string[] lines = File.ReadAllLines(Path.Combine(FromTerminal, "Приход 7.csv"), System.Text.Encoding.GetEncoding(1251));
            Assert.StartsWith("\"CHECK\";\"" + lines.Length + "\"", lines[lines.Length - 1]);
        }

        /// <summary>
        /// The code's error paths: a document type without a template (and no "Документ.xls") ends the download with
        /// the template error, and with no phone the run cannot connect; both exit with 1.
        /// </summary>
        [Fact]
        public void DownloadWithoutTemplateOrPhoneEndsInTheError()
        {
            PutDocumentOnPhone();
            var (code, output) = Run("Alnotor.ZalvaVik.Synchronizer.exe", "download close closeerr");
            Assert.Equal(1, code);
            Assert.Contains("Ошибка: Файл шаблона не найден по пути", output);
            Assert.Empty(Directory.GetFiles(FromTerminal));

            (code, output) = Run("Alnotor.ZalvaVik.Synchronizer.exe", "download close closeerr", phone: false);
            Assert.Equal(1, code);
            Assert.Contains("Ошибка: Не удалось соединение", output);
        }

        /// <summary>
        /// A template's calculation (Session.CalcValue, as the download templates call it) with a number before a
        /// session value, a decimal under a comma culture: 2*Price with Price 2.5 gives 5.
        /// </summary>
        [Fact]
        public void TemplateCalculationTakesANumberBeforeADecimalValue()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ru-RU");
            try
            {
                Alnotor.Data.Session.ActiveSession.SetWithoutEvent("Price", 2.5m);
                Assert.Equal(5.0, Alnotor.Data.Session.ActiveSession.FindTemplateValue("{2*Price}"));
            }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
        }

        /// <summary>
        /// Without arguments the synchronizer opens its window; only one copy runs: a second start, even with a mode,
        /// finds the first one's window by its title, brings it up and ends at once with 0, running no exchange.
        /// </summary>
        [Fact]
        public void WindowOpensAndASecondCopyLeavesTheExchangeToIt()
        {
            var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramRunner.OutDir, "Alnotor.ZalvaVik.Synchronizer.exe") + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["PORTABLE_DEVICES"] = Phone;
            using (var first = Process.Start(psi))
            {
                try
                {
                    bool shown = false;
                    for (int i = 0; i < 60 && !shown && !first.HasExited; i++)
                    {
                        Thread.Sleep(500);
                        shown = WindowTitles().Contains("\"Обмен данными с терминалом\"");
                    }
                    Assert.True(shown);

                    var (code, output) = Run("Alnotor.ZalvaVik.Synchronizer.exe", "full close closeerr");
                    Assert.Equal(0, code);
                    Assert.DoesNotContain("Синхронизация", output);
                    Assert.False(first.HasExited);
                }
                finally
                {
                    if (!first.HasExited) first.Kill();
                    first.WaitForExit(5000);
                }
            }
        }

        private static string WindowTitles()
        {
            var psi = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }
}
