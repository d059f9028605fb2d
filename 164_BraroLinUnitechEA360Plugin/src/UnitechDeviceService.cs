/*
 * Exposes the barcode plugin as an exported service that other apps holding the plugin permission
 * reach through either intent action. The factory overrides supply the device description and a
 * scanner built on this service's context. After a client unbinds, the service stops itself, and
 * any StopSelf error is ignored.
 */
using Android.App;
using Android.Content;
using Alnotor.Barcoding.Remote;

namespace BraroLin.UnitechEA360Plugin
{
    [Service(Name="alnotor.com.plugin.unitechea360barcodescanner",
             Exported = true, Permission = "com.alnotor.PluginPermission")]
    [IntentFilter(new[] { "com.alnotor.intent.barcodeDevicePlugin" })]
    [IntentFilter(new[] { "com.alnotor.intent.barcodeSdkDevicePlugin" })]
    public class UnitechDeviceService : RemoteBarcodeDeviceService
    {
        protected override RemoteBarcodeDeviceBase CreateRemoteBarcodeDevice()
        {
            return new UnitechMobileComputer();
        }

        protected override RemoteBarcodeScannerBase CreateRemoteBarcodeScanner()
        {
            return new UnitechScanner(this);
        }

        public override bool OnUnbind(Intent intent)
        {
            var result = base.OnUnbind(intent);

            try
            {
                StopSelf();
            }
            catch
            {
            }

            return result;
        }
    }
}
