/*
 * Wraps ServicePluginInvoker so that every Invoke first blocks until the permission request named
 * by a guid has finished. If the permissions were denied, the target method is not called and the
 * caller gets a serialized SecurityException string instead, or null if serializing it fails.
 * Because RequestPermissionActivity caches each guid's result, only the first call really waits.
 */
namespace Alnotor.Compact.API23Plus.Utils
{
    using System;

    using Alnotor.PluginInterop;

    public class PluginInvokerPermissionWait : ServicePluginInvoker
    {
        private string _permissionGuid;
        private Action _afterWait;
        /// <summary>
        /// Static, so once any instance runs its callback, no instance of this class runs one
        /// again.
        /// </summary>
        private static bool _afterWaitInvoked;

        public PluginInvokerPermissionWait(object obj, string permissionGuid, Action afterWait)
            : base(obj)
        {
            _permissionGuid = permissionGuid;
            _afterWait = afterWait;
        }

        public override string Invoke(string methodName, string[] @params)
        {
            // Каждый раз перед вызовом метода будем ждать результата запроса прав.
            if (!RequestPermissionActivity.WaitForPermissionRequestResult(_permissionGuid))
            {
                try
                {
                    string exception_string = ObjectSerializer.Serialize(new System.Security.SecurityException("The necessary rights for the service were not obtained."));
                    return exception_string;
                }
                catch (Exception)
                {
                    return null;
                }
            }
            else
            {
                // The callback runs before the first successful delegated call, and only after
                // permissions were granted.
                if (!_afterWaitInvoked && _afterWait != null)
                {
                    _afterWaitInvoked = true;
                    _afterWait();
                }
                return base.Invoke(methodName, @params);
            }
        }
    }
}
