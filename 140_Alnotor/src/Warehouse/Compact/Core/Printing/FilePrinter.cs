using System.IO;
using Alnotor.Printing;
using System.Text;

namespace Alnotor.Warehouse.Compact.Core.Printing
{
    public class FilePrinter : PrinterBase
    {
        private Stream stream;
        private string url = "";

        public FilePrinter(string url)
        {
            this.url = url;
        }

        public override string Name { get { return "FilePrinter"; } }
        public override string PrinterModel { get { return "FilePrinter"; } }
        public override void SetPrinterModel(string model)
        {
        }

        public override void Close()
        {
            // The null check lets Close, and so Dispose, run again with no effect once the stream
            // is gone.
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
                stream = null;
            }
        }

        public override Stream Connect()
        {
            if (stream == null)
            {
                string url = this.url.Replace("file://", "");
                // FileMode.Create empties an existing file before writing.
                stream = File.Open(url, FileMode.Create, FileAccess.ReadWrite);
            }

            return stream;
        }

        public override void Dispose()
        {
            Close();
        }

        public override void PrepareBeforePrinting()
        {
        }

        public override void Print(string labelBody)
        {
            if (stream == null)
            {
                Connect();
            }

            byte[] data = Encoding.UTF8.GetBytes(labelBody);
            stream.Write(data, 0, data.Length);

            // Closing after each write makes the next Print reopen the file, so the file holds
            // only the latest label.
            Close();
        }

        /// <summary>
        /// Проверить что в строке может быть FilePrinter.
        /// Строка действительно может быть путем к файлу, но это не означает что путь обязательно должен указывать на файл.
        /// То есть это не обязательно флеш-накопитель и можно определить только при успешном подключении
        /// </summary>
        public static bool CouldBeFilePrinter(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            if (url.ToLower().StartsWith("file://"))
                return true;


            return false;
        }

        public override bool CompareUrl(string url)
        {
            // This compares against the inherited Url property, not the url field, ignoring case
            // under the current culture.
            return string.Equals(this.Url, url, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
