/*
 * Called back by the Android media scanner when a path finishes scanning, it deletes that file if
 * it still exists and then reports the change.
 */
using System;
using System.IO;
using Android.Media;
using Android.Net;
using Android.OS;

namespace Alnotor.Warehouse.Compact
{
    class EmptyDirScanCompletedListener : Java.Lang.Object, MediaScannerConnection.IOnScanCompletedListener
    {
        public void OnScanCompleted(string path, Android.Net.Uri uri)
        {
            try
            {
                // A missing file is skipped, and any error from deleting or notifying is logged
                // below rather than passed on to the scanner.
                if (File.Exists(path))
                {
                    File.Delete(path);
                    Alnotor.Common.NotifyFileChanged(path, false, null);
                }
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex, Alnotor.Log.LogType.Error);
            }
        }
    }
}
