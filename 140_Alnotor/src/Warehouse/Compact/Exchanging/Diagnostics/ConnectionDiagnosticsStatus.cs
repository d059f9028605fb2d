/*
 * A flags enum of connection diagnostic outcomes. Each failure member takes its own bit, so
 * several failures can be combined with bitwise OR and tested one at a time.
 */
using System;
using System.Data.SQLite;

namespace Alnotor.Warehouse.Compact.Exchanging.Diagnostics
{
    [Flags]
    public enum ConnectionDiagnosticsStatus
    {
        /// <summary>
        /// OK is zero, so HasFlag(OK) is true for every value; compare the whole value with OK
        /// instead.
        /// </summary>
        OK = 0x0000,
        UnableGetHostName = 0x0001,
        NetworkAdapterNotFound = 0x0002,
        NotConnectedToNetwork = 0x0004,
        DataServiceNotRepond = 0x0008,
        MainServiceNotRespond = 0x0010,
        PingFailed = 0x0020,
        OperationAborted = 0x0040,
        Unauthorize = 0x0080,
        HostNotInAnySubnet = 0x0100,
        NoConnectionToCloudLite = 0x0200,
        CloudLiteAccessDeclined = 0x0400,
        CloudLiteAccessNotConfirmed = 0x0800,
        CloudLiteLocalFilesCorrupted = 0x1000,
        CloudLiteNotFoundSharedFiles = 0x2000
    };
}
