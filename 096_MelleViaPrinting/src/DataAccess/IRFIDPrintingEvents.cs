/*
 * Declares the dispatch-only COM event interface whose single LabelsPrinted notification carries
 * DispId 46201.
 */
using System.Runtime.InteropServices;

namespace MelleVia.Printing.DataAccess
{
    [ComVisible(true), Guid("F8F4370D-3C16-47b8-9BB9-DE49314ED94B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRFIDPrintingEvents
    {
        [DispId(46201)]
        void LabelsPrinted();
    }
}
