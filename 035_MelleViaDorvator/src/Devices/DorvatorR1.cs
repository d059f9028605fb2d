/*
 * USB-connected reader model R1. Connecting opens the USB link and passes mode 0 to SetBuzzer. The
 * connection check opens and closes the link once to see whether the device answers.
 */
using MelleVia.Dorvator.API;
using MelleVia.Dorvator.Interfaces;
using static MelleVia.RfidReader;

namespace MelleVia.Dorvator.Devices
{
    internal class DorvatorR1 : DorvatorRfidReader, IDorvatorDevice
    {
        public DorvatorR1(string url)
            : base(url, DorvatorUHFAPIWrapper.getInstance())
        {
        }
        
        public override string Model
        {
            get { return "R1"; }
        }

        public bool CheckDeviceConnection 
        {
            get { return CheckConnectToReader();}
        }

        protected override void ConnectWithPasswordImpl(string userName, string password)
        {
            _reader.UsbConnect();
            _reader.SetBuzzer(0);
        }

        protected override void DisconnectImpl()
        {
            _reader.UsbDisconnect(); 
        }

        public override bool Reconnect()
        {
            if (IsConnected)
                return true;

            // _lostConnection records whether UsbReconnect failed. On failure the method returns
            // false; on success it leaves inventory and then reports true.
            bool result = _lostConnection = !_reader.UsbReconnect();
            if (result)
                return false;

            LeaveInventory();

            return true;
        }

        protected override bool CheckConnectionToReader()
        {
            return CheckConnectToReader();
        }

        protected override bool CheckConnectToReader()
        {
            // Returning before the try stops the finally from closing a connection that is already
            // in use.
            if (IsConnected)
                return true;

            try
            {
                if(_reader.UsbConnect())
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                // Runs whether the connect succeeded, failed or threw, so the probe closes the USB
                // link in every case.
                _reader.UsbDisconnect();                    
            }
        }
    }
}
