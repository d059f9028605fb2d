/*
 * Connects to the Sunmi scanner service in two ways. It binds the AIDL service, whose proxy
 * arrives asynchronously in _scanner through ServiceConnection, and it registers a receiver for
 * the ACTION_DATA_CODE_RECEIVED broadcast. Scans arrive only through that broadcast, and each
 * TurnOn lets exactly one scan through. The receiver stays registered from construction until
 * Dispose, because OnResume and OnPause do nothing. ShowSettings opens the vendor's settings
 * activity.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.Compact.Hardware.Sunmi.Scanners
{
    public class Sunmi_Default_Intent_Based : BarcodeScanner
    {
        private Context _context;
        private ServiceConnection _conn;
        /// <summary>
        /// Public so that the nested receiver can read it and clear it after delivering a scan.
        /// </summary>
        public bool isTurnedOn;
        public Com.Sunmi.Scanner.IScanInterface _scanner;
        public Sunmi_Default_Intent_Based(Context context)
        {
            _conn = new ServiceConnection(this);
            _context = context;
            Intent intent = new Intent();
            intent.SetPackage("com.sunmi.scanner");
            intent.SetAction("com.sunmi.scanner.IScanInterface");
            // Bind.AutoCreate starts the service if it is not running; the proxy is not yet
            // available when the constructor returns.
            _context.BindService(intent, _conn, Bind.AutoCreate);
            // Регистрация приемника
            scanReceiver = new ScannerResultReceiver(this);
            // The receiver below checks the same action string again, so changing it means editing
            // both places.
            IntentFilter backFilter = new IntentFilter("com.sunmi.scanner.ACTION_DATA_CODE_RECEIVED");
            context.RegisterReceiver(scanReceiver, backFilter);

        }
        public override bool IsTurnedOn => isTurnedOn;


        class ScannerResultReceiver : BroadcastReceiver
        {
            private readonly Sunmi_Default_Intent_Based scannerAPI;
            public ScannerResultReceiver(Sunmi_Default_Intent_Based scannerAPI)
            {
                this.scannerAPI = scannerAPI;
            }


            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action == "com.sunmi.scanner.ACTION_DATA_CODE_RECEIVED")
                {
                    String txt = intent.GetStringExtra("data");
                    String source_byte = intent.GetStringExtra("source_byte");
                    // A broadcast that arrives while the flag is false is silently dropped. After
                    // a delivered scan, the flag is cleared directly rather than through TurnOff,
                    // so the next scan needs another TurnOn.
                    if (scannerAPI.isTurnedOn)
                    {
                        scannerAPI.OnScan(txt, BarcodeType.Unknown, true);
                        scannerAPI.isTurnedOn = false;
                    }
                }
            }
        }


        internal class ServiceConnection : Java.Lang.Object, IServiceConnection
        {
            public Com.Sunmi.Scanner.IScanInterface scanner;
            private Sunmi_Default_Intent_Based scanerClass;
            public ServiceConnection(Sunmi_Default_Intent_Based scanerClass)
            {
                this.scanerClass = scanerClass;
            }

            public void OnServiceConnected(ComponentName name, IBinder service)
            {
                // AsInterface turns the raw binder into a typed proxy. The proxy is copied to the
                // outer class only when it is not null, so a failed conversion leaves any earlier
                // _scanner in place.
                scanner = Com.Sunmi.Scanner.IScanInterfaceStub.AsInterface(service);
                if (scanner != null)
                {
                    scanerClass._scanner = scanner;
                }
            }

            public void OnServiceDisconnected(ComponentName name)
            {
                if (scanner != null)
                {
                    scanner = null;
                }
            }
        }

        protected override void TurnOnInternal()
        {
            isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            isTurnedOn = false;
        }
        /// <summary>
        /// The settings screen is started from a context that may not be an activity, which is why
        /// ShowUI sets ActivityFlags.NewTask.
        /// </summary>
        public override void ShowSettings()
        {
            ShowUI();
        }

        /// <summary>
        /// Left empty, so pausing does not unregister the receiver; it is removed only in Dispose.
        /// </summary>
        protected override void OnResume()
        {
            
        }

        protected override void OnPause()
        {
        }

        /// <summary>
        /// No key handling here: scans are started by the device itself and reach this class only
        /// through the broadcast.
        /// </summary>
        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
        }


        // Метод вызова пользовательского интерфейса настроек сканера
        private void ShowUI()
        {
            Intent intent = new Intent();
            intent.AddFlags(ActivityFlags.NewTask);
            intent.SetPackage("com.sunmi.scanner");
            intent.SetAction("com.sunmi.scanner.SettingActivity");
            _context.StartActivity(intent);
        }
        ScannerResultReceiver scanReceiver;
        // Отключить приемник сканера.
        private void CloseScanner()
        {
            _context.UnregisterReceiver(scanReceiver);
        }

        /// <summary>
        /// Unregisters the receiver, unbinds the service, and then disposes the receiver wrapper;
        /// calling Dispose twice would make UnregisterReceiver throw.
        /// </summary>
        public override void Dispose()
        {

            CloseScanner();
            _context.UnbindService(_conn);
            scanReceiver.Dispose();
            base.Dispose();
        }
    }
}
