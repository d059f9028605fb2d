/*
 * Groups the arguments of one USB control transfer (request type, request, value, index, data
 * buffer, data length and timeout) into a value type whose constructor assigns each field.
 */
using System;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
    public struct UsbControlTransferData
    {
        public int Type;
        public int Request;
        public int Value;
        public int Index;
        public byte[] CmdFeature;
        public int DataLength;
        public int Timeout;

        public UsbControlTransferData(int type, int request, int value, int index, byte[] cmdFeature, int dataLength, int timeout)
        {
            this.Type = type;
            this.Request = request;
            this.Value = value;
            this.Index = index;
            this.CmdFeature = cmdFeature;
            this.Timeout = timeout;
            this.DataLength = dataLength;
        }
    }
}
