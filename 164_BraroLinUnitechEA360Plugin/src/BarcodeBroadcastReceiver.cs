/*
 * Forwards each received intent and its context to BroadcastReceived subscribers; the empty
 * starting delegate lets the event be raised with none attached.
 */
using System;
using Android.App;
using Android.Content;
using Alnotor;

namespace BraroLin.UnitechEA360Plugin
{
    [BroadcastReceiver(Enabled = true, Exported = false)]
    class BarcodeBroadcastReceiver : BroadcastReceiver
    {
        public event EventHandler<BroadcastReceivedEventArgs> BroadcastReceived = delegate { };

        public override void OnReceive(Context context, Intent intent)
        {
            // A handler exception is logged so it never escapes OnReceive.
            try
            {
                BroadcastReceived(this, new BroadcastReceivedEventArgs(context, intent));
            }
            catch (Exception ex)
            {
                Log.Write("Ошибка обработки бродкаста:", ex);
            }
        }
    }
}
