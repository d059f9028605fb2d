/*
 * Fetches the device serial once, in the constructor, by blocking on AtolDeviceManager; the
 * calling thread waits for the service reply, and binding or transaction exceptions escape the
 * constructor.
 */
using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact.Core.DeviceDependency;

namespace Alnotor.IntegrationsLib.Atol.AtolOS
{
    public class DeviceInfo
    {
        private string _serial;

        private Context _context;

        public string Serial
        {
            get
            {
                return _serial;
            }
        }
                
        public DeviceInfo(Context context)
        {
            _context = context;
            var manager = new AtolDeviceManager(_context);
            _serial = manager.GetDeviceSerialAsync().GetAwaiter().GetResult();
        }
    }
}
