/*
 * Controls a device's scanner driver by sending it numbered command intents and listening for its
 * broadcast replies. The constructor registers a DriverCommandReceiver for the driver's reply
 * action and then sends the callback-enable command, so the driver starts reporting device info
 * and scan results. Dispose sends the disable command and then unregisters the receiver. The
 * receiver writes the id, keyboard flag and scanner state into the shared _info struct and
 * forwards each decoded barcode to the RSBarcodeScanner, which Scanner creates lazily. Turning the
 * scanner on or off and soft-scan requests only go out as intents, so any state read back comes
 * from the driver's later replies.
 */
using Android.Content;
using Android.OS;
using Alnotor.Compact.Ixvenor;
using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.Compact.Core.IxvenorV5100
{
    public class IxvenorV5100MobileComputer : MobileComputer
    {
        private const string INTENT_NAME = "rs.driver.control";
        /// <summary>
        /// Extra key that holds the command number, both in outgoing commands and in the driver's
        /// replies that OnReceive switches on.
        /// </summary>
        private const string COMMAND_TAG = "Action";

        /// <summary>
        /// Commands 5, 6 and 8 are only sent; 9 is only received and carries a barcode; 7 is sent
        /// to set the state and is also received as the driver's state report.
        /// </summary>
        private const int COMMAND_CALLBACK_ENABLE = 5;
        private const int COMMAND_CALLBACK_DISABLE = 6;
        private const int COMMAND_SET_STATE = 7;
        private const int COMMAND_SCAN_RESULT = 9;
        private const int COMMAND_SOFT_SCAN = 8;
        private const string DRIVER_RESPONSE_INTENT_NAME = "rs.driver";

        private Context _context;
        /// <summary>
        /// A struct held in a field, so the receiver's writes through _self._info change this
        /// instance in place; until the first reply, Id is empty and both flags are false.
        /// </summary>
        private DEVICE_INFO _info;
        public event EventHandler ScannerReady;
        private RSBarcodeScanner _scanner;
        DriverCommandReceiver _receiver;

        /// <summary>
        /// This and HasNumericKeyboard both read the driver-reported keyboard flag, so both are
        /// false until the callback-enable reply arrives.
        /// </summary>
        public override bool HasKeyboard => _info.HasKeyboard;

        public override bool HasNumericKeyboard => _info.HasKeyboard;

        public override bool HasArrows => false;

        public override BarcodeScanner Scanner
        {
            get
            {
                // Created on first access only; OnReceive forwards results with a null-conditional
                // call, so barcodes that arrive before this point are dropped.
                if (_scanner != null)
                    return _scanner;

                _scanner = new RSBarcodeScanner(this, _context);

                return _scanner;
            }
        }

        /// <summary>
        /// The getter returns the last state the driver reported, and the setter only sends a
        /// set-state command, so a read right after a write can still return the old value until a
        /// reply with command 7 arrives.
        /// </summary>
        internal bool ScannerState
        {
            get => _info.State;
            set => CallRSDriverControl(value);
        }

        public IxvenorV5100MobileComputer(Context context)
        {
            _context = context;
            _receiver = new DriverCommandReceiver(this);

            _info.Id = string.Empty;
            _info.HasKeyboard = false;

            // The receiver is registered before the enable command goes out, so the reply to that
            // command can already be received.
            context.RegisterReceiver(_receiver, new IntentFilter(DRIVER_RESPONSE_INTENT_NAME));

            // Asking rs service to send a scan info result
            Intent intent = new Intent(INTENT_NAME);
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra(COMMAND_TAG, COMMAND_CALLBACK_ENABLE);
            context.StartActivity(intent);

            VersionInspector.Inspect(context);
        }

        public override void Dispose()
        {
            // Asking rs service to unsubscribe from scan result
            Intent intent = new Intent(INTENT_NAME);
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra(COMMAND_TAG, COMMAND_CALLBACK_DISABLE);
            _context.StartActivity(intent);

            // The unsubscribe command is sent before the receiver is unregistered.
            _context.UnregisterReceiver(_receiver);

            base.Dispose();
        }

        internal void StartScan()
        {
            Intent intent = new Intent(INTENT_NAME);
            intent.AddFlags(ActivityFlags.NewTask);
            // Soft scan uses command 8 for both directions; State true starts it and false stops
            // it in StopScan.
            intent.PutExtra(COMMAND_TAG, COMMAND_SOFT_SCAN).PutExtra("State", true);
            _context.StartActivity(intent);
        }

        internal void StopScan()
        {
            Intent intent = new Intent(INTENT_NAME);
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra(COMMAND_TAG, COMMAND_SOFT_SCAN).PutExtra("State", false);
            _context.StartActivity(intent);
        }

        protected override string GetDeviceIdInternal()
        {
            // Empty until the info reply arrives; a reply without a DeviceID extra sets it to
            // null, because GetStringExtra returns null for a missing key.
            return _info.Id;
        }

        private void CallRSDriverControl(bool value)
        {
            Intent intent = new Intent(INTENT_NAME);
            intent.AddFlags(ActivityFlags.NewTask);
            intent.PutExtra(COMMAND_TAG, COMMAND_SET_STATE).PutExtra("State", value);
            _context.StartActivity(intent);
        }

        private struct DEVICE_INFO
        {
            public String Id;
            public bool HasKeyboard;
            public bool State;
        }

        private class DriverCommandReceiver : BroadcastReceiver
        {
            private IxvenorV5100MobileComputer _self;

            public DriverCommandReceiver(IxvenorV5100MobileComputer self)
            {
                _self = self;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                // A missing Action extra yields 0, which matches no case, so that intent is
                // ignored, as are unknown command numbers.
                int command = intent.GetIntExtra(COMMAND_TAG, 0);
                switch (command)
                {
                    case COMMAND_CALLBACK_ENABLE:
                        _self._info.Id = intent.GetStringExtra("DeviceID");
                        _self._info.HasKeyboard = intent.GetBooleanExtra("HasKeyboard", false);
                        _self._info.State = intent.GetBooleanExtra("State", false);
                        break;
                    case COMMAND_SCAN_RESULT:
                        // A missing Type extra gives 0, which onBarcode maps to its GS1_128
                        // fallback.
                        _self._scanner?.onBarcode(intent.GetStringExtra("Barcode"), intent.GetIntExtra("Type", 0));
                        break;
                    case COMMAND_SET_STATE:
                        _self._info.State = intent.GetBooleanExtra("State", false);
                        break;
                }
            }
        }
    }
}
