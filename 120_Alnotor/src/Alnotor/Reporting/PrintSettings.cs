/*
 * Static helpers for choosing printers and print tickets, all backed by one shared
 * LocalPrintServer. The media-size properties and RequestPrintTicket read the default queue and
 * fall back to empty lists or a PrintDialog. SelectPrintQueue shows the WPF dialog and, in one
 * case, re-reads the ticket through the driver's own properties dialog: EditPrinterSettings drives
 * winspool's DocumentProperties on a DEVMODE buffer, and GetTiket turns the resulting DEVMODE
 * bytes into a PrintTicket by reflecting into internal System.Printing members.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Printing;
using Alnotor.IoC;
using Alnotor.ZalvaVik.Printing;

namespace Alnotor.Reporting
{
    public class PrintSettings
    {
        /// <summary>
        /// This is created once, when the class is first used, and is shared by every member;
        /// PrintServer and DefaultPrintQueue expose it.
        /// </summary>
        private static LocalPrintServer printServer = new LocalPrintServer();

        /// <summary>
        /// These are fMode flags for DocumentProperties. DM_PROMPT shows the driver dialog,
        /// DM_OUT_BUFFER writes the result to the output pointer and DM_IN_BUFFER merges the input
        /// DEVMODE first. A mode of 0 asks only for the needed buffer size.
        /// </summary>
        const int DM_PROMPT = 4;
        const int DM_OUT_BUFFER = 2;
        const int DM_IN_BUFFER = 8;

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "DocumentPropertiesW", SetLastError = true, ExactSpelling = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern int DocumentProperties(IntPtr hwnd, IntPtr hPrinter, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string pDeviceName,
                                                    IntPtr pDevModeOutput, IntPtr pDevModeInput, int fMode);

        [System.Runtime.InteropServices.DllImport("winspool.drv", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
        SetLastError = true,  CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        private static extern bool OpenPrinter(string pPrinterName, ref IntPtr phPrinter, int pDefault);

        [System.Runtime.InteropServices.DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        public static LocalPrintServer PrintServer { get { return printServer; } }

        public static PrintQueue DefaultPrintQueue { get { return printServer.DefaultPrintQueue; } }

        /// <summary>
        /// Returns an empty array, never null, when there is no default queue or when reading its
        /// capabilities throws; the exception is logged.
        /// </summary>
        public static IEnumerable<PageMediaSize> DefaultMediaSizes
        {
            get
            {
                try
                {
                    if (printServer.DefaultPrintQueue == null)
                        return new PageMediaSize[] { };
                    return printServer.DefaultPrintQueue.GetPrintCapabilities().PageMediaSizeCapability;
                }
                catch (Exception ex)
                {
                    Log.Write(ex);
                    return new PageMediaSize[] { };
                }
            }
        }

        public static IEnumerable<PageMediaSizeItem> DefaultMediaSizeItems { get { return DefaultMediaSizes.Select(i => new PageMediaSizeItem(i)); } }

        /// <summary>
        /// Builds a mixed list for display. It starts with the default queue's sizes as
        /// PageMediaSizeItem. Then, for each local queue, it adds the PrintQueue itself followed by
        /// its sizes, or the Exception if that queue's capabilities could not be read. For example,
        /// one failing printer gives [default sizes…, queue, exception].
        /// </summary>
        public static IEnumerable<Object> AllMediaSizeItems
        {
            get
            {
                var items = new List<Object>();
                try
                {
                    items.AddRange(DefaultMediaSizes.Select(i => new PageMediaSizeItem(i)).ToList<Object>());
                    foreach (var queue in PrintServer.GetPrintQueues())
                    {
                        items.Add(queue);
                        try
                        {
                            items.AddRange(queue.GetPrintCapabilities().PageMediaSizeCapability.Select(i => new PageMediaSizeItem(i)).ToList<Object>());
                        }
                        catch (Exception x)
                        {
                            items.Add(x);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any other failure is shown in a message box with its stack trace and the
                    // message and trace of every inner exception; the items gathered so far are
                    // still returned.
                    var msg = e.Message;
                    if (e.StackTrace != null && e.StackTrace != "")
                    {
                        msg += "\r\n\t\t Stack trace: "
                            + e.StackTrace;
                    }
                    for (Exception inner = e.InnerException;
                        inner != null; inner = inner.InnerException)
                    {
                        msg += "\r\n inner : " + inner.Message
                            + inner.StackTrace;
                    }
                    System.Windows.MessageBox.Show(msg);
                }
                return items;
            }
        }

        /// <summary>
        /// Fallback order: first the default queue's default ticket; then, when exactly one queue
        /// exists, that queue's default ticket; otherwise the user picks one through
        /// SelectPrintTicket, which returns null if the dialog is cancelled.
        /// </summary>
        public static PrintTicket RequestPrintTicket()
        {
            if (DefaultPrintQueue != null && DefaultPrintQueue.DefaultPrintTicket != null)
                return DefaultPrintQueue.DefaultPrintTicket;
            if (PrintServer.GetPrintQueues().Count() == 1 && PrintServer.GetPrintQueues().First().DefaultPrintTicket != null)
                return PrintServer.GetPrintQueues().First().DefaultPrintTicket;
            return SelectPrintTicket();
        }

        public static PrintTicket SelectPrintTicket()
        {
            var pdlg = new PrintDialog();
            if (pdlg.ShowDialog() == true)
                return pdlg.PrintTicket;
            return null;
        }

        private static bool ComparePageResolution(PrintTicket pt1, PrintTicket pt2)
        {
            var pr1 = pt1.PageResolution;
            var pr2 = pt2.PageResolution;
            return pr1.X == pr2.X && pr1.Y == pr2.Y;

        }

        /// <summary>
        /// True only when pt is non-null and the media width, height and name, media type,
        /// orientation, output quality and copy count all match; pdpt must be non-null.
        /// </summary>
        private static bool ComparePrintTicket(PrintTicket pt, PrintTicket pdpt)
        {
            if (pt != null && pt.PageMediaSize.Width == pdpt.PageMediaSize.Width && pt.PageMediaSize.Height == pdpt.PageMediaSize.Height
                && pt.PageMediaType == pdpt.PageMediaType && pt.PageOrientation == pdpt.PageOrientation
                && pt.PageMediaSize.PageMediaSizeName == pdpt.PageMediaSize.PageMediaSizeName
                && pt.OutputQuality == pdpt.OutputQuality && pt.CopyCount == pdpt.CopyCount)
                return true;
            return false;
        }

        public static PrintQueue SelectPrintQueue()
        {
            var pdlg = new PrintDialog();
            // The starting ticket and queue are taken before the dialog is shown, so the user's
            // choice can be compared with what they started from; a cancelled dialog returns null.
            var oldPrintTicket = pdlg.PrintTicket?.Clone();
            string oldPrintQueue = pdlg.PrintQueue?.FullName;
            var ph = pdlg.PrintableAreaHeight;
            var pw = pdlg.PrintableAreaWidth;
            if (pdlg.ShowDialog() == true)
            {
                var queue = pdlg.PrintQueue;
                PrintTicket printTicket = pdlg.PrintTicket;
                // This handles the case where the user switched printers but the ticket still
                // matches the starting one and also differs from the new queue's own user or
                // default ticket. In that case the ticket is re-read through the driver's
                // properties dialog, and a clone of the final ticket becomes the queue's
                // UserPrintTicket.
                if (oldPrintQueue != queue.FullName && ComparePrintTicket(oldPrintTicket, printTicket))
                    if (!ComparePrintTicket(queue.UserPrintTicket ?? queue.DefaultPrintTicket, printTicket))
                        printTicket = GetPrintTicket(pdlg);
                queue.UserPrintTicket = printTicket.Clone();
                return pdlg.PrintQueue;
            }
            return null;
        }

        /// <summary>
        /// Opens the driver's properties dialog for the chosen queue through WinForms
        /// PrinterSettings. On OK, the edited DEVMODE is converted to a PrintTicket; on cancel, the
        /// queue's user ticket is returned, or its default ticket if there is none.
        /// </summary>
        private static PrintTicket GetPrintTicket(PrintDialog pd)
        {
            var pq = pd.PrintQueue;
            var pt = pd.PrintTicket;
            var ps = new System.Drawing.Printing.PrinterSettings();
            ps.PrinterName = pq.FullName;
            if (PrintSettings.EditPrinterSettings(ps, System.IntPtr.Zero) == System.Windows.Forms.DialogResult.OK)
               return GetTiket(pq, ps.GetDevModeData());
            return pq.UserPrintTicket ?? pq.DefaultPrintTicket;
        }

        /// <summary>
        /// Opens the printer by name and calls DocumentProperties with no buffers and mode 0 to get
        /// the DEVMODE size in bytes. It returns -1 if the printer cannot be opened; otherwise it
        /// closes the handle and returns the call's result.
        /// </summary>
        private static int GetSizeNeeded(System.Drawing.Printing.PrinterSettings printerSettings, IntPtr Handle)
        {
            IntPtr hPrinter = IntPtr.Zero;
            
            if (!OpenPrinter(printerSettings.PrinterName, ref hPrinter, 0))
            {
                return -1;
            }
            int sizeNeeded = PrintSettings.DocumentProperties(Handle, hPrinter, printerSettings.PrinterName, IntPtr.Zero, IntPtr.Zero, 0);
            ClosePrinter(hPrinter);
            return sizeNeeded;
        }

        /// <summary>
        /// Shows the driver's settings dialog, owned by Handle, starting from the current DEVMODE
        /// of printerSettings. On OK, the edited DEVMODE is copied into printerSettings and its
        /// DefaultPageSettings through SetHdevmode, which copies the data, and OK is returned;
        /// otherwise the result is Cancel and the settings are unchanged.
        /// </summary>
        public static System.Windows.Forms.DialogResult EditPrinterSettings(System.Drawing.Printing.PrinterSettings printerSettings, IntPtr Handle)
        {

            System.Windows.Forms.DialogResult Result = System.Windows.Forms.DialogResult.Cancel;

            // GetHdevmode allocates a global DEVMODE handle that the caller owns; it is locked
            // here to get a pointer, then unlocked and freed at the end.
            IntPtr hDevMode = printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);

            IntPtr pDevMode = Alnotor.ZalvaVik.Printing.NativeMethods.GlobalLock(hDevMode);

            int sizeNeeded = GetSizeNeeded(printerSettings, Handle);

            if (sizeNeeded < 0)
                sizeNeeded = DocumentProperties(Handle, IntPtr.Zero, printerSettings.PrinterName, pDevMode, pDevMode, 0);

            IntPtr hDevModeNew = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeNeeded);

            // This reads pDevMode, shows the dialog and writes the edited DEVMODE into
            // hDevModeNew; a return value of 1 (IDOK) means the user accepted.
            long sizeNew = DocumentProperties(Handle, IntPtr.Zero, printerSettings.PrinterName, hDevModeNew, pDevMode, DM_IN_BUFFER | DM_OUT_BUFFER | DM_PROMPT);

            if (sizeNew == 1)
            {
                Result = System.Windows.Forms.DialogResult.OK;

                printerSettings.SetHdevmode(hDevModeNew);

                printerSettings.DefaultPageSettings.SetHdevmode(hDevModeNew);
            }

            Alnotor.ZalvaVik.Printing.NativeMethods.GlobalUnlock(hDevMode);

            Alnotor.ZalvaVik.Printing.NativeMethods.GlobalFree(hDevMode);

            System.Runtime.InteropServices.Marshal.FreeHGlobal(hDevModeNew);

            return Result;
        }


        /// <summary>
        /// Reads a member by name through reflection, ignoring case; it may be a property or a
        /// field, public or non-public. If that yields null, it tries again with an exact-name
        /// instance field lookup.
        /// </summary>
        private static object GetProperty(object obj, string PropertyName)
        {
            var res = obj.GetType().InvokeMember
              (
                PropertyName,
                System.Reflection.BindingFlags.GetProperty |
                System.Reflection.BindingFlags.GetField |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.IgnoreCase |
                System.Reflection.BindingFlags.FlattenHierarchy,
                null, obj, null
               );

            if (res == null)
            {
                var fi = obj.GetType().GetFields(
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic |
                    System.Reflection.BindingFlags.Public
                    ).Where(o => o.Name == PropertyName).FirstOrDefault();
                if (fi != default(System.Reflection.FieldInfo))
                {
                    return fi.GetValue(obj);
                }
            }
            return res;
        }

        private static object CallMethod(object obj, string MethodName, params Object[] args)
        {
            var res = obj.GetType().InvokeMember(
                MethodName,
                System.Reflection.BindingFlags.InvokeMethod |
                System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.IgnoreCase |
                System.Reflection.BindingFlags.FlattenHierarchy,
                null, obj, args
               );
            return res;
        }

        /// <summary>
        /// Converts raw DEVMODE bytes to a PrintTicket with the PrintTicketManager type from the
        /// System.Printing assembly. It reuses the queue's own printTicketManager member when that
        /// is set, and otherwise creates one for the queue's name and client schema version.
        /// </summary>
        private static PrintTicket GetTiket(PrintQueue pq, byte[] devMode)
        {
            var types = typeof(PrintTicket).Assembly;
            var ptm = GetProperty(pq, "printTicketManager");
            if (ptm == null)
                ptm = Activator.CreateInstance(types.GetType("System.Printing.PrintTicketManager"),
                    new object[] { pq.FullName, pq.ClientPrintSchemaVersion });
            var tiket = (PrintTicket)CallMethod(ptm, "ConvertDevModeToPrintTicket", new object[] { devMode });
            return tiket;
        }
    }
}
