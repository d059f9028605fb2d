/*
 * Reader model UR4, reached over either a serial port or TCP. The constructor chooses the
 * transport once: a number after the first three characters of the URL protocol becomes ComPort,
 * and 0 means TCP. Connect, disconnect, reconnect and the connection check each branch on that
 * field.
 */
using MelleVia.Dorvator.API;
using MelleVia.Dorvator.Interfaces;

namespace MelleVia.Dorvator.Devices
{
    using static RfidReader;

    internal class DorvatorUR4 : DorvatorRfidReader, IDorvatorDevice
    {
        protected readonly int ComPort = 0;

        public DorvatorUR4(string url)
            : base(url, DorvatorUHFAPIWrapper.getInstance()) 
        {
            ReaderUrl urlSettings = RfidReader.ParseUrl(url);
            // For a protocol of COM5, Substring(3) is "5" and ComPort becomes 5. For tcp it is
            // empty, TryParse fails, and ComPort stays 0.
            if (int.TryParse(urlSettings.Protocol.Substring(3), out var port))
                ComPort = port;
        }

        public override string Model
        {
            get { return "UR4"; }
        }

        public bool CheckDeviceConnection
        {
            get
            {
                if (ComPort != 0)
                    return CheckConnectToReader();
                else
                    return base.CheckConnectToReader();
            }
        }

        protected override void ConnectWithPasswordImpl(string userName, string password)
        {
            if (ComPort != 0)
                _reader.ComConnect(ComPort);
            else
                _reader.TcpConnect(RfidReader.ParseUrl(Url));

            _reader.SetBuzzer(0);
        }

        protected override void DisconnectImpl()
        {
            if (ComPort != 0)
                _reader.ComDisconnect();
            else
                _reader.TcpDisconnect();
        }

        public override bool Reconnect()
        {
            // An open link is kept as it is, unlike in U300, which always reconnects.
            if (IsConnected)
                return true;


            bool reconnectResult = false;
            if (ComPort != 0)
               reconnectResult = !(_lostConnection = !_reader.ComReconnect(ComPort));
            else
               reconnectResult = !(_lostConnection = !_reader.TcpReconnect(RfidReader.ParseUrl(Url)));

            if (!reconnectResult)
                return false;

            LeaveInventory();

            return true;
        }

        

        protected override bool CheckConnectToReader()
        {
            if (IsConnected)
                return true;

            try
            {
                // Only the COM path is probed here. TCP readers get the base check through
                // CheckDeviceConnection.
                if (_reader.ComConnect(ComPort))
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                _reader.ComDisconnect();
            }
        }
    }
}
