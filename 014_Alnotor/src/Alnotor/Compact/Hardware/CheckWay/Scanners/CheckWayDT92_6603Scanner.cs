/*
 * Drives a barcode scanner that is controlled entirely through Android broadcasts. The constructor
 * registers a nested receiver, and scan results arrive through it and are passed on by OnBarcode
 * as unknown-type scans. Turning the scanner on or off sends an open or close action and records
 * the state in turnedOn. Pausing unregisters the receiver and closes the scanner, and resuming
 * registers it again and reopens the scanner if it was on. When the scanner is on, the F9 key is
 * consumed, and releasing it cycles the scanner closed and open.
 */
using System;
using Android.Content;
using Alnotor.Warehouse.Compact;
using Android.Views;
using Alnotor.Barcoding;
using Alnotor.Warehouse;

namespace Alnotor.Compact.Hardware.CheckWay.Scanners
{
    internal class CheckWayDT92_6603Scanner : BarcodeScanner
    {
        private const string Intent_ACTION_CLOSE = "com.jbservice.action.STOP_SCAN";
        private const string Intent_ACTION_OPEN = "com.jbservice.action.OPEN_SCAN";
        private const string Intent_ACTION_SCANRESULT = "com.jbservice.action.GET_SCANDATA";
        private const string Intent_ACTION_START = "com.jbservice.action.START_SCAN";

        private readonly Context context;
        private CheckWayDT92_6603Receiver receiver;
        /// <summary>
        /// Only ToggleState changes this flag, so a pause leaves it set and OnResume can tell
        /// whether to reopen.
        /// </summary>
        protected bool turnedOn;

        public CheckWayDT92_6603Scanner(Context context)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));

            // The receiver is registered here whether or not the scanner is on, so result
            // broadcasts are delivered from construction onward.
            RegisterListeners();
        }

        ~CheckWayDT92_6603Scanner()
        {
            // The finalizer takes the same path as an explicit dispose, so it still unregisters
            // the receiver and sends a close broadcast.
            Dispose(false);
        }

        public override bool IsTurnedOn => turnedOn;

        public bool ReceiverRegistred { get; set; } = false;

        protected override void Dispose(bool disposing)
        {
            UnregisterListeners();
            base.Dispose(disposing);
            GC.SuppressFinalize(this);
        }

        protected void RegisterListeners()
        {
            // This guard stops a second registration of the receiver with the context, because
            // both the constructor and OnResume call this method.
            if (this.ReceiverRegistred)
            {
                return;
            }

            var intentFilter = new IntentFilter();
            intentFilter.AddAction(Intent_ACTION_START);
            intentFilter.AddAction(Intent_ACTION_OPEN);
            intentFilter.AddAction(Intent_ACTION_CLOSE);
            intentFilter.AddAction(Intent_ACTION_SCANRESULT);
            receiver = new CheckWayDT92_6603Receiver(OnBarcode);
            // The filter also admits the start, open and close actions, but OnReceive ignores
            // every action except the scan result.
            context.RegisterReceiver(receiver, intentFilter);

            System.Threading.Thread.Sleep(100);
            this.ReceiverRegistred = true;
        }

        protected void UnregisterListeners()
        {
            // Unregistering happens only while registered, but the close broadcast is sent either
            // way.
            if (this.ReceiverRegistred)
                context.UnregisterReceiver(receiver);
            SendBroadcast(Intent_ACTION_CLOSE);

            System.Threading.Thread.Sleep(100);
            this.ReceiverRegistred = false;
        }

        protected override void OnPause()
        {
            UnregisterListeners();
            SendBroadcast(Intent_ACTION_CLOSE);
        }

        protected override void OnResume()
        {
            RegisterListeners();
            // The pause closed the scanner without clearing the flag, so it is reopened directly
            // when it was on before.
            if (turnedOn)
                SendBroadcast(Intent_ACTION_OPEN);
        }

        protected override void OnGlobalKeyDown(object sender, View.KeyEventArgs e)
        {
            const Android.Views.Keycode TRIGGER = Keycode.F9;

            // A repeat count of zero limits this to the initial press, so auto-repeat events are
            // not marked handled. When the scanner is off, the key stays unhandled.
            if (e.KeyCode == TRIGGER && e.Event.RepeatCount == 0)
            {
                if (turnedOn)
                    e.Handled = true;
            }
        }

        protected override void OnGlobalKeyUp(object sender, View.KeyEventArgs e)
        {
            const Android.Views.Keycode TRIGGER = Keycode.F9;

            if (e.KeyCode == TRIGGER)
            {
                if (turnedOn)
                {
                    e.Handled = true;
                    // On release, the scanner is closed and then opened, so it ends up open again.
                    SendBroadcast(Intent_ACTION_CLOSE);
                    SendBroadcast(Intent_ACTION_OPEN);
                }
            }
        }

        protected override void TurnOnInternal()
        {
            if (!turnedOn)
            {
                ToggleState(true);
            }
        }

        protected override void TurnOffInternal()
        {
            if (turnedOn)
            {
                ToggleState(false);
            }
        }

        private void ToggleState(bool enabled)
        {
            // If the requested state matches the current one, no broadcast is sent. The flag is
            // updated only after the broadcast has been sent.
            if (enabled == turnedOn)
                return;

            SendBroadcast(enabled ? Intent_ACTION_OPEN : Intent_ACTION_CLOSE);
            turnedOn = enabled;
        }

        private void SendBroadcast(string msg)
        {
            var intent = new Intent(msg);
            context.SendBroadcast(intent);
        }

        private void OnBarcode(string data)
        {
            OnScan(data, BarcodeType.Unknown, true);
        }

        private class CheckWayDT92_6603Receiver : BroadcastReceiver
        {
            private readonly Action<string> onScan;

            public CheckWayDT92_6603Receiver(Action<string> onScan)
            {
                this.onScan = onScan;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action == Intent_ACTION_SCANRESULT)
                {
                    // GetStringExtra returns null when the intent has no "data" extra, and that
                    // null is passed straight on to the callback.
                    var data = intent.GetStringExtra("data");
                    onScan(data);
                }
            }
        }
    }
}
