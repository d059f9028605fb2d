using Android.App;
using Android.Content;
using Android.OS;
using System;
using Alnotor.Compact.API23Plus.Utils;
using Com.Alnotor.Barcoding;
using System.Threading;
#if __ANDROID_26__
using AndroidApp = Android.App.Application;
using AndroidX.Core.App;
using AndroidX.Core.Content;
#else
using AndroidApp = Android.Support.V4.App.Application;
using Android.Support.V4.App;
using Android.Support.V4.Content;
#endif

namespace Alnotor.Barcoding.Remote
{

    public abstract class RemoteBarcodeDeviceService : Android.App.Service, IDeviceAndScannerContainer
    {
        
        readonly string channelId = "primary_notification_channel";
        readonly int foregroundId = 1338;
        protected bool delayedInit;

        protected int icon = 17301569;
        public RemoteBarcodeDeviceService()
        {
            Log.Context = this;
            InitializeLog();
        }

        protected virtual void InitializeLog()
        {
            if (Alnotor.LaunchDirectoryHelper.IsSetLaunchDirectory)
            {
                Log.Initialize(System.IO.Path.Combine(Alnotor.LaunchDirectoryHelper.GetLaunchDirectory(), "RemoteBarcodeService.log"), false);
            }
        }

        protected abstract RemoteBarcodeScannerBase CreateRemoteBarcodeScanner();

        protected abstract RemoteBarcodeDeviceBase CreateRemoteBarcodeDevice();

        public override void OnCreate()
        {
            if (! delayedInit) InitHardware();

            if (Build.VERSION.SdkInt >= BuildVersionCodes.O) {
                ServiceUtils.StartForeground(this,foregroundId, channelId, "Alnotor Platform notifications", icon, "Alnotor Platform plugin",  "Alnotor Platform plugin launched");
            }

            base.OnCreate();
        }

        protected void InitHardware()
        {
            Android.Util.Log.Debug("SMARRTT", "Init Hardware start");
            device = CreateRemoteBarcodeDevice();
            Android.Util.Log.Debug("SMARRTT", "Init Hardware -device ok");

            Log.Write("Service OnCreate CreateRemoteBarcodeDevice", Log.LogType.Debug);
            if (device == null)
            {
                device = new RemoteBarcodeDeviceBase();
                Log.Write("Service OnCreate RemoteBarcodeDeviceBase", Log.LogType.Debug);
            }
            if (device != null)
            {
                device.Initialize();
                Log.Write("Service OnCreate Device Initialize", Log.LogType.Debug);
            }
            
            scanner = CreateRemoteBarcodeScanner();
            Log.Write("Service OnCreate CreateRemotebarcodeScanner", Log.LogType.Debug);
            if (scanner != null)
            {
                scanner.Initialize();
                Log.Write("Service OnCreate Scanner Initialize", Log.LogType.Debug);
            }
        }
        
        public override void OnDestroy()
        {
            if (device != null)
            {
                device.Dispose();
                device = null;
            }

            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }

            base.OnDestroy();
        }

        protected RemoteBarcodeDeviceStub stub;

        bool hardwareReleased;

        private void RestoreHardware()
        {
            if (hardwareReleased)
            {
                hardwareReleased = false;
                InitHardware();
            }
        }

        public override Android.OS.IBinder OnBind(Android.Content.Intent intent)
        {
            Log.Write("Service OnBind Start", Log.LogType.Debug);
            RestoreHardware();
            if (stub == null)
            {
                stub = new RemoteBarcodeDeviceStub(this);
                Log.Write("Service OnBind new RemoteBarcodeDeviceStub", Log.LogType.Debug);
            }
            Log.Write("Service OnBind End", Log.LogType.Debug);
            return stub;
        }

        public override void OnRebind(Android.Content.Intent intent)
        {
            RestoreHardware();
            base.OnRebind(intent);
        }

        public override bool OnUnbind(Android.Content.Intent intent)
        {
            if (scanner != null || device != null) hardwareReleased = true;

            if (scanner != null)
            {
                scanner.Dispose();
                scanner = null;
            }

            if (device != null)
            {
                device.Dispose();
                device = null;
            }

            stub = null;

            base.OnUnbind(intent);
            return true;
        }
        
        protected static bool willWait = false;
         //helps initialize on restricted Android Q & R
        protected void RequestPermissions(ManualResetEvent mre, String[] permissionsList = null) 
        {
            willWait = false;
            if (permissionsList == null)
               permissionsList = new string[] { Android.Manifest.Permission.WriteExternalStorage, Android.Manifest.Permission.ReadExternalStorage };
             

            Android.Util.Log.Debug("PERMISS", "request enter");
            var guid = RequestPermissionActivity.Run(LR.Get("Request for scanner support service permissions"), this,   permissionsList );
            if (!String.IsNullOrEmpty(guid))
            {
                //нужно получить результаты и запустить сервис
                Android.Util.Log.Debug("PERMISS", "starting thread");
                new Thread(() => 
                {
                    
                    willWait = true;
                    WaitFor(guid, mre);
                })
                {
                    IsBackground = true,
                    Name = "activityStarter"
                }.Start();
            }
            else
            {
                Android.Util.Log.Debug("PERMISS", "permissions already ok");
                if (mre != null) mre.Set();
            }


        }

        protected void WaitFor(String guid, ManualResetEvent mre)
        {
            Android.Util.Log.Debug("PERMISS", "entering wait");
            var ok = RequestPermissionActivity.WaitForPermissionRequestResult(guid);
            if (!ok)
            {
                Android.Util.Log.Debug("PERMISS", "no permissions granted");
                try { Log.Write(LR.GetLog("The necessary rights for the service were not obtained.")); }
                catch (Exception) { }
                if (mre != null) mre.Set();
            }
            else
            {
                Android.Util.Log.Debug("PERMISS", "got permissions");
                Log.Write("got permissions");
                if (mre != null) mre.Set();
                if (willWait && delayedInit) 
                    InitHardware();
            }
        }

        public RemoteBarcodeScannerBase scanner { get; set; }
        public RemoteBarcodeDeviceBase device { get; set; }

        public RemoteBarcodeScannerBase Scanner { get { return scanner; } }
        public RemoteBarcodeDeviceBase Device { get { return device; } }
        
        protected void InitDeviceAndScaner( RemoteBarcodeScannerBase scanner_, RemoteBarcodeDeviceBase device_ = null) {
            scanner = scanner_;
            device = device_;
        }
    }
}
