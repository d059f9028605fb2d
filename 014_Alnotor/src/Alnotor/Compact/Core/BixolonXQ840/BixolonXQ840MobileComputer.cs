/*
 * Drives the built-in USB label printer of an XQ840 device through one BixolonLabelPrinter held in
 * static fields. The constructor starts a HandlerThread, waits for its handler, builds the printer
 * with it, starts a USB connection attempt, and subscribes to the built-in printer events.
 * Connecting is asynchronous: TryToConnectPrinter finds the device, registers a UsbReceiver and
 * requests permission, and the receiver connects when the permission broadcast arrives. Print
 * waits for that connection and checks printer status around each copy. Status replies come back
 * through the handler thread to DispatchMessage, which sets GetStatusEvent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Hardware.Usb;
using Android.OS;
using Android.Widget;
using Alnotor.CompactForms;
using Alnotor.Compact.Hardware;
using Alnotor.Printing;
using Alnotor.Printing.Labels;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Com.Bixolon.Labelprinter;
namespace Alnotor.Compact.Core.BixolonXQ840
{
    public class BixolonXQ840MobileComputer : AndroidMobileComputer
    {
        /// <summary>
        /// This action is used both in the permission PendingIntent and in the receiver's filter,
        /// so the permission reply reaches UsbReceiver.
        /// </summary>
        private const string ACTION_USB_PERMISSION = "com.android.example.USB_PERMISSION";
        /// <summary>
        /// Какое-то магическое число. Время ожидания состояния (сколько мс ждать)
        /// </summary>
        private const int GETTING_STATUS_TIMEOUT = 5000;
        /// <summary>
        /// The outer constructor blocks on BixolonThreadReady until OnLooperPrepared has created
        /// Handler, so Handler is null before that signal.
        /// </summary>
        public class BixolonHandlerThread : HandlerThread
        {
            readonly Context _context;
            public BixolonXQ840Handler Handler;
            public BixolonHandlerThread(string name, Context context) : base(name)
            {
                _context = context;
            }

            protected override void OnLooperPrepared()
            {
                Handler = new BixolonXQ840Handler(Looper.MyLooper(), _context);
                BixolonThreadReady.Set();
                Looper.Loop();
            }
        }
        public class BixolonXQ840Handler : Handler
        {
            private Context _context;
            public BixolonXQ840Handler(Looper looper, Context context) : base(looper)
            {
                _context = context;
            }
            /// <summary>
            /// Runs on the handler thread's looper. What 1 only logs the state in Arg1, What 2 goes
            /// to DispatchMessage, and What 10 with a null Obj shows a short toast; other values
            /// are ignored.
            /// </summary>
            public override void HandleMessage(Message msg)
            {
                switch (msg.What)
                {
                    case 1:
                        switch (msg.Arg1)
                        {
                            case 2:
                                Log.Write(LR.GetLog("STATE CONNECTED"), Log.LogType.Diagnostic);
                                break;
                            case 1:
                                Log.Write(LR.GetLog("STATE CONNECTING"), Log.LogType.Diagnostic);
                                break;
                            case 0:
                                Log.Write(LR.GetLog("STATE NONE"), Log.LogType.Diagnostic);
                                break;
                        }
                        break;
                    case 2:
                        BixolonXQ840MobileComputer.DispatchMessage(msg);
                        break;
                    case 10:
                        if (msg.Obj == null)
                        {
                            Toast.MakeText(_context, "No connected device", ToastLength.Short).Show();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The receiver is declared in the manifest through these attributes and is also registered
        /// at run time by TryToConnectPrinter.
        /// </summary>
        [BroadcastReceiver(Exported = true, Permission = "android.permission.USB_PERMISSION", Enabled = true)]
        [UsesLibrary("android.hardware.usb.host", Required = false)]
        [IntentFilter(new[] { UsbManager.ActionUsbDeviceAttached, UsbManager.ActionUsbDeviceDetached })]
        public class UsbReceiver : BroadcastReceiver
        {
            private BixolonLabelPrinter _printer;
            private UsbDevice _device;

            // The system uses this constructor for the manifest registration; such an instance has
            // no printer, so OnReceive returns at once.
            public UsbReceiver()
            {
            }
            public UsbReceiver(BixolonLabelPrinter printer, UsbDevice device)
            {
                _printer = printer;
                _device = device;
            }
            public override void OnReceive(Context context, Intent intent)
            {
                try
                {
                    // After a successful connection DontReceive stays true, and every broadcast is
                    // ignored until the next TryToConnectPrinter clears it.
                    if (DontReceive || _printer == null)
                    {
                        return;
                    }
                    // The Bluetooth actions that TryToConnectPrinter adds to the filter match none
                    // of the branches below and are ignored.
                    string action = intent.Action;

                    //Устройство подключилось
                    if (UsbManager.ActionUsbDeviceAttached.Equals(action))
                    {
                        _printer?.Connect();
                    }
                    //Устройство было отключено
                    else if (UsbManager.ActionUsbDeviceDetached.Equals(action))
                    {
                        _printer?.Disconnect();
                    }
                    else if (ACTION_USB_PERMISSION.Equals(action))
                    {
                        // Connects to the device found when this receiver was created; the flags
                        // are raised only if the printer reports itself connected afterwards.
                        _printer?.Connect(_device);
                        if (_printer.IsConnected)
                        {
                            DontReceive = true;
                            Connected = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged together with the action and are not rethrown, so a
                    // failure never propagates out of the broadcast handler.
                    Log.Write(LR.GetLog($"Bixolon XQ840 usb receiver OnReceive error. Action: {intent.Action}"), ex, Log.LogType.Error);
                }
            }
        }

        /// <summary>
        /// These static flags are shared by every receiver and instance, and TryToConnectPrinter
        /// resets both to false before each attempt.
        /// </summary>
        public static bool DontReceive = false;
        public static bool Connected = false;
        /// <summary>
        /// Set by DispatchMessage when a status reply arrives. CheckPrinterStatus waits on it
        /// for up to GETTING_STATUS_TIMEOUT ms.
        /// </summary>
        public static ManualResetEvent GetStatusEvent = new ManualResetEvent(false);

        /// <summary>
        /// Контекст приложения, полученный в конструкторе и передаваемый далее в BixolonXQ840Handler
        /// </summary>
        private static Context _context;
        private static UsbReceiver _receiver;
        private BixolonXQ840Handler _handler;

        static UsbDevice device = null;
        static UsbManager usbManager;
        public static ManualResetEvent BixolonThreadReady = new ManualResetEvent(false);

        /// <summary>
        /// Null means no status reply has arrived yet; CheckPrinterStatus clears it before each
        /// request, and DispatchMessage fills it.
        /// </summary>
        static BixolonPrinterStatus BixolonPrinterStatus;

        /// <summary>
        /// Created in the constructor and used by every connection, print and status call.
        /// </summary>
        public static BixolonLabelPrinter Printer;

        BarcodeScanner scanner;
        public override BarcodeScanner Scanner
        {
            get
            {
                // Always a NullScanner, created on first access.
                return scanner ?? (scanner = new NullScanner());
            }
        }
        private ManualResetEvent me = new ManualResetEvent(false);

        public BixolonXQ840MobileComputer(Context context, Looper looper)
        {
            _context = context;
            BixolonHandlerThread thread = new BixolonHandlerThread("Bixolon handler", context);
            // The thread is started through FormStack.Invoke, then the constructor waits on
            // BixolonThreadReady. The Reset afterwards makes a later construction wait on this
            // static event again instead of passing straight through.
            FormStack.Invoke(thread.Start, false);

            BixolonThreadReady.WaitOne(); // Wait until Thread Started
            BixolonThreadReady.Reset();
            BixolonXQ840Handler handler = thread.Handler;

            // The printer is given the handler from the new thread, so its messages, including
            // status replies, are handled on that thread.
            Printer = new BixolonLabelPrinter(_context, handler, looper);
            Printer.SetCharacterSet(0, 16);

            TryToConnectPrinter();
            // The receiver built inside TryToConnectPrinter keeps its own reference to the device,
            // so clearing the static field does not affect the pending permission reply.
            device = null;

            // Removing the handler before adding it keeps this instance from being subscribed
            // twice to each event.
            PrinterFactory.OnBuiltInPrinterSelected -= GetBixolonPrinterBase;
            PrinterFactory.OnBuiltInPrinterSelected += GetBixolonPrinterBase;

            PrintLabelAction.OnBuiltInPrinterPrint -= OnPrint;
            PrintLabelAction.OnBuiltInPrinterPrint += OnPrint;
        }

        protected override string GetManufacturer()
        {
            return "BIXOLON";
        }

        protected override string GetModelAndCode()
        {
            string deviceSerialNumber = Android.OS.Build.Serial;
            if (!string.IsNullOrEmpty(deviceSerialNumber))
            {
                // A serial that contains "0123456789ABCDEF", is all zeros at one of these two
                // lengths, or contains "unknown" is replaced in turn by the telephone id, the
                // Wi-Fi MAC, or "Error[serial]". For example, serial "unknown" with an empty
                // telephone id and Wi-Fi MAC "aa:bb" gives "XQ840-AA:BB".
                if ((deviceSerialNumber.ToUpper().IndexOf("0123456789ABCDEF") > -1) || (deviceSerialNumber == "0000000000") || (deviceSerialNumber == "0000000000000000") || (deviceSerialNumber.IndexOf("unknown", StringComparison.CurrentCultureIgnoreCase) > -1))
                {
                    string identity = "";
                    try
                    {
                        identity = GetTelephoneId();
                    }
                    catch (Exception ex1)
                    {
                        Log.Write("GetTelephoneId: ", ex1);
                    }

                    if (string.IsNullOrWhiteSpace(identity))
                    {
                        try
                        {
                            identity = GetWiFiMac();
                        }
                        catch (Exception ex1)
                        {
                            Log.Write("GetWiFiMac: ", ex1);
                        }
                    }

                    if (string.IsNullOrWhiteSpace(identity))
                    {
                        identity = "Error[" + deviceSerialNumber + "]";
                    }

                    identity = "XQ840-" + identity;
                    identity = identity.Trim();
                    // Trim() leaves NUL characters in place because they are not whitespace, so
                    // they are stripped separately.
                    identity = identity.Trim('\0');
                    identity = identity.Replace(" ", "");
                    return identity.ToUpper();
                }
            }
            // A normal serial, or an empty one, is used directly; for example, serial "ab 12"
            // becomes "XQ840-AB12".
            return ("XQ840-" + deviceSerialNumber).Trim().Trim('\0').Replace(" ", "").ToUpper();
        }

        private static void DispatchMessage(Message msg)
        {
            switch (msg.Arg1)
            {

                case 2:
                    // Only Arg1 2 is handled, and only the first status byte is examined. Each of
                    // the six checked bits adds one line, while bits 0x02 and 0x01 add nothing.
                    // For example, 0xC0 gives "Paper empty." and "Cover open." with an error
                    // status, and 0x00 gives a non-error status.
                    byte[] status = (byte[])msg.Obj;
                    StringBuilder printerStatusString = new StringBuilder();
                    if ((status[0] & 0x80) == 0x80)
                    {
                        printerStatusString.AppendLine(LR.Get("Paper empty."));
                    }
                    if ((status[0] & 0x40) == 0x40)
                    {
                        printerStatusString.AppendLine(LR.Get("Cover open."));
                    }
                    if ((status[0] & 0x20) == 0x20)
                    {
                        printerStatusString.AppendLine(LR.Get("Cutter jammed."));
                    }
                    if ((status[0] & 0x10) == 0x10)
                    {
                        printerStatusString.AppendLine(LR.Get("TPH (thermal head) overheat."));
                    }
                    if ((status[0] & 0x08) == 0x08)
                    {
                        printerStatusString.AppendLine(LR.Get("Gap detection error (auto-sensing failure)."));
                    }
                    if ((status[0] & 0x04) == 0x04)
                    {
                        printerStatusString.AppendLine(LR.Get("Ribbon end error."));
                    }
                    if (printerStatusString.Length > 0)
                    {
                        string message = printerStatusString.ToString().TrimEnd();
                        BixolonPrinterStatus = new BixolonPrinterStatus(message);
                        Log.Write(message, Log.LogType.Error);
                    }
                    else
                    {
                        BixolonPrinterStatus = new BixolonPrinterStatus(false);
                    }

                    // The event is set only after the status is stored, so CheckPrinterStatus sees
                    // the new value when its wait ends.
                    GetStatusEvent?.Set();
                    break;
            }
        }
        /// <summary>
        /// Renders the template to a page through PrintLBL into a memory buffer, then sends that
        /// buffer through Print with a copy count of 1; Print's result is not returned.
        /// </summary>
        public virtual void PrintLbl(BixolonPrinterBase printer, LabelTemplate labelTemplate, PrintLabelSettings printLabelSettings, string[] keys, object[] values)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                var page = printer.CheckPageAutoResize(labelTemplate, printLabelSettings);

                var gr = PrintLBL.CreateImgPrintingGraphics(page, printLabelSettings);

                PrintLBL.Print(buffer, page, keys, values, gr);
                Print(buffer.ToArray(), 1);
            }
        }

        private bool CheckPrinterStatus()
        {
            try
            {
                // Clearing the old status and resetting the event before asking means only a reply
                // to this request counts.
                BixolonPrinterStatus = null;
                GetStatusEvent.Reset();
                Printer.GetStatus(true);
                // If no reply arrives within the timeout, the status stays null and the method
                // returns false without showing a message.
                GetStatusEvent.WaitOne(GETTING_STATUS_TIMEOUT);

                if (BixolonPrinterStatus == null)
                {
                    return false;
                }
                else
                {
                    if (BixolonPrinterStatus.IsError)
                    {
                        // A reported fault is shown to the user, and returning false stops the
                        // print.
                        Baloon.ShowErrorAnyway(LR.Get(BixolonPrinterStatus.Message));
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Bixolon printer getting status error."), ex, Log.LogType.Error);
                return false;
            }
        }

        /// <summary>
        /// Подключить usb receiver и получить права 
        /// </summary>
        /// <retutns> Пытаемся ли подключиться к принтеру </retutns>
        public static bool TryToConnectPrinter()
        {
            // Returns true when a matching device was found and permission was requested. The
            // connection itself is made later in UsbReceiver, so Printer may not be connected yet.
            try
            {
                DontReceive = false;
                Connected = false;

                usbManager = (UsbManager)_context.GetSystemService(Context.UsbService);
                ICollection<UsbDevice> devices = usbManager.DeviceList.Values;

                PendingIntent permissionIntent = PendingIntent.GetBroadcast(_context, 0, new Intent(ACTION_USB_PERMISSION), PendingIntentFlags.UpdateCurrent);

                device = null;

                foreach (UsbDevice item in devices)
                {
                    if (item != null)
                    {
                        // The first device with an interface matching this class, subclass and
                        // protocol is chosen, and the outer loop stops as soon as one is found.
                        for (int i = 0; i < item.InterfaceCount; i++)
                        {
                            var usbDeviceConnection = item.GetInterface(i);
                            if ((usbDeviceConnection.InterfaceClass == UsbClass.Printer) && (usbDeviceConnection.InterfaceSubclass == UsbClass.Audio) && (usbDeviceConnection.InterfaceProtocol == 2))
                            {
                                device = item;
                                break;
                            }
                        }
                    }
                    if (device != null)
                    {
                        break;
                    }
                }

                // A new receiver is registered on every call, and the one it replaces is
                // unregistered first.
                if (_receiver != null)
                {
                    _context.UnregisterReceiver(_receiver);
                    _receiver = null;
                }
                // A receiver is registered even when no device was found, in which case its device
                // is null.
                _receiver = new UsbReceiver(Printer, device);

                // Register the BroadcastReceiver
                var filter = new IntentFilter(ACTION_USB_PERMISSION);
                filter.AddAction(UsbManager.ActionUsbDeviceAttached);
                filter.AddAction(UsbManager.ActionUsbDeviceDetached);
                filter.AddAction(BluetoothDevice.ActionAclDisconnected);
                filter.AddAction(BluetoothAdapter.ActionConnectionStateChanged);
                _context.RegisterReceiver(_receiver, filter);

                if (device != null)
                {
                    // Permission is requested only for a found device, and the answer arrives as
                    // the ACTION_USB_PERMISSION broadcast handled by UsbReceiver.
                    usbManager.RequestPermission(device, permissionIntent);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Print connecting faillure"), ex, Log.LogType.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns false only when the printer call throws. The string overload below logs failures
        /// the same way but returns nothing.
        /// </summary>
        public static bool PrintLabel(byte[] content)
        {
            try
            {
                Printer.ExecuteDirectIo(content, false, 0);
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Print faillure"), ex, Log.LogType.Error);
                return false;
            }
            return true;
        }
        public static void PrintLabel(string content)
        {
            try
            {
                Printer.ExecuteDirectIo(content, false, 0);
            }
            catch (Exception ex)
            {
                Log.Write(LR.GetLog("Print faillure"), ex, Log.LogType.Error);
            }

        }

        private bool OnPrint(string LabelName, int copiesCount, IPrintAction printAction)
        {
            var printerDevice = "Bixolon XQ840";
            string printerModel = printerDevice;
            // The template lookup uses the same fixed name for both device and model.
            var labelTemplate = LabelTemplate.GetTemplate(LabelName, printerDevice, printerModel);
            BixolonPrinterBase printer;
            printer = new BixolonPrinterBase();
            // Printing stops here when CheckLabelTemplate rejects the template.
            if (!PrinterBase.CheckLabelTemplate(labelTemplate, printerModel, LabelName, printer, printAction))
            {
                return false;
            }

            printAction.CheckPrint();
            // XML templates are drawn by PrintLbl, and the method then reports true. Other
            // templates are filled in by GetLabel, encoded by ConvertToWin1251 and sent
            // copiesCount times, and Print's result is returned.
            if (labelTemplate.IsXML)
            {
                string[] keys;
                object[] values;
                printAction.GetKeysValues(out keys, out values, false);

                var printLabelSettings = PrinterBase.GetPrintLabelSettings(printerModel, printAction, copiesCount);
                // The XML path always uses TSPL as the printer language.
                printLabelSettings.LanguageType = PrinterLanguageType.Tspl;

                PrintLbl(printer, labelTemplate, printLabelSettings, keys, values);

                return true;

            }
            else
            {
                var labelBody = printAction.GetLabel(labelTemplate);
                byte[] longBuffer = ConvertToWin1251(labelBody);
                return Print(longBuffer, copiesCount);
            }
        }

        private byte[] ConvertToWin1251(string content)
        {
            // Writes the text through the WriteLine extension with a fresh StreamingState and
            // returns the resulting bytes; the encoding is whatever that extension applies.
            var streamingState = new StreamingState();
            using (var stream = new MemoryStream())
            {
                stream.WriteLine(content, streamingState);
                return stream.ToArray();
            }
        }

        public bool Print(byte[] labelBody, int copiesCount)
        {
            if (!Printer.IsConnected)
            {
                // Each attempt re-registers the receiver and requests permission again; a false
                // return means no device was found.
                if (!TryToConnectPrinter())
                {
                    return false;
                }
                int endlessLoop = 0;
                // Polls up to 20 times at 200 ms, about four seconds in all, calling
                // TryToConnectPrinter on each round, because UsbReceiver makes the connection
                // asynchronously.
                while (!Printer.IsConnected)
                {
                    if (!TryToConnectPrinter())
                    {
                        return false;
                    }
                    Thread.Sleep(200);
                    endlessLoop++;
                    if (endlessLoop == 20)
                    {
                        break;
                    }
                }


                if (!Printer.IsConnected)
                {
                    Log.Write(LR.GetLog("Printer connecting faillure."), Log.LogType.Error);
                    // The error balloon is shown on the UI thread through
                    // FormStack.InvokeIfNeeded.
                    FormStack.InvokeIfNeeded(() => Baloon.ShowErrorAnyway(LR.Get("Failed to connect to printer")), false);
                    return false;
                }
            }
            //Отправить в буфер
            for (int i = 0; i < copiesCount; i++)
            {
                // For each copy the printer buffer is cleared, and the status is checked before
                // and after sending. Any failure stops the loop; for example, with copiesCount 3,
                // an error reported after copy 2 returns false with two labels already sent. A
                // copiesCount of 0 sends nothing and returns true.
                Printer.ClearBuffer();
                if (!CheckPrinterStatus())
                {
                    return false;
                }
                if (!PrintLabel(labelBody))
                {
                    return false;
                }
                if (!CheckPrinterStatus())
                {
                    return false;
                }
                // Без небольшого набппума иногда очень тупит.
                Thread.Sleep(200);
            }
            return true;
        }

        /// <summary>
        /// Handles PrinterFactory.OnBuiltInPrinterSelected and returns a new BixolonPrinterBase on
        /// each call.
        /// </summary>
        public PrinterBase GetBixolonPrinterBase()
        {
            return new BixolonPrinterBase();
        }

    }
}
