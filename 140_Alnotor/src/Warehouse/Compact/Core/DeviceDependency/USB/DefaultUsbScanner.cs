/*
 * Turns raw USB packets from a UsbCommutator into barcodes for the BarcodeScanner base. The
 * constructor creates the commutator and wires a UsbDataListener to it with the given or default
 * protocol algorithm. It then opens the connection and starts reading, and each decoded barcode
 * arrives in OnScanned. Turning the scanner on or off only flips a flag: reading continues, but
 * barcodes that arrive while it is off show an error balloon instead of reaching OnScan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using LogType = Alnotor.Log.LogType;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
    public class DefaultUsbScanner : BarcodeScanner
    {
        private volatile bool _isListening = false;
        private const int SHOW_BALOON_TIME = 3000;
        private UsbCommutator _usbCommutator;
        private IUsbListenerObserver _usbDataListener;
        private Func<Queue<byte[]>, string> _protocolAlgorithm;

        public override bool IsTurnedOn => _isListening;
        public override string Serial => _usbCommutator.UsbDeviceSerial;

        public DefaultUsbScanner(Context context, IUsbCommutatorConfiguration iucc, Func<Queue<byte[]>, string> protocolAlgorithm = null)
        {
            _usbCommutator = new UsbCommutator(context, iucc);
            _protocolAlgorithm = protocolAlgorithm;
            // The listener is wired before reading starts, so packets do not arrive before a
            // handler is attached.
            PrepareUsbDataListener();
            StartWorkWithUsb();
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks from the commutator so a disposed scanner gets no more barcodes, and closes
            // the commutator it opened, which ends its read loop.
            _usbDataListener.UnsubscribeFromListenerEvent();
            _usbDataListener.BarcodeHandled -= OnScanned;
            _usbCommutator.CloseUsbConnection();
            base.Dispose(disposing);
        }

        private void PrepareUsbDataListener()
        {
            if (_usbCommutator == null) return;
            if (_protocolAlgorithm == null) _protocolAlgorithm = UsbProtocolDefaultAlgorithm;
            _usbDataListener = new UsbDataListener(_usbCommutator, _protocolAlgorithm);
            _usbDataListener.SubscribeToListenerEvent();
            _usbDataListener.BarcodeHandled += OnScanned;
        }

        private void StartWorkWithUsb()
        {
            // If opening fails, the error is logged and reading never starts; the scanner object
            // exists but receives nothing.
            if (_usbCommutator.OpenUsbConnection().StatusError != UsbError.NoError)
            {
                Alnotor.Log.Write("The USB interface is not worn out");
                return;
            }
            _usbCommutator.StartReadDataFromConnection();
        }

        /// <summary>
        /// Собирает штрихкод из всех HID-пакетов очереди.
        /// </summary>
        public static string UsbProtocolDefaultAlgorithm(Queue<byte[]> barcodeQueue)
        {
            if (barcodeQueue.Count < 0) return null;
            var barcode = new byte[2048];
            var index = 0;
            const int part = 64;
            var cnt = 0;
            // cnt never changes; the loop ends because each Dequeue shrinks Count, so the whole
            // queue is consumed.
            while (cnt < barcodeQueue.Count)
            {
                var data = barcodeQueue.Dequeue();
                if (data == null || data.Length < 2) return null;
                // Byte 1 is the payload length and the payload starts at byte 2, so a 64-byte
                // packet carries at most 62 bytes; for example, packet {0, 3, 'A', 'B', 'C'}
                // appends "ABC".
                var length = data[1] & 0xFF;
                // Any malformed packet discards the whole barcode and returns null, leaving the
                // later packets in the queue.
                if (length > part - 2) return null;
                if (data.Length - 2 < length) return null;
                if (barcode.Length - index < length) return null;
                Array.Copy(data, 2, barcode, index, length);
                index += length;
            }
            // Only the bytes copied so far are decoded, using Encoding.Default.
            return System.Text.Encoding.Default.GetString(barcode, 0, index);
        }

        private void OnScanned(string barcode)
        {
            Alnotor.Log.Write("Scanned barcode = '" + barcode + "'", LogType.Debug);
            if (_isListening)
            {
                OnScan(barcode, Barcoding.BarcodeType.UNKNOWN, true);
            }
            else
            {
                Baloon.ShowError(LR.Get(BALOON_MESSAGE_DONT_SCAN_WINDOW), SHOW_BALOON_TIME);
            }
        }

        protected override void TurnOffInternal()
        {
            if (_isListening)
            {
                _isListening = false;
            }
        }

        protected override void TurnOnInternal()
        {
            if (!_isListening)
            {
                _isListening = true;
            }
        }
    }
}
