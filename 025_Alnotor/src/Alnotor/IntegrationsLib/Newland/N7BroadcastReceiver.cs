/*
 * Registers and unregisters, on the given Context, an NLReceiver built with the N7IntentScanner
 * and filtered to the "com.nlscan.android.scan.ACTION" broadcast. IsRegistered makes both calls
 * idempotent: a second Register is ignored, and Unregister does nothing when not registered.
 */
namespace Alnotor.IntegrationsLib.Newland;

using Android.Content;
using Android.OS;
using Alnotor.Warehouse.Compact;

public class N7BroadcastReceiver
{
    private Context context;
    private readonly N7IntentScanner _intentScanner;

    private NLReceiver receiver;

    private bool IsRegistered { get; set; }

    public N7BroadcastReceiver(Context context, N7IntentScanner intentScanner)
    {
        this.context = context;
        _intentScanner = intentScanner;
    }

    public void Register()
    {
        if (this.IsRegistered)
        {
            return;
        }

        // A fresh NLReceiver is built on every registration and dropped on Unregister, so each
        // register/unregister cycle uses its own instance.
        this.receiver = new NLReceiver(_intentScanner);
        this.context.SafeRegisterReceiver(this.receiver, new IntentFilter("com.nlscan.android.scan.ACTION"));
        this.IsRegistered = true;
    }

    public void Unregister()
    {
        if (this.IsRegistered)
        {
            this.context.UnregisterReceiver(receiver);
            this.receiver = null;
            this.IsRegistered = false;
        }
    }
}
