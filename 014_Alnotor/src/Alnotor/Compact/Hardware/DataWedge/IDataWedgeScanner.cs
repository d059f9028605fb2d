/*
 * Implementers receive each scan Intent through OnInternalScan.
 */
using Android.Content;
using Android.Util;

namespace Alnotor.Compact.Hardware.DataWedge
{
    interface IDataWedgeScanner
    {
        void OnInternalScan(Intent intent);
    }
}
