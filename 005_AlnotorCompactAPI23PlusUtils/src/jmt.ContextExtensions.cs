/*
 * Registers and unregisters broadcast receivers on a Context. Registration picks a platform
 * overload by SDK level: at or above the level held in ANDROID_14_API_VERSION it always passes an
 * exported or not-exported flag, and below that it passes a broadcast permission only when one is
 * given. Unregistering tolerates null arguments and logs any failure instead of throwing, so it
 * can be called without tracking whether registration happened.
 */
namespace Alnotor.Compact.API23Plus.Utils
{
    using Android.Content;
    using Android.OS;

    public static class ContextExtensions
    {
        private const int RECEIVER_EXPORTED_RAW = 0x2;
        private const int RECEIVER_NOT_EXPORTED_RAW = 0x4;
        private const int ANDROID_14_API_VERSION = 33;

        public static void SafeRegisterReceiver(
            this Context context,
            BroadcastReceiver receiver,
            IntentFilter filter,
            bool exported = true)
        {
            // A null permission takes the plain two-argument path below that SDK level, and a null
            // permission on the flags call above it.
            SafeRegisterReceiver(
                context: context,
                receiver: receiver,
                filter: filter,
                exported: exported,
                broadcastPermission: null);
        }

        public static void SafeRegisterReceiver(
            this Context context,
            BroadcastReceiver receiver,
            IntentFilter filter,
            bool exported,
            string broadcastPermission)
        {
            // The receiver is checked before the context, so when both are null the exception
            // names receiver; filter is passed through unchecked.
            if (receiver == null)
            {
                throw new System.ArgumentNullException(nameof(receiver));
            }

            if (context == null)
            {
                throw new System.ArgumentNullException(nameof(context));
            }

            // Only this branch uses the exported flag; on lower SDK levels the exported argument
            // has no effect.
            if (Build.VERSION.SdkInt >= (BuildVersionCodes)ANDROID_14_API_VERSION)
            {
                ActivityFlags flags = exported ? (ActivityFlags)RECEIVER_EXPORTED_RAW : (ActivityFlags)RECEIVER_NOT_EXPORTED_RAW;
                context.RegisterReceiver(
                    receiver: receiver,
                    filter: filter,
                    broadcastPermission: broadcastPermission,
                    scheduler: null,
                    flags: flags);
                return;
            }

            // A null or empty permission uses the overload that takes no permission, so an empty
            // string never reaches the platform as a permission name.
            if (string.IsNullOrEmpty(broadcastPermission))
            {
                context.RegisterReceiver(
                    receiver: receiver,
                    filter: filter);
                return;
            }

            context.RegisterReceiver(
                receiver: receiver,
                filter: filter,
                broadcastPermission: broadcastPermission,
                scheduler: null);
        }

        public static void SafeUnregisterReceiver(this Context context, BroadcastReceiver receiver)
        {
            // Null input is a silent no-op rather than an exception, unlike SafeRegisterReceiver.
            if (context == null || receiver == null)
            {
                return;
            }

            // Android throws when the receiver is not registered, for example on a second
            // unregister; both Java and .NET exceptions are logged and swallowed here.
            try
            {
                context.UnregisterReceiver(receiver);
            }
            catch (Java.Lang.Throwable throwable)
            {
                Log.Write(throwable);
            }
            catch (System.Exception e)
            {
                Log.Write(e);
            }
        }
    }
}
