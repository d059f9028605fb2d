/*
 * Android broadcast receiver that passes each received intent, with its context, to the delegate
 * given at construction.
 */
using Android.Content;
using System;

namespace Alnotor.Compact.Hardware
{
    public class BarcodeReceiver : BroadcastReceiver
    {
        private readonly Action<Context, Intent> _callback;

        public BarcodeReceiver(Action<Context, Intent> callBack)
        {
            _callback = callBack;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // If the receiver was built with a null delegate, broadcasts are ignored.
            _callback?.Invoke(context, intent);
        }
    }
}
