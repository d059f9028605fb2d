/*
 * Broadcast receiver that passes the "permission" boolean extra of the received intent to a
 * callback. A missing extra counts as denied, and a null callback is skipped.
 */
using System;
using Android.Content;

namespace Alnotor.Warehouse.Compact.Core.DeviceDependency.USB
{
    public class UsbPermissionReceiver : BroadcastReceiver
    {
        public Action<bool> PermissionCallback;

        public UsbPermissionReceiver(Action<bool> permissionCallback)
        {
            PermissionCallback = permissionCallback;
        }
        
        public override void OnReceive(Context context, Intent intent)
        {
            var isSuccessPermission = intent.GetBooleanExtra("permission", false);
            PermissionCallback?.Invoke(isSuccessPermission);
        }
    }
}
