// Stand-in for the Symbol EMDK's Symbol.WPAN.Bluetooth (the terminal's Bluetooth stack): the radio switched on and off,
// no device in range (a refresh ends at once with nothing found; pairing and opening a port fail), no local COM port.
// Only the members the Symbol drivers' SymbolBluetoothInterface/SymbolBluetoothDevice (081, 146) call.
using System;
using System.Collections.Generic;

namespace Symbol.WPAN.Bluetooth
{
    public enum BluetoothResults { SUCCESS, FAILURE }

    public enum RefreshStatus { Started, Discovering, Completed }

    public class RefreshNotifyEventArgs : EventArgs
    {
        public RefreshStatus Status { get; internal set; }
        public BluetoothResults Result { get; internal set; }
        public RemoteDevice RemoteDevice { get; internal set; }
    }

    public class Bluetooth : IDisposable
    {
        public bool IsEnabled { get; private set; }
        public int[] LocalComPorts { get; } = new int[0];
        public RemoteDevices RemoteDevices { get; } = new RemoteDevices();

        public void Enable()
        {
            IsEnabled = true;
        }

        public void Disable()
        {
            IsEnabled = false;
        }

        public void Dispose()
        {
        }
    }

    public class RemoteDevices : List<RemoteDevice>
    {
        public delegate void RefreshNotifyEventHandler(object sender, RefreshNotifyEventArgs e);

        public event RefreshNotifyEventHandler RefreshNotify;

        public int Length { get { return Count; } }

        /// <summary>A discovery: nothing is in range, so it ends at once.</summary>
        public void Refresh()
        {
            RefreshNotifyEventHandler handler = RefreshNotify;
            if (handler != null)
                handler(this, new RefreshNotifyEventArgs { Status = RefreshStatus.Completed, Result = BluetoothResults.SUCCESS });
        }
    }

    public class ClassOfDevice
    {
        public int MajorClass { get; set; }
        public int MinorClass { get; set; }
    }

    public class RemoteDevice
    {
        public RemoteDevice(string name, string address, uint channel)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; private set; }
        public string Address { get; private set; }
        public bool IsPaired { get; private set; }
        public bool IsComPortOpened { get; private set; }
        public ClassOfDevice ClassOfDevice { get; private set; }
        public int LocalComPort { get; private set; }
        public uint RFCOMMPort { get; private set; }
        public string ServiceName { get; private set; }

        public void Pair()
        {
            throw new Exceptions.OperationFailureException("Pair : no device in range");
        }

        public void Pair(string pin)
        {
            Pair();
        }

        public void UnPair()
        {
            IsPaired = false;
        }

        public void OpenPort()
        {
            throw new Exceptions.OperationFailureException("OpenPort : no device in range");
        }

        public void ClosePort()
        {
            IsComPortOpened = false;
        }

        public byte[] Read(int count, uint timeout)
        {
            throw new Exceptions.OperationFailureException("Read : port not open");
        }

        public void Write(byte[] data, uint timeout)
        {
            throw new Exceptions.OperationFailureException("Write : port not open");
        }
    }
}
