/*
 * Exported Android service, reached through the barcode-device plugin intent and guarded by a
 * custom permission, that hands the remote framework a Skorpio4MobileComputer and a
 * Skorpio4Scanner that uses this service as its context. Both factory methods first make sure the
 * shared log file is open, and they return null if construction throws. The service stops itself
 * whenever a client unbinds.
 */
using System;

using Alnotor.Barcoding.Remote;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ZalvaVik.Raltaria;
using Com.Datalogic.Decode;
using System.IO;
using Alnotor;

namespace ZalvaVik.Datalogic
{
    [IntentFilter(new string[] { "com.alnotor.intent.barcodeDevicePlugin" })]
    [Service(Exported = true, Name = "alnotor.com.plugin.datalogicscanner", Permission = "com.alnotor.PluginPermission")]
    class Skorpio4Service : RemoteBarcodeDeviceService
    {
        protected override RemoteBarcodeDeviceBase CreateRemoteBarcodeDevice()
        {
            // Opening the log with deleteOld true removes the old file, but only when this is the
            // first log initialization in the process.
            InitializeLog(true);
            Log.Write("Datalogic service returning device", null, Alnotor.Log.LogType.Verbose);

            try
            {
                return new Skorpio4MobileComputer();
            }
            catch (Exception ex)
            {
                if (Log.IsInitialized) Log.Write(ex);
            }
            return null;
        }

        protected override RemoteBarcodeScannerBase CreateRemoteBarcodeScanner()
        {
            // Failures go to the log file when it is open, and always go to logcat with the type,
            // message and stack trace.
            InitializeLog(false);
            Log.Write("CreateRemoteBarcodeScanner", null, Alnotor.Log.LogType.Verbose);
            try
            {
                return new Skorpio4Scanner(this);
            }
            catch (Exception e)
            {
                if (Log.IsInitialized)
                {
                    Log.Write("error", e, Alnotor.Log.LogType.Error);
                }
                Log.LogCat($"Exception:  {e.GetType()}:{e.Message}", "DL-SCANNER_SERVICE");
                Log.LogCat("Exception:  " + e.StackTrace, "DL-SCANNER_SERVICE");
            }

            Log.Write("Datalogic scanner  End Null", null, Alnotor.Log.LogType.Verbose);
            return null;
        }
        private void InitializeLog(bool deleteOld)
        {
            // Once the log is initialized this returns at once, so whichever factory runs first
            // decides whether the old file is deleted.
            if (Log.IsInitialized) return;

            // The log goes to ZalvaVikv3/Skorpio4.log on external storage, so writing it needs
            // storage access.
            string path = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath
                                        , "ZalvaVikv3");

            path = Path.Combine(path, "Skorpio4.log");
            if (deleteOld && File.Exists(path))
            {
                File.Delete(path);
            }

            Log.Initialize(path, deleteOld, "All", false);

        }

        public override void OnCreate()
        {
            // The icon comes from this app's generated resources.
            base.icon = ZalvaVik.Dl.S4.Resource.Drawable.icon;
            base.OnCreate();
        }

        public override bool OnUnbind(Intent intent)
        {
            // The service stops as soon as a client unbinds, and the base method's return value is
            // passed on.
            base.StopSelf();
            return base.OnUnbind(intent);

        }
    }
}
