/*
 * Android service found by the plugin intent action and bound only by callers holding the named
 * permission; the base class calls the two factory methods to build the device and scanner
 * objects.
 */
using Android.App;
using Alnotor.Barcoding.Remote;

namespace ZalvaVik.Jalrilor
{
    [IntentFilter(new[] { "com.alnotor.intent.barcodeDevicePlugin" })]
    [Service(Exported = true,
             Permission = "com.alnotor.PluginPermission",
             Name = "com.alnotor.ZalvaVik.Jalrilor")]
    public class JalrilorService : RemoteBarcodeDeviceService
    {
        protected override RemoteBarcodeDeviceBase CreateRemoteBarcodeDevice()
        {
            return new DefaultJalrilorMobileComputer();
        }

        // The service itself is passed as the Context, so the receiver and preferences are tied to
        // the service.
        protected override RemoteBarcodeScannerBase CreateRemoteBarcodeScanner()
        {
            return new DefaultJalrilorBarcodeScanner(this);
        }
    }
}
