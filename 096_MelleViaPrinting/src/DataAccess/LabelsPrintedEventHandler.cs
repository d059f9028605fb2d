/*
 * Declares two parameterless void delegates; only LabelsPrintedEventHandler is hidden from COM.
 */
using System.Runtime.InteropServices;

namespace MelleVia.Printing.DataAccess
{
    public delegate void LabelsPrinted();

    [ComVisible(false)]
    public delegate void LabelsPrintedEventHandler();
}
