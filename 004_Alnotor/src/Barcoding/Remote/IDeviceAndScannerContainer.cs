/*
 * Pairs one remote scanner with one remote device.
 */
namespace Alnotor.Barcoding.Remote
{
    public interface IDeviceAndScannerContainer
    {
        RemoteBarcodeScannerBase scanner { get; set; }
        RemoteBarcodeDeviceBase device { get; set; }
    }
}
