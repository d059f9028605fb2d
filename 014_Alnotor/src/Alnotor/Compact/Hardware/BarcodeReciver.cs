/*
 * Forwards each received broadcast, with its context and intent, to the callback given at
 * construction; a null callback makes receiving do nothing.
 */
using System;
using Android.Content;

namespace Alnotor.Compact.Hardware
{
    public class BarcodeReciver:BroadcastReceiver
    {
        private readonly Action<Context, Intent> _callback;

        public BarcodeReciver(Action<Context, Intent> callBack)
        {
            _callback = callBack;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            if (_callback != null)
            {
                _callback(context, intent);
            }
        }
    }
}
