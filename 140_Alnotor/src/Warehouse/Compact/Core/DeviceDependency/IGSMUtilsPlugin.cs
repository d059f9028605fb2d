/*
 * Declares read-only string properties for modem and subscriber identity, and a nullable Int32
 * signal strength.
 */
using System;
namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
    public interface IGSMUtilsPlugin
    {
        String Manufacture { get; }
        String Model { get; }
        String Revision { get; }
        String IMEI { get; }
        String SubscriberID { get; }
        String OperatorName { get; }

        Int32? SignalStrength { get; }
    }
}
