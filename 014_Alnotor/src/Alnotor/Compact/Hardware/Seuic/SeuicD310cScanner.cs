/*
 * Scanner for the d310c model that listens for the scanner service's scan broadcasts and otherwise
 * only tracks an on/off flag. TurnOn and TurnOff send nothing to the device; they only flip a
 * volatile flag that IsTurnedOn reads.
 */
using Android.Content;

using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Seuic
{
    public class SeuicD310cScanner : BarcodeScanner
    {
        private volatile bool _isTurnedOn;
        private Context _context;
        private BroadcastReceiver _receiver;

        public override bool IsTurnedOn => _isTurnedOn;

        public override bool IsSettingsAvailable => true;

        public SeuicD310cScanner(Context context)
        {
            _context = context;

            RegisterReceiver();
        }

        private void RegisterReceiver()
        {
            _receiver = new BarcodeReceiver(this);
            // Registered in the constructor on the same action SeuicCruiseGE2Scanner uses, with
            // this scanner passed to BarcodeReceiver.
            _context.RegisterReceiver(_receiver, new IntentFilter("com.android.server.scannerservice.broadcast"));
        }

        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;
        }

        protected override void TurnOnInternal()
        {
            _isTurnedOn = true;
        }

        public override void ShowSettings()
        {
            var packageMgr = _context.PackageManager;
            try
            {
                var intent = packageMgr.GetLaunchIntentForPackage("com.seuic.scanner.activity");
                if (intent != null)
                {
                    intent.AddCategory(Intent.CategoryLauncher);
                    _context.StartActivity(intent);
                }
            }
            catch (Android.Content.PM.PackageManager.NameNotFoundException ex)
            {
                // The base fallback runs only when the package lookup throws. A null launch intent
                // shows nothing.
                base.ShowSettings();
                Log.Write(ex);
            }
        }

    }
    
}
