/*
 * Adapts the warehouse client to a CipherLab 9500 handheld. The constructor enlarges the form
 * scale and font on wide screens, GetDeviceId builds an identifier from the native serial number,
 * and Scanner lazily creates one internal scanner. Creating that scanner checks a mode digit in
 * the reader configuration file and starts the configuration tool if it is not running. It then
 * creates a hidden message window that opens a named message queue and registers a window message.
 * When that message arrives, the window reads one decode record from the queue, turns it into
 * text, and raises a scan only while the scanner is turned on.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;

using Microsoft.WindowsCE.Forms;
using System.Runtime.InteropServices;

using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Barcoding;

namespace Alnotor.Warehouse.Compact
{
    public class CipherLab9500MobileComputer : MobileComputer
    {
        [DllImport("userial.dll")]
        static extern int ReadSerial(byte[] bBuffer, int nBufferSize, int nParam);
        private string _strDeviceId;

        public CipherLab9500MobileComputer()
            : base()
        {
            try {
                // Screens wider than 240 pixels get double form scale and a 22-point bold Tahoma
                // large font. Any failure here is only logged, so construction still completes.
                if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width > 240) {
                    FormOptions.Scale = 2;
                    FormStyle.CurrentStyle.LargeFont = new System.Drawing.Font("Tahoma", 22, System.Drawing.FontStyle.Bold);
                }
            } catch (Exception ex) {
                Log.Write("CipherLab", ex);
            }
        }
        public override string GetDeviceId()
        {
            try {
                byte[] arrData = new byte[16];
                // The full 16-byte buffer is decoded and its NUL padding and surrounding
                // whitespace are trimmed. For example, serial "ABC" followed by 13 zero bytes
                // becomes "ABC", and then "CipherLab-9500-ABC" before CleanupDeviceId.
                int nLength = ReadSerial(arrData, arrData.Length, 1);
                string strResult = System.Text.Encoding.ASCII.GetString(arrData, 0, arrData.Length);
                strResult = strResult.Trim('\0');
                strResult = strResult.Trim();

                if (MainApp.IsLogLevelFull) {
                    Log.Write("System Device ID: " + strResult);
                }
                strResult = "CipherLab-9500-" + strResult;

                return CleanupDeviceId(strResult);
            } catch (Exception e) {
                Log.Write(e);
            }
            // On any exception the result is a localized message plus the current tick count, so
            // each failed call yields a different string.
            return Alnotor.LR.Get("Unable to get the CipherLab device serial number") + "!!![" + DateTime.Now.Ticks.ToString() + "]";
        }

        InternalScanner internalScanner;
        /// <summary>
        /// The first access creates the scanner, and every later access returns that same instance.
        /// Creation runs the reader configuration check and opens the decode message queue.
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get
            {
                if (internalScanner == null) {

                    internalScanner = new InternalScanner();

                }
                return internalScanner;
            }
        }


        bool disposing;
        public override void Dispose()
        {
            disposing = true;
            base.Dispose();
        }

        class InternalScanner : BarcodeScanner
        {
            [DllImport("coredll.dll", SetLastError = true)]
            public static extern bool ReadMsgQueue(IntPtr hMsgQ,
                   IntPtr pBuffer,
                   uint nBufferSize,
                   ref uint BytesRead,
                   uint Timeout,
                   ref uint Flags);
            /// <summary>
            /// Decides whether incoming decodes are raised as scans or reported as unexpected.
            /// </summary>
            bool _fTurnedOn;
            public override bool IsTurnedOn
            {
                get
                {
                    return _fTurnedOn;
                }
            }

            public InternalScanner()
                : base()
            {
                SetupReaderCfg();

                window = new ScannerAccepterWindow(this);

                _fTurnedOn = false;
            }

            /// <summary>
            /// Reads the ASCII digit at byte offset 770 and tests bit 2 of its value. If the bit is
            /// clear, the byte is overwritten with '2' (byte 50). For example, '1' gives 1 &amp; 2
            /// = 0 and is rewritten, while '3' gives 3 &amp; 2 = 2 and is left alone. A non-digit
            /// character makes int.Parse throw out of the constructor.
            /// </summary>
            private void SetupReaderCfg()
            {
                bool restartRequired = false;
                string sFile = "\\DiskOnChip\\ReaderCfg.ini";
                if (File.Exists(sFile)) {
                    if (MainApp.IsLogLevelFull) {
                        WriteProcessesListToLog();
                    }
                    // FileShare.None keeps other processes from opening the file during this
                    // read-modify-write.
                    using (FileStream fs = File.Open(sFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) {
                        fs.Seek(770, SeekOrigin.Begin);
                        int scannerMode = (int)fs.ReadByte();
                        scannerMode = int.Parse(((char)scannerMode).ToString());

                        if ((scannerMode & 2) != 2) {
                            fs.Seek(770, SeekOrigin.Begin);
                            fs.WriteByte((byte)50);
                            if (MainApp.IsLogLevelFull) {
                                Log.Write("Configuration was changed");
                            }
                            restartRequired = true;
                        }
                    }
                } else {
                    // Without the file, the method returns here, so the configuration tool is
                    // neither checked nor started.
                    Log.Write(Alnotor.LR.Get("ReaderCfg. ini not found"));
                    return;
                }

                // If ReaderCfg.exe is already running, a changed setting only shows a message
                // asking the user to restart it. If it is not running, it is started whether or
                // not the file changed.
                Process prevInstance = ToolHelp.GetProcess("ReaderCfg.exe");
                if (prevInstance != null) { // just show warning message
                    if (restartRequired) {
                        MessageBox.Show(Alnotor.LR.Get("The configuration for ReaderCfg has been changed.\n Exit ZalvaVik and restart ReaderCfg."));
                    }
                } else {           // start instance
                    Process.Start("\\Windows\\ReaderCfg.exe", "");
                }
            }

            private void WriteProcessesListToLog()
            {
                Log.Write("*** Processes list ***");
                Process[] proceses = ToolHelp.GetProcesses();
                foreach (Process p in proceses) {
                    Log.Write(p.StartInfo.FileName);
                }
                Log.Write("*** End of processes list ***");
            }

            public override void TurnOn()
            {
                _fTurnedOn = true;
            }

            public override void TurnOff()
            {
                _fTurnedOn = false;
            }

            /// <summary>
            /// Passes text to OnScan with no barcode type, unlike the window, which calls RaiseScan
            /// with a type.
            /// </summary>
            internal void AcceptScan(string barcode)
            {
                OnScan(barcode);
            }

            /// <summary>
            /// Disposes the base first, then clears the on flag, then releases the message window
            /// and its queue handle.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();
                TurnOff();
                if (window != null)
                    window.Dispose();
            }

            ScannerAccepterWindow window;
            /// <summary>
            /// Hidden window that receives the registered decode notification and pulls the
            /// matching record from the named queue.
            /// </summary>
            private class ScannerAccepterWindow : MessageWindow
            {
                private const uint MSGQUEUE_NOPRECOMMIT = 0x00000001;
                private IntPtr _pQueue = IntPtr.Zero;
                InternalScanner _scanner;
                public uint _nMessageId;

                public ScannerAccepterWindow(InternalScanner scanner)
                {
                    _scanner = scanner;

                    NativeMethods.MSGQUEUEOPTIONS messageQueueOptions;
                    messageQueueOptions = new NativeMethods.MSGQUEUEOPTIONS();

                    messageQueueOptions.dwSize = (uint)Marshal.SizeOf(messageQueueOptions);
                    // The queue holds a single message sized to DecodeData and is opened for
                    // reading. The queue name is what connects it to the process that writes
                    // decode records.
                    messageQueueOptions.dwFlags = MSGQUEUE_NOPRECOMMIT;
                    messageQueueOptions.bReadAccess = true;
                    messageQueueOptions.dwMaxMessages = 1;
                    messageQueueOptions.cbMaxMessage = (uint)Marshal.SizeOf(typeof(DecodeData));
                    _pQueue = NativeMethods.CreateMsgQueue(@"CipherLabDataQueue", ref messageQueueOptions);

                    // RegisterWindowMessage returns the same id system-wide for the same string,
                    // so the sender and this window agree on the message number.
                    _nMessageId = NativeMethods.RegisterWindowMessage("WM_DECODE");
                    if (MainApp.IsLogLevelFull) {
                        Alnotor.Log.Write("RegisterWindowMessage(WM_DECODE): " + _nMessageId);
                    }
                }

                protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
                {
                    if (MainApp.IsLogLevelFull) {
                        Log.Write("Message: " + msg.Msg + ", wParam: " + msg.WParam.ToString() + ", lParam: " + msg.LParam.ToString());
                    }
                    // Only the registered decode message is handled here. Every message, including
                    // this one, is then passed on to base.WndProc.
                    if (msg.Msg == _nMessageId) {
                        UInt32 ReadStatus = 0;
                        UInt32 Flags = 0;
                        int nMsgLength = Marshal.SizeOf(typeof(DecodeData));
                        IntPtr pPointer = Marshal.AllocHGlobal(nMsgLength);
                        // Waits up to 1000 ms for one record in an unmanaged buffer. The buffer is
                        // freed below whether or not the read succeeds.
                        bool bReadResult = ReadMsgQueue(_pQueue, pPointer, (uint)nMsgLength, ref ReadStatus, 1000, ref Flags);
                        if (bReadResult == true) {
                            DecodeData stru = (DecodeData)Marshal.PtrToStructure(pPointer, typeof(DecodeData));
                            // Only the first nCodeLength bytes of the code data are decoded. A
                            // first code-type byte of 'U' marks an RFID read; anything else stays
                            // Unknown.
                            string strResult = System.Text.Encoding.ASCII.GetString(stru.arrCodeData, 0, stru.nCodeLength);
                            BarcodeType barcodeType = BarcodeType.Unknown;
                            if (stru.bCodeType[0] == (byte)'U') {
                                barcodeType = BarcodeType.CipherLab_RFID;
                            }


                            // A scan that arrives while the scanner is off shows an "Unexpected
                            // scan" balloon instead of being raised.
                            if (_scanner.IsTurnedOn == false) {
                                Baloon.ShowErrorAnyway(Alnotor.LR.Get("Unexpected scan"));
                            }
                            else
                            {
                                _scanner.RaiseScan(strResult, barcodeType);
                            }
                        }

                        Marshal.FreeHGlobal(pPointer);
                    }
                    base.WndProc(ref msg);
                }
            }

            /// <summary>
            /// The field order and fixed array sizes define the marshaled size. That size sets both
            /// the queue's maximum message size and the read buffer length, so changing the layout
            /// changes both.
            /// </summary>
            private struct DecodeData
            {
                public byte bDeviceType;

                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
                public byte[] bCodeType;

                public int nCodeLength;

                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
                public byte[] arrRFID_UID;

                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
                public byte[] arrReserve;

                [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4097)]
                public byte[] arrCodeData;
            }
        }
    }
}
