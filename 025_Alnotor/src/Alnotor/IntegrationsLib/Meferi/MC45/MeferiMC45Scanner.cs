/*
 * Receives barcodes from the device's scan service as broadcast intents with action MEF_ACTION and
 * forwards each "data" extra to OnScan as an Unknown barcode type. The receiver is registered in
 * the constructor and again in OnResume, and unregistered in OnPause and Dispose. The
 * isReceiverRegistered flag keeps these calls paired, so repeats neither register twice nor
 * unregister an absent receiver. On the first run a one-time setup message about trigger mode is
 * queued. IsTurnedOn is only a flag set by the base turn-on/off hooks; OnIntentReceive does not
 * check it before calling OnScan.
 */
using System;
using System.Threading;
using Android.Content;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.IntegrationsLib.Meferi.MC45
{
    internal class MeferiMC45Scanner : BarcodeScanner, IIntentReceiverCallback
    {
        /// <summary>
        /// This text is passed through LR.Get before display, as is the dialog title.
        /// </summary>
        private const string FIRST_RUN_MESSAGE = "You need to open the ScanEdge utility. Then select Settings > Input Settings > Trigger Mode and select Trigger Press from the list.";
        private const string BROADCAST_ACTION = "android.intent.action.MEF_ACTION";
        private readonly Context _context;
        /// <summary>
        /// Built once in the constructor and reused for every register/unregister cycle, so the
        /// instance passed to UnregisterReceiver is always the one that was registered.
        /// </summary>
        private IntentReceiver _receiver;

        private bool isTurnedOn;

        /// <summary>
        /// Запомним регистрацию, едь точно так же при тригерах будут срабатывать(
        /// </summary>
        private bool isReceiverRegistered;

        /// <summary>
        /// Defines whether the device associated with this interface is turned on.
        /// </summary>
        /// <value>True if the device associated with this interface is turned on; otherwise, returns False.</value>
        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
        }

        public MeferiMC45Scanner(Context context)
        {
            // Failures are logged and swallowed, so the object is still constructed; if
            // registration threw, isReceiverRegistered stays false and the next OnResume tries
            // again.
            try
            {
                Log.LogCat("MeferiMC45Scanner", "MeferiIntegration", Log.LogType.Debug);

                _context = context;
                _receiver = new IntentReceiver(this);
                RegisterReceiver();

                // The flag is cleared as soon as the message is queued, before it is actually
                // displayed.
                if (PreferenceUtils.Instance.IsFirstRun)
                {
                    ShowFirstRunMessage();

                    PreferenceUtils.Instance.IsFirstRun = false;
                }
            }
            catch (Exception ex)
            {
                Log.LogCat($"MeferiMC45Scanner ex {ex}", "MeferiIntegration", Log.LogType.Error);
            }
        }

        private void ShowFirstRunMessage()
        {
            try
            {
                // Queued on a thread-pool work item so the constructor returns without waiting.
                // The surrounding try/catch guards only the queuing call, not the work item
                // itself.
                ThreadPool.QueueUserWorkItem(o =>
                {
                    MessageBox.Show(_context, LR.Get(FIRST_RUN_MESSAGE), LR.Get("Initial setup"), MessageBoxButtons.Ok);
                });
            }
            catch (Exception ex)
            {
                Log.LogCat($"ShowFirstRunMessage ex {ex}", "MeferiIntegration", Log.LogType.Error);
            }
        }

        protected override void OnPause()
        {
            UnregisterReceiver();

            base.OnPause();
        }

        protected override void OnResume()
        {
            RegisterReceiver();

            base.OnResume();
        }

        private void RegisterReceiver()
        {
            try
            {
                // The guard makes repeated calls from the constructor and OnResume register only
                // once.
                if (!isReceiverRegistered)
                {
                    // exported: true lets broadcasts sent by another app, such as the scan
                    // service, reach this receiver.
                    _context.SafeRegisterReceiver(_receiver, new IntentFilter(BROADCAST_ACTION), exported: true);
                    isReceiverRegistered = true;
                }
            }
            catch (Exception ex)
            {
                Log.LogCat($"RegisterReceiver ex {ex}", "MeferiIntegration", Log.LogType.Error);
            }
        }

        private void UnregisterReceiver()
        {
            try
            {
                if (isReceiverRegistered)
                {
                    _context.UnregisterReceiver(_receiver);
                    // The flag is cleared only after a successful unregister; if the call throws,
                    // the flag stays true.
                    isReceiverRegistered = false;
                }
            }
            catch (Exception ex)
            {
                Log.LogCat($"UnregisterReceiver ex {ex}", "MeferiIntegration", Log.LogType.Error);
            }
        }

        /// <summary>
        /// Releases resources used by the scanner.
        /// Called from Dispose and finalizer.
        /// </summary>
        /// <param name="disposing">True, when called from Dispose;</param>
        /// false, when called from finalizer.
        protected override void Dispose(bool disposing)
        {
            // Unregisters whether disposing is true or false, so a finalizer call also
            // unregisters; the flag makes a second call do nothing.
            UnregisterReceiver();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Called when a scanner intent is received in the associated BroadcastReceiver.
        /// </summary>
        /// <param name="context">The Context in which the receiver is running.</param>
        /// <param name="intent">The Intent being received.</param>
        public void OnIntentReceive(Context context, Intent intent)
        {
            try
            {
                // GetStringExtra returns null when the extra is absent, and that null is passed on
                // to OnScan unchanged.
                var data = intent.GetStringExtra("data");
                Log.LogCat("OnIntentReceive" + data, "MeferiIntegration", Log.LogType.Debug);

                OnScan(data, Alnotor.Barcoding.BarcodeType.Unknown, true);
            }
            catch (Exception ex)
            {
                Log.LogCat($"OnIntentReceive ex {ex}", "MeferiIntegration", Log.LogType.Error);
            }
        }

        /// <summary>
        /// Turns off the hardware device specified in the specific implementation.
        /// </summary>
        protected override void TurnOffInternal()
        {
            // Only the flag changes; the receiver stays registered and scans are still forwarded.
            isTurnedOn = false;
        }

        /// <summary>
        /// Turns on the hardware device specified in the specific implementation.
        /// </summary>
        protected override void TurnOnInternal()
        {
            isTurnedOn = true;
        }
    }
}
