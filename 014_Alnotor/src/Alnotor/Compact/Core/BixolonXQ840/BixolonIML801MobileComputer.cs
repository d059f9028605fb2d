/*
 * Adapts an Android handheld with a built-in Bixolon label printer to the app's mobile-computer
 * model. The constructor hooks two static events, PrinterFactory.OnBuiltInPrinterSelected and
 * PrintLabelAction.OnBuiltInPrinterPrint. It also creates the shared printer object and requests
 * USB permission for the first matching printer device. Label jobs arrive through OnPrint, which
 * resolves a template and then either renders an XML template to bytes on a background task or
 * converts a text label to bytes. Both paths end in Print, which connects, sends the copies and
 * then disconnects. The printer, USB device, manager, context and Connected flag are static, so
 * all instances share them and the newest constructor call replaces them.
 */
using Alnotor.Warehouse.Compact;
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Com.Bixolon.Labelprinter;
using Alnotor.CompactForms;
using Alnotor.Printing._Package;
using Alnotor.Printing;
using Alnotor.Printing.Labels;
using Alnotor.Warehouse;
using System.Threading.Tasks;
using System.Threading;
using Alnotor.Compact.Hardware.Tools;
using Android.Hardware.Usb;
using System.Collections.Generic;
using System.IO;

namespace Alnotor.Compact.Core.BixolonXQ840
{
    public class BixolonIML801MobileComputer : AndroidMobileComputer
    {
        /// <summary>
        /// Static, set by each constructor and read by GetPermisions, so the context of the most
        /// recently built instance is the one used.
        /// </summary>
        private static Context _context;

        /// <summary>
        /// Action string of the broadcast PendingIntent passed to UsbManager.RequestPermission in
        /// GetPermisions.
        /// </summary>
        private const string ACTION_USB_PERMISSION = "com.android.example.USB_PERMISSION";
        /// <summary>
        /// Chosen by GetPermisions and passed to Printer.Connect in OnPrint; it stays null when no
        /// interface matched.
        /// </summary>
        private static UsbDevice device;
        private static UsbManager usbManager;

        /// <summary>
        /// Shared by all instances; replaced in every constructor and disposed in Dispose.
        /// </summary>
        public static BixolonLabelPrinter Printer;
        /// <summary>
        /// In this class it is only ever set to false, after Print or Dispose disconnects the
        /// printer.
        /// </summary>
        public static bool Connected;

        private BarcodeScanner scanner;
        public override BarcodeScanner Scanner
        {
            // Lazily creates and caches a NullScanner, so the getter never returns null.
            get { return scanner ?? (scanner = new NullScanner()); }
        }

        /// <summary>
        /// Binds the printer's Handler to the main looper.
        /// </summary>
        public BixolonIML801MobileComputer(Context ctx)
            : this(ctx, Looper.MainLooper)
        {
        }
        public BixolonIML801MobileComputer(Context context, Looper looper)
        {
            _context = context;

            // Removing before adding keeps this instance's handler attached at most once to each
            // static event.
            PrinterFactory.OnBuiltInPrinterSelected -= GetBixolonPrinterBase;
            PrinterFactory.OnBuiltInPrinterSelected += GetBixolonPrinterBase;
            PrintLabelAction.OnBuiltInPrinterPrint -= OnPrint;
            PrintLabelAction.OnBuiltInPrinterPrint += OnPrint;

            // A new printer object is created even if an earlier instance left one, replacing the
            // shared static.
            Printer = new BixolonLabelPrinter(context, new Handler(looper), looper);
            // The returned flag is not used, so the device field may still be null after
            // construction.
            GetPermisions();
        }

        public override void Dispose()
        {
            PrinterFactory.OnBuiltInPrinterSelected -= GetBixolonPrinterBase;
            PrintLabelAction.OnBuiltInPrinterPrint -= OnPrint;

            // Status read, buffer clear and disconnect run before Dispose, the same teardown order
            // Print uses after its copies.
            Printer.GetStatus(true);
            Printer.ClearBuffer();
            Printer.Disconnect();
            Connected = false;
            Printer.Dispose();
            base.Dispose();
        }

        protected override string GetManufacturer()
        {
            return "BIXOLON";
        }

