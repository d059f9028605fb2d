/*
 * Represents the built-in label printer of the XQ840 device as a printer entry that can be
 * selected like the others. Its name, model and URL are fixed, any URL matches it, and most
 * lifecycle members do nothing.
 */
using System.IO;
using Alnotor.Printing.PrintActions.Database;
using Com.Bixolon.Labelprinter;

namespace Alnotor.Compact.Core.BixolonXQ840
{

    public class BixolonPrinterBase : Printing.PrinterBase
    {
        /// <summary>
        /// Чтобы можно было принтера выбирать
        /// </summary>
        public override object GetBuiltInView()
        {
            return this;
        }
        public override string Name => "Bixolon XQ840";
 
        public override string PrinterModel => "Bixolon XQ840";


        public override void Close()
        {

        }
        /// <summary>
        /// Всегда что-то подходящее, т.к. встроенный принтер
        /// </summary>
        public override string Url => "usb://BixolonXQ840";
        /// <summary>
        /// Всегда будем ориентироваться только на имя
        /// </summary>
        public override bool CompareUrl(string url)
        {
            return true;
        }

        public override Stream Connect()
        {
            // No stream is returned; label data is sent by BixolonXQ840MobileComputer rather than
            // through this object.
            return null;
        }

        public override void Print(string labelBody)
        {
            // Print only starts the USB connection attempt in BixolonXQ840MobileComputer;
            // labelBody is not sent from here.
            BixolonXQ840MobileComputer.TryToConnectPrinter();
        }
        public override void Dispose()
        {

        }

        public override void PrepareBeforePrinting()
        {

        }

        public override void SetPrinterModel(string model)
        {

        }
    }
}
