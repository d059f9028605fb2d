/*
 * Wraps a Bluetooth device, looked up by URL, as a label printer. PrepareBeforePrinting turns on
 * the Bluetooth radio, opens a connection and stores it in the device's ActiveConnection, retrying
 * briefly before it gives up. Print writes into that stored stream, so preparation must come
 * first. Close ends the stored connection and Dispose releases the device.
 */
using System;
using System.IO;
using System.Threading;
using Alnotor.Printing;

namespace Alnotor.Warehouse.Compact.Core.Printing
{
    public class BluetoothPrinter : IPrinterDevice, IStreamDevice, IDisposable
    {
        private BluetoothDevice _device;

        public BluetoothPrinter(string url)
        {
            _device = CommonDevice.Current.Bluetooth.GetDevice(url);
        }

        public string Name { get { return _device.Name; } }

        public string PrinterModel
        {
            get
            {
                var model = (string) null;
                // The model stays null unless a Bluetooth stack exists and the device implements
                // IMobilePrinter and reports itself as a mobile printer.
                if (CommonDevice.Current.Bluetooth != null && _device is IMobilePrinter && ((IMobilePrinter) _device).IsMobilePrinter())
                    model = ((IMobilePrinter) _device).GetMobilePrinterModel();
                return model;
            }
        }

        public void Close()
        {
            if (_device != null)
                _device.CloseActiveConnection();
        }

        public Stream Connect()
        {
            // This returns a new stream without storing it as ActiveConnection, so Print cannot
            // use it.
            return _device.Connect();
        }

        public void Dispose()
        {
            _device.Dispose();
        }

        public void PrepareBeforePrinting()
        {
            // With a count of 5 there are up to six connection checks and five 100 ms pauses
            // before failure.
            PrepareBeforePrinting(5);
        }

        public void PrepareBeforePrinting(int count)
        {
            var url = _device.AddressString;

            if (CommonDevice.Current.Bluetooth != null)
            {
                // КПК может быть выключен
                CommonDevice.Current.Bluetooth.Enable();

                // A connection is opened only when none is active, so repeated calls reuse the
                // open stream.
                if (!_device.CheckActiveConnection())
                    _device.ActiveConnection = _device.Connect();
            }

            // If the Bluetooth stack is null, nothing tries to connect, and the retries only check
            // again.
            if (!_device.CheckActiveConnection())
            {
                if (count > 0)
                {
                    Thread.Sleep(100);
                    PrepareBeforePrinting(count - 1);
                    return;
                }

                // The failure is shown to the user and also thrown, so callers must still handle
                // the exception.
                var msg = string.Format(LR.Get("Не удалось установить связь с принтером '{0}'."), _device.Name);
                Baloon.ShowErrorAnyway(msg);
                throw new InvalidOperationException(msg);
            }
        }

        public void Print(string labelBody)
        {
            var stream = _device.ActiveConnection;
            if (stream == null)
                throw new Exception(LR.Get("Printer connection failed. Stream = null"));
            LabelTemplate.SendLabelToStream(stream, _device, labelBody);
        }
    }
}
