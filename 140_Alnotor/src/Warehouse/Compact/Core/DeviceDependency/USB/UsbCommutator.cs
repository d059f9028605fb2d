using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Hardware.Usb;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
    /// <summary>
    /// In no part; written from its callers (DefaultUsbScanner, UsbDataListener, the Atol kiosk computers): opens the
    /// device and interface that the configuration names, in the steps UsbError lists (asking the user's permission
    /// first; granted, it opens again and reads), switches the interface's protocol where the configuration gives a
    /// control transfer, and reads the device's reports on a thread of its own until the device is detached or the
    /// connection is closed. The reports that come back to back, until a read times out, are one barcode, handed on as a
    /// queue.
    /// </summary>
    public class UsbCommutator
    {
        private const string ACTION_USB_PERMISSION = "com.alnotor.USB_PERMISSION";
        private const int READ_TIMEOUT = 100;

        private readonly Context _context;
        private readonly IUsbCommutatorConfiguration _configuration;
        private UsbDevice _device;
        private UsbInterfaceEndPoints _endPoints;
        private UsbDeviceConnection _connection;

        public event Action<Queue<byte[]>> OnRecieved;

        public string UsbDeviceSerial => _device?.SerialNumber;

        public UsbCommutator(Context context, IUsbCommutatorConfiguration configuration)
        {
            _context = context;
            _configuration = configuration;
        }

        public static IEnumerable<UsbDevice> GetDeviceList(Context context)
        {
            var manager = (UsbManager)context.GetSystemService(Context.UsbService);
            return manager?.DeviceList?.Values ?? Enumerable.Empty<UsbDevice>();
        }

        public UsbWorkResult OpenUsbConnection()
        {
            var manager = (UsbManager)_context.GetSystemService(Context.UsbService);
            if (manager == null) return new UsbWorkResult(error: UsbError.GetUsbManagerError);
            if (manager.DeviceList == null) return new UsbWorkResult(error: UsbError.GetUsbDevicesError);
            _device = manager.DeviceList.Values.FirstOrDefault(_configuration.IsRequiredDevice);
            if (_device == null) return new UsbWorkResult(error: UsbError.GetRequiredDeviceError);
            var index = Enumerable.Range(0, _device.InterfaceCount).Where(i => _configuration.IsRequiredInterface(_device.GetInterface(i))).DefaultIfEmpty(-1).First();
            if (index < 0) return new UsbWorkResult(error: UsbError.GetRequiredUsbInterfaceError);
            var usbInterface = _device.GetInterface(index);
            _endPoints = _configuration.GetRequiredInterfaceEndPoints(usbInterface);
            if (_endPoints.ReadPoint == null) return new UsbWorkResult(error: UsbError.GetInterfaceEndPointError);
            if (!manager.HasPermission(_device))
            {
                _context.RegisterReceiver(new UsbPermissionReceiver(granted =>
                {
                    if (granted && OpenUsbConnection().StatusError == UsbError.NoError) StartReadDataFromConnection();
                }), new IntentFilter(ACTION_USB_PERMISSION));
                manager.RequestPermission(_device, PendingIntent.GetBroadcast(_context, 0, new Intent(ACTION_USB_PERMISSION), PendingIntentFlags.UpdateCurrent));
                return new UsbWorkResult(error: UsbError.RequestUsbPermissionError);
            }
            _connection = manager.OpenDevice(_device);
            if (_connection == null || !_connection.ClaimInterface(usbInterface, true)) return new UsbWorkResult(error: UsbError.GetUsbDeviceConnectionError);
            var toggle = _configuration.ToggleProtocolInterface(true, index);
            if (toggle.HasValue)
            {
                var t = toggle.Value;
                var response = _connection.ControlTransfer((UsbAddressing)t.Type, t.Request, t.Value, t.Index, t.CmdFeature, t.DataLength, t.Timeout);
                if (!_configuration.IsRequiredResponseForChangeInterface(response)) return new UsbWorkResult(error: UsbError.ToggleProtocolInterfaceError);
            }
            return new UsbWorkResult(error: UsbError.NoError);
        }

        public void StartReadDataFromConnection()
        {
            new Thread(ReadData) { IsBackground = true }.Start();
        }

        public void CloseUsbConnection()
        {
            var connection = _connection;
            _connection = null;
            connection?.Close();
        }

        private void ReadData()
        {
            var reports = new Queue<byte[]>();
            UsbDeviceConnection connection;
            while ((connection = _connection) != null)
            {
                var buffer = new byte[_endPoints.ReadPoint.MaxPacketSize];
                if (connection.BulkTransfer(_endPoints.ReadPoint, buffer, buffer.Length, READ_TIMEOUT) > 0)
                {
                    reports.Enqueue(buffer);
                }
                else if (reports.Count > 0)
                {
                    OnRecieved?.Invoke(reports);
                    reports = new Queue<byte[]>();
                }
                else if (!GetDeviceList(_context).Contains(_device))
                {
                    _connection = null;
                }
            }
        }
    }
}
