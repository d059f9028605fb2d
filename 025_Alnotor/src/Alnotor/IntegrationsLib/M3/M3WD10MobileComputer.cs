/*
 * Supports a scanner ring paired over Bluetooth. M3WD10MobileComputer creates the M3WD10Scanner
 * eagerly and requests landscape with the left menu hidden. At construction the scanner checks
 * whether a bonded device whose name contains "wr10" is connected; if not, it walks the user
 * through pairing with three chained dialogs that end in the ring's companion app. Scans arrive as
 * broadcasts on a service action, and the "display" extra is forwarded to OnScan. The receiver is
 * registered in the constructor and on resume and unregistered on pause, while turning on or off
 * only flips a flag.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Bluetooth;
using Android.Content.PM;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.CompactForms;

namespace Alnotor.IntegrationsLib.M3
{
    public class M3WD10MobileComputer : Alnotor.Warehouse.Compact.MobileComputer
    {
        public M3WD10Scanner _scanner;
        Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface _bluetooth;

        public override bool IsHardwareScanner => false;

        public override bool? PreferredActionBarHidden => false;

        public override bool? PreferredLeftMenuLandscapeHidden => true;

        /// <summary>
        /// The layout is fixed to landscape; the action bar stays shown and the left menu is hidden
        /// in that orientation.
        /// </summary>
        public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

        public override BarcodeScanner Scanner
        {
            get { return _scanner; }
        }

        public override BluetoothInterface Bluetooth
        {
            get { return _bluetooth ?? (_bluetooth = new BluetoothInterface()); }
        }

        public M3WD10MobileComputer(Context context)
        {
            // Building the computer builds the scanner, which may open the pairing dialogs at
            // once.
            _scanner = new M3WD10Scanner(context);
        }
    }

    public class M3WD10Scanner : BarcodeScanner, IIntentReceiverCallback
    {
        Context _context;
        List<BluetoothDevice> _connectedDevices = new List<BluetoothDevice>();
        IntentReceiver _receiver;
        IntentFilter _filter;
        private bool _isTurnedOn;
        /// <summary>
        /// Set true once a connected ring is found at construction or a status broadcast reports
        /// "True".
        /// </summary>
        private bool _isWR10Connected = false;

        /// <summary>
        /// Command strings sent verbatim as the m3Cmd extra to the ring service.
        /// </summary>
        static string CMD_PHYSIC_BUTTON_ON = "12#$0100018143@!";
        static string CMD_PHYSIC_BUTTON_OFF = "12#$0100018043@!";
        static string CMD_COMMAND_CONNECT_START = "12#$0100010543@!";

        /// <summary>
        /// The first action is the receiver's filter for messages from the service; the second is
        /// the action for commands sent to it.
        /// </summary>
        static string FROM_SVC_TO_CUSTOM = "com.m3.from.svc.to.custom";
        static string FROM_CUSTOM_TO_SVC = "com.m3.from.custom.to.svc";

        static string EXTRA = "m3Cmd";

        public M3WD10Scanner(Context context)
        {
            _context = context;

            // The name is lowercased before matching and a null Name counts as no match; e.g. a
            // connected bonded device named "WR10-1234" sets the flag and skips the dialogs.
            if (GetConnectedDevices().Any(bd => bd.Name?.ToLower().Contains("wr10") == true))
            {
                _isWR10Connected = true;
            }
            else
            {
                EnableWR10();
            }

            _receiver = new IntentReceiver(this);
            _filter = new IntentFilter();
            _filter.AddAction(FROM_SVC_TO_CUSTOM);

            // Registered without a guard flag; OnPause and OnResume unregister and register it
            // again, logging any failure.
            _context.RegisterReceiver(_receiver, _filter);
        }

        /// <summary>
        /// Only bonded devices are candidates. Connection state comes from calling the Java
        /// isConnected method through reflection on each device. A device whose lookup or call
        /// fails is logged and left out, and a missing manager or adapter yields an empty list,
        /// never null.
        /// </summary>
        public List<BluetoothDevice> GetConnectedDevices()
        {
            var connectedDevices = new List<BluetoothDevice>();
            try
            {
                var bluetoothManager = (BluetoothManager)_context.GetSystemService(Context.BluetoothService);
                if (bluetoothManager == null)
                {
                    return connectedDevices;
                }

                // A null adapter or a null bonded-device set both end as an empty list.
                var bluetoothDevices = bluetoothManager.Adapter?.BondedDevices?.ToList() ?? new List<BluetoothDevice>();
                foreach (var device in bluetoothDevices)
                {
                    try
                    {
                        var method = device.Class.GetMethod("isConnected");
                        // A missing method or a null result leaves isConnected null, which the ==
                        // true test below treats as not connected.
                        var isConnected = (bool?)method?.Invoke(device);
                        if (isConnected == true)
                        {
                            connectedDevices.Add(device);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Write(e);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Write(e);
            }

            return connectedDevices;
        }

        protected override void OnPause()
        {
            try
            {
                _context.UnregisterReceiver(_receiver);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        protected override void OnResume()
        {
            try
            {
                _context.RegisterReceiver(_receiver, _filter);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }
        }

        /// <summary>
        /// Each dialog is opened from the previous one's callback, so the three appear strictly in
        /// sequence. Only the third checks its result before launching the ring app, and a launch
        /// failure is only logged.
        /// </summary>
        private void EnableWR10()
        {
            try
            {
                Log.Write("EnableWR10");
                MessageBox.Show(_context,
                    item1: LR.Get("In order to make the scanner ring work, you must pair it with the device via system Bluetooth settings. If you haven't done this already, please exit the app, navigate to system settings, and pair the ring with the device. Once it's done, reopen the app."),
                    item2: LR.Get("WR10 Scanner Connection"),
                    buttons: MessageBoxButtons.OK,
                    action: delegate (bool ok)
                    {

                        MessageBox.Show(_context,
                            LR.Get(
                                "Should any issues related to the ring's functionality arise, close the app, remove the ring from the list of connected Bluetooth devices, and pair it with the device again as you did the first time."),
                            LR.Get("WR10 Scanner Connection"), MessageBoxButtons.OK, delegate (bool e)
                            {
                                MessageBox.Show(_context,
                                    LR.Get(
                                        "After you click OK, the WR Scan application will open. While in the app, initialize the ring by clicking Scan and selecting it in the list once it appears. Wait until it's connected, then return to the application."),
                                    LR.Get("WR10 Scanner Connection"), MessageBoxButtons.OK, delegate (bool d)
                                    {
                                        // d is the result of the third dialog; the ring app opens
                                        // only when it is true.
                                        if (d)
                                        {
                                            try
                                            {
                                                StartWR10ScanActivity();
                                            }
                                            catch (Exception activityEx)
                                            {
                                                Log.Write(activityEx);
                                            }
                                        }
                                    });
                            });
                    });
            }
            catch (Exception ex)
            {
                Log.Write(ex);
            }
        }

        /// <summary>
        /// Starts the ring app's main activity by explicit component; StartActivity throws if that
        /// activity is not installed, and both callers catch and log this.
        /// </summary>
        private void StartWR10ScanActivity()
        {
            var v = new Intent();
            v.SetComponent(new ComponentName("com.m3.wr10.scan", "com.m3.wr10.scan.MainActivity"));
            if (v != null)
            {
                _context.StartActivity(v);
            }
        }

        public override bool IsTurnedOn
        {
            get { return _isTurnedOn; }
        }

        public void OnIntentReceive(Context context, Intent intent)
        {
            // The status extra must equal exactly "True"; the _isWR10Connected test makes this
            // branch run once.
            if (intent.HasExtra("wr10_status") && intent.GetStringExtra("wr10_status") == "True" && !_isWR10Connected)
            {
                _isWR10Connected = true;
                var i = new Intent();
                i.SetAction(FROM_CUSTOM_TO_SVC);
                i.PutExtra(EXTRA, CMD_COMMAND_CONNECT_START);
            }

            // Display data is forwarded whatever IsTurnedOn says, with the barcode type passed as
            // -1 cast to BarcodeType.
            if (intent.HasExtra("display"))
            {
                string data = intent.GetStringExtra("display");

                this.OnScan(data, unchecked((BarcodeType)(-1)), true);
            }
        }

        /// <summary>
        /// Only the flag changes; no command is sent to the ring.
        /// </summary>
        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;
        }

        protected override void TurnOnInternal()
        {
            _isTurnedOn = true;
        }

        /// <summary>
        /// The base settings are shown only when launching the ring app throws.
        /// </summary>
        public override void ShowSettings()
        {
            try
            {
                StartWR10ScanActivity();
            }
            catch (Exception ex)
            {
                Log.Write(ex);
                base.ShowSettings();
            }
        }

        private void ToggleTrigger(bool enable)
        {
            var intent = new Intent(FROM_CUSTOM_TO_SVC);
            intent.PutExtra(EXTRA, enable ? CMD_PHYSIC_BUTTON_ON : CMD_PHYSIC_BUTTON_OFF);
            _context.SendBroadcast(intent);
        }
    }
}
