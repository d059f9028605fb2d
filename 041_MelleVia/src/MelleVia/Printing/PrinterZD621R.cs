using System.Runtime.InteropServices;

namespace MelleVia.Printing
{
    /// <summary>
    /// Zebra ZD621R Printer object
    /// </summary>
    [ComVisible(false)]
    public class PrinterZD621R : PrinterZD500
    {
        /// <summary>
        /// Gets the ModelId of the controlled printer (identifier of its printer-specific command language)
        /// </summary>
        public override string ModelId
        {
            // Returns a fixed model id; everything else, including the command handling, is
            // inherited unchanged from PrinterZD500.
            get { return "ZD621R"; }
        }

        /// <summary>
        /// Instantiate the driver object for a specified printer
        /// </summary>
        /// <param name="name">Printer name</param>
        public PrinterZD621R(string name) : base(name)
        {
        }
    }
}
