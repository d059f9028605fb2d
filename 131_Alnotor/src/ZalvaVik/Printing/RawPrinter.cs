using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Alnotor.CompactForms;
using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik.Printing
{
    /// <summary>
    /// A print job of raw bytes on a spooler printer (written from its caller PrintingService): Open starts a
    /// RAW document on the printer, Write sends bytes, Dispose ends the document; WriteLabel prints one label's text
    /// as one job. An unknown printer fails at Open (Win32Exception). Strings go as the system's wide strings
    /// (CharSet.Auto: UTF-16 on Windows, UTF-8 to the winspool stand-in under Mono).
    /// </summary>
    public class RawPrinter : IDisposable
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private class DOC_INFO_1
        {
            public string pDocName;
            public string pOutputFile;
            public string pDatatype;
        }

        [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int StartDocPrinter(IntPtr hPrinter, int level, [In] DOC_INFO_1 pDocInfo);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBuf, int cbBuf, out int pcWritten);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        private readonly string printerName;
        private IntPtr handle = IntPtr.Zero;

        public RawPrinter(string printerName)
        {
            this.printerName = printerName;
        }

        public void Open(string documentName)
        {
            if (!OpenPrinter(printerName, out handle, IntPtr.Zero))
            {
                handle = IntPtr.Zero;
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Printer '" + printerName + "' cannot be opened.");
            }
            var info = new DOC_INFO_1 { pDocName = documentName, pDatatype = "RAW" };
            if (StartDocPrinter(handle, 1, info) == 0 || !StartPagePrinter(handle))
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Printer '" + printerName + "' refused the job.");
        }

        public void Write(byte[] data)
        {
            int written;
            if (!WritePrinter(handle, data, data.Length, out written) || written != data.Length)
                throw new Win32Exception(Marshal.GetLastWin32Error(), "Printer '" + printerName + "' did not take the data.");
        }

        public void Dispose()
        {
            if (handle == IntPtr.Zero)
                return;
            EndPagePrinter(handle);
            EndDocPrinter(handle);
            ClosePrinter(handle);
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// The bytes a label's text is sent to the printer as: the system's ANSI code page.
        /// </summary>
        public static byte[] GetByteAray(string text)
        {
            return Encoding.Default.GetBytes(text);
        }

        public static void WriteLabel(string printerName, string text)
        {
            using (var printer = new RawPrinter(printerName))
            {
                printer.Open("Server print");
                printer.Write(GetByteAray(text));
            }
        }

        /// <summary>
        /// Prints a rendered label (its printer language's bytes) as one job under the label's name.
        /// </summary>
        public static void WriteData(string printerName, string labelName, byte[] data)
        {
            using (var printer = new RawPrinter(printerName))
            {
                printer.Open(labelName);
                printer.Write(data);
            }
        }

        /// <summary>
        /// The text of a text label template with the session's values: the model's session fills the template's
        /// {expressions} (ActionSession.ProcessTemplate, whose error text the callers compare with; the client parses
        /// it into 154's blocks, which the server does not build). The callers read the block as its text.
        /// </summary>
        public static TextBlock GetLabelTextBlock(string template, ActionSession scope)
        {
            return new LabelTextBlock(scope.ProcessTemplate(template));
        }

        private class LabelTextBlock : TextBlock
        {
            private readonly string text;

            public LabelTextBlock(string text)
                : base(TextBlockType.Text)
            {
                this.text = text;
            }

            public override string DisplayedText
            {
                get { return text; }
            }
        }
    }
}