        protected override string GetModelAndCode()
        {
            // Example: serial "ab12 cd" skips the fallback and returns "XQ840-AB12CD" after
            // prefixing, space removal and upper-casing; a null or empty serial gives "XQ840-".
            var serial = Build.Serial;
            if (!string.IsNullOrEmpty(serial))
                if (serial.ToUpper().IndexOf("0123456789ABCDEF") > -1 || serial == "0000000000" || serial == "0000000000000000" ||
                    serial.IndexOf("unknown", StringComparison.CurrentCultureIgnoreCase) > -1)
                {
                    var s = string.Empty;
                    try
                    {
                        // Falls back first to the telephone ID, then to the Wi-Fi MAC; each
                        // failure is logged and leaves s empty for the next step.
                        s = GetTelephoneId();
                    }
                    catch (System.Exception e)
                    {
                        Log.Write("GetTelephoneId: ", e);
                    }
                    if (string.IsNullOrWhiteSpace(s))
                    {
                        try
                        {
                            s = GetWiFiMac();
                        }
                        catch (System.Exception e)
                        {
                            Log.Write("GetWiFiMac: ", e);
                        }
                    }
                    // If neither worked, the serial is wrapped instead, e.g. "unknown" ends as
                    // "XQ840-ERROR[UNKNOWN]".
                    if (string.IsNullOrWhiteSpace(s))
                        s = "Error[" + serial + "]";
                    s = "XQ840-" + s;
                    s = s.Trim();
                    s = s.Trim('\0');
                    s = s.Replace(" ", string.Empty);
                    return s.ToUpper();
                }
            return ("XQ840-" + serial).Trim().Trim('\0').Replace(" ", string.Empty).ToUpper();
        }

        /// <summary>
        /// Supplied to PrinterFactory as the built-in printer; the returned object is a thin
        /// wrapper around this instance.
        /// </summary>
        public PrinterBase GetBixolonPrinterBase()
        {
            return new BixolonIML801PrinterBase(this);
        }
        /// <summary>
        /// Handles a print request raised by PrintLabelAction. It reconnects through the stored USB
        /// device if needed, loads the template for a fixed printer and mode name, and returns
        /// false only when the template check fails or when the text path's Print fails.
        /// </summary>
        private bool OnPrint(string labelName, int copiesCount, IPrintAction printAction)
        {
            if (!Printer.IsConnected)
            {
                Printer.Connect(device);
                Printer.InitializePrinter();
            }
            // The printer name and the mode passed to the template lookup are the same fixed
            // string.
            var printer = "Bixolon XQ840"; var mode = "Bixolon XQ840";
            var labelTemplate = LabelTemplate.GetTemplate(labelName, printer, mode);
            var printerBase = new BixolonIML801PrinterBase(this);
            if (!PrinterBase.CheckLabelTemplate(labelTemplate, mode, labelName, printerBase, printAction))
                return false;

            printAction.CheckPrint();
            if (labelTemplate.IsXML)
            {
                string[] keys;
                object[] values;
                printAction.GetKeysValues(out keys, out values, false);
                var printLabelSettings = PrinterBase.GetPrintLabelSettings(mode, printAction, copiesCount);
                // XML templates are rendered with the ZPL language type whatever
                // GetPrintLabelSettings chose.
                printLabelSettings.LanguageType = PrinterLanguageType.ZPL;
                // PrintLbl only queues the work, so true is returned before rendering or sending
                // finishes, and errors raised there never reach this caller.
                PrintLbl(printerBase, labelTemplate, printLabelSettings, keys, values);
                return true;
            }
            else
            {
                // Non-XML templates are filled in as text, converted to bytes, and sent through
                // Print with the requested copy count.
                var labelBody = printAction.GetLabel(labelTemplate);
                var buffer = ConvertToWin1251(labelBody);
                return Print(buffer, copiesCount);
            }
        }

        private void PrintLbl(PrinterBase printer, LabelTemplate labelTemplate, PrintLabelSettings printLabelSettings, string[] keys,
            object[] values)
        {
            // Renders the page into an in-memory stream on a pool thread, then sends those bytes
            // through Print with a copy count of one.
            Task.Run(() =>
            {
                {
                    using (var stream = new MemoryStream())
                    {
                        var designPage = printer.CheckPageAutoResize(labelTemplate, printLabelSettings);
                        var imgPrintingGraphics = PrintLBL.CreateImgPrintingGraphics(designPage, printLabelSettings);
                        PrintLBL.Print(stream, designPage, keys, values, imgPrintingGraphics);
                        Print(stream.ToArray(), 1);
                        return;
                    }
                }
            });

        }

