/*
 * Defines a holder that pairs raw scan bytes with a result code, and the delegate signature for
 * scan callbacks.
 */
using System;


namespace BCD2D.net
{
    public struct BARCODESCAN_INFO
    {
        public byte[] ScanData;
        public int ScanResult;
    }

    public delegate void ScannerEventHandler(String strScanData, UInt32 nLen, int barType, long error);
}
