/*
 * Contract for a barcode device: open, scan to text, stop, close.
 */
namespace Alnotor.Compact.Core.Dorvator.ScannerImpl
{
    interface IBarcodeHardwareImpl
    {
        void Open();
        void Close();
        bool IsPowerOn { get; }
        string Scan();
        void StopScan();
    }
}
