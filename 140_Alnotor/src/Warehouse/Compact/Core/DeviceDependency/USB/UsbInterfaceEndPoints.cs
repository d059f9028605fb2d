/*
 * Immutable pair of USB endpoints, one for reading and one for writing, set once through the
 * constructor; a default instance holds null for both.
 */
using Android.Hardware.Usb;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
    public struct UsbInterfaceEndPoints
    {
        private readonly UsbEndpoint _readPoint;
        private readonly UsbEndpoint _writePoint;

        public UsbInterfaceEndPoints(UsbEndpoint readPoint, UsbEndpoint writePoint)
        {
            _readPoint = readPoint;
            _writePoint = writePoint;
        }

        public UsbEndpoint ReadPoint
        {
            get { return _readPoint; }
        }

        public UsbEndpoint WritePoint
        {
            get { return _writePoint; }
        }
    }
}
