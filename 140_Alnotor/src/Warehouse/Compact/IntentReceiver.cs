using Android.Content;
using Android.OS;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Simple Sharp broadcast receiver.
    /// </summary>
    public sealed class IntentReceiver : BroadcastReceiver
    {
        private readonly IIntentReceiverCallback _IntentReceiver;

        /// <summary>
        /// Default contructor an broadcast receiver.
        /// </summary>
        public IntentReceiver(IIntentReceiverCallback sharpBroadcastReceiver)
        {
            _IntentReceiver = sharpBroadcastReceiver;
        }

        /// <summary>
        /// Will receive the broadcast and notify the implementer.
        /// </summary>
        public override void OnReceive(Context context, Intent intent)
        {
            // Every broadcast is forwarded unchanged, on the main thread unless the receiver was
            // registered with a handler. A null callback from the constructor throws here on the
            // first broadcast.
            _IntentReceiver.OnIntentReceive(context, intent);
        }
    }
}
