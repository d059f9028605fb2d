/*
 * Declares read-only properties for the station name and a nullable Int32 signal strength.
 */
using System;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
    public interface IWifiUtilsPlugin
    {
        String NetworkStationName { get; }
        Int32? SignalStrength { get; }
    }
}