        private byte[] ConvertToWin1251(string content)
        {
            // Writes content through the stream's WriteLine extension with a fresh StreamingState;
            // the bytes returned are whatever encoding that extension applies.
            StreamingState streamingState = new StreamingState();
            using (MemoryStream stream = new MemoryStream())
            {
                stream.WriteLine(content, streamingState);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Sends labelBody copiesCount times and, on success, ends with the printer disconnected,
        /// so the next call has to connect again; with zero copies it goes straight to the
        /// disconnect and returns true.
        /// </summary>
        public bool Print(byte[] labelBody, int copiesCount)
        {
            if (!Printer.IsConnected)
            {
                if (!TryToConnectPrinter())
                    return false;
                // Polls IsConnected up to 20 times with 200 ms pauses, about 4 seconds, before
                // giving up.
                int i = 0;
                while (!Printer.IsConnected)
                {
                    if (!TryToConnectPrinter())
                        return false;
                    Thread.Sleep(200);
                    i++;
                    if (i == 20)
                        break;
                }

                // The failure is logged and shown as an error balloon through FormStack.
                if (!Printer.IsConnected)
                {
                    Log.Write(LR.GetLog("Printer connecting faillure."), Log.LogType.App);
                    FormStack.InvokeIfNeeded(() => Baloon.ShowErrorAnyway(LR.Get("Failed to connect to printer")), false);
                    return false;
                }
            }

            // Each copy clears the buffer, checks status, sends, checks again and pauses 200 ms;
            // any failed step returns false before the disconnect below.
            for (int i = 0; i < copiesCount; i++)
            {
                Printer.ClearBuffer();
                if (!CheckPrinterStatus())
                    return false;
                if (!PrintLabel(labelBody))
                    return false;
                if (!CheckPrinterStatus())
                    return false;
                Thread.Sleep(200);
            }
            Printer.GetStatus(true);
            Printer.ClearBuffer();
            Printer.Disconnect();
            Connected = false;
            return true;
        }

        /// <summary>
        /// Sends raw bytes straight to the printer; failures are logged and not rethrown, and
        /// the result tells the caller whether the bytes were sent.
        /// </summary>
        public static bool PrintLabel(byte[] content)
        {
            try
            {
                Printer.ExecuteDirectIo(content, false, 0);
            }
            catch (System.Exception e)
            {
                Log.Write(LR.GetLog("Print faillure"), e, Log.LogType.App);
                return false;
            }
            return true;
        }


        protected bool CheckPrinterStatus()
        {
            return true;
        }

        public bool TryToConnectPrinter()
        {
            return true;
        }

        /// <summary>
        /// Scans the USB device list for the first device with an interface whose class, subclass
        /// and protocol pass the test below. It stores that device in the static field, requests
        /// permission for it and returns whether one was found.
        /// </summary>
        private bool GetPermisions()
        {
            bool result = false;
            usbManager = (UsbManager)_context.GetSystemService(Context.UsbService);
            ICollection<UsbDevice> devices = usbManager.DeviceList.Values;

            // UpdateCurrent reuses any pending intent already registered for the same action, and
            // Immutable keeps receivers from changing it.
            var mPermissionIntent =
                PendingIntent.GetBroadcast(_context, 0, new Intent(ACTION_USB_PERMISSION), PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

            device = null;

            foreach (UsbDevice d in devices)
            {
                if (d is UsbDevice)
                {
                    for (int i = 0; i < d.InterfaceCount; i++)
                    {
                        UsbInterface _interface = d.GetInterface(i);
                        if (_interface.InterfaceClass == UsbClass.Printer &&
                            _interface.InterfaceSubclass == UsbClass.Audio &&
                            _interface.InterfaceProtocol == 2)
                        {
                            device = d;
                            // This break only leaves the interface loop; the null check below
                            // leaves the device loop.
                            break;
                        }
                    }
                }

                if (device != null)
                {
                    break;
                }
            }

            if (device != null)
            {
                usbManager.RequestPermission(device, mPermissionIntent);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Wrapper handed to the printing framework. It reports a fixed name, model and URL and
        /// accepts any URL, and its Print only calls TryToConnectPrinter; label bytes are sent
        /// through OnPrint instead.
        /// </summary>
        private sealed class BixolonIML801PrinterBase : PrinterBase
        {
            private readonly BixolonIML801MobileComputer _mobileComputer;

            public BixolonIML801PrinterBase(BixolonIML801MobileComputer mobileComputer)
            {
                _mobileComputer = mobileComputer;
            }

            public override void Print(string labelBody)
            {
                _mobileComputer.TryToConnectPrinter();
            }

            public override object GetBuiltInView()
            {
                return this;
            }

            public override string Name
            {
                get { return "Bixolon XQ840"; }
            }

            public override string PrinterModel
            {
                get { return "Bixolon XQ840"; }
            }

            public override void Close()
            {
            }

            public override string Url
            {
                get { return "usb://BixolonXQ840"; }
            }

            public override bool CompareUrl(string url)
            {
                return true;
            }

            public override Stream Connect()
            {
                // No stream is offered, so callers always get null.
                return null;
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
}
