/*
 * Answers whether a process with a given name is running by asking the Android activity service,
 * fetched through the application context on every call.
 */
using Android.App;
using System.Linq;

namespace Alnotor.AndroidUtils
{
    public static class RunningProcess
    {
        static ActivityManager ActivityManager
        {
            get
            {
                // Throws instead of returning null when the service lookup does not yield an
                // ActivityManager.
                return Alnotor.Warehouse.Compact.MainApp.Context.GetSystemService("activity") 
                    as ActivityManager
                    ?? throw new System.NullReferenceException("Failed to get ActivityManager");           
            }
        }

        public static bool Exists(string packageName)
        {        
            // Process names are compared by exact string equality.
            return ActivityManager.RunningAppProcesses.Any(x => x.ProcessName == packageName);
        }
    }
}
