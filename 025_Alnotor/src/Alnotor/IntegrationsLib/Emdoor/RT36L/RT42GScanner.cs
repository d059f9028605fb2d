/*
 * Scanner for the serial-port barcode broadcast that, unlike RD40TE_Scanner, also reads a barcode
 * type name and maps it through a table. Its turn-on, turn-off, pause, resume and dispose
 * overrides use the base flags as guards and log failures. When they throw, they still call the
 * base method, so the base state updates even after an error. ShowSettings launches the main
 * activity of a settings package fixed in the constructor.
 */
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.IntegrationsLib.Emdoor__Saotron_;
using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact.Preferences;
using Android.Content;
using System.Collections.Generic;

namespace Alnotor.IntegrationsLib.Emdoor.RT36L
{
    public class RT42GScanner : EmdoorScanner
    {
        private const string INTENT_BARCODE_DATA = "DATA";

        private readonly string _settingsPackageName;

        /// <summary>
        /// Keys must match the broadcast's type name exactly, case included: "QR" gives QRCode,
        /// while "qr" or an unlisted name gives Undefined.
        /// </summary>
        Dictionary<string, BarcodeType> barcodeTypes = new Dictionary<string, BarcodeType>
        {
            { "UPCA", BarcodeType.UPCA }, { "EAN13", BarcodeType.EAN13 }, { "EAN8", BarcodeType.EAN8 },
            { "CODE128", BarcodeType.Code128 }, { "EAN128", BarcodeType.GS1_128 }, { "PDF417", BarcodeType.PDF417 },
            { "DATAMATRIX", BarcodeType.DataMatrix }, { "GS1_DATAMATRIX", BarcodeType.GS1DataMatrix },
            { "QR", BarcodeType.QRCode }, { "GS1_QR_CODE", BarcodeType.GS1_QRCode },
            { "CODE39", BarcodeType.Code39 }, { "CODE93", BarcodeType.Code93 },
            { "RSSEXPANDED", BarcodeType.RSSExpanded },
        };

        /// <summary>
        /// Sets the flag before calling the base, whose own check then sees it already on and does
        /// nothing, so the net effect is still a single off-to-on transition.
        /// </summary>
        protected override void TurnOnInternal()
        {
            try
            {
                if (!_isTurnedOn)
                {
                    _isTurnedOn = true;
                    base.TurnOnInternal();
                }
            }
            catch (System.Exception e)
            {
                Log.Write("ZalvaVik", e);
                base.TurnOnInternal();
            }
        }

        protected override void TurnOffInternal()
        {
            try
            {
                if (_isTurnedOn)
                {
                    base.TurnOffInternal();
                    _isTurnedOn = false;
                }
            }
            catch (System.Exception e)
            {
                Log.Write("ZalvaVik", e);
                base.TurnOffInternal();
            }
        }

        /// <summary>
        /// Unregisters here and again in the base OnPause. The base call does nothing because the
        /// registered flag was already cleared, and the same holds for OnResume and Dispose.
        /// </summary>
        protected override void OnPause()
        {
            try
            {
                UnregisterReceiver();
                base.OnPause();
            }
            catch (System.Exception e)
            {
                Log.Write("ZalvaVik", e);
                base.OnPause();
            }
        }

        protected override void OnResume()
        {
            try
            {
                RegisterReceiver();
                base.OnResume();
            }
            catch (System.Exception e)
            {
                Log.Write("ZalvaVik", e);
                base.OnResume();
            }
        }

        protected override void Dispose(bool disposing)
        {
            UnregisterReceiver();
            base.Dispose(disposing);
        }

        private string SettingsPackageName => _settingsPackageName;

        protected override string BarcodeIntentFilter => "com.android.serial.BARCODEPORT_RECEIVEDDATA_ACTION";

        protected override (string barcode, BarcodeType barcodeType) GetScanResult(Intent intent)
        {
            string barcode = "";
            string barcodeTypeString = "";
            BarcodeType barcodeType = BarcodeType.Undefined;
            try
            {
                // Missing extras become empty strings, so the barcode is never null. On any
                // exception, the values read so far are returned, and the type stays Undefined if
                // it was not yet resolved.
                barcode = intent.GetStringExtra(INTENT_BARCODE_DATA) ?? "";
                barcodeTypeString = intent.GetStringExtra("barcodeType") ?? "";

                if (barcodeTypes.ContainsKey(barcodeTypeString))
                {
                    barcodeType = barcodeTypes[barcodeTypeString];
                }
                else
                {
                    barcodeType = BarcodeType.Undefined;
                }

                return (barcode, barcodeType);
            }
            catch (System.Exception e)
            {
                Log.Write("ZalvaVik", e);
                return (barcode, barcodeType);
            }
        }

        /// <summary>
        /// Always true, because ShowSettings itself decides between the package launch and the base
        /// behaviour.
        /// </summary>
        public override bool IsSettingsAvailable { get; } = true;

        public override void ShowSettings()
        {
            try
            {
                // The package name is set to a non-empty constant in the constructor, so this
                // branch is the one taken.
                if (!string.IsNullOrEmpty(SettingsPackageName))
                {
                    InvokeBarcodeSettings();
                    return;
                }

                base.ShowSettings();
            }
            catch (System.Exception e)
            {
                Log.Write("ZalvaVik", e);
                base.ShowSettings();
            }
        }


        public override bool ContinuousModeEnabled => false;

        private void InvokeBarcodeSettings()
        {
            try
            {
                var intent = new Intent();
                // Starts the ui.MainActivity class inside the settings package as a new task,
                // since the context may not be an Activity.
                intent.SetClassName(SettingsPackageName, SettingsPackageName + ".ui.MainActivity");
                intent.SetFlags(ActivityFlags.NewTask);
                _context.StartActivity(intent);
            }
            catch (System.Exception e)
            {
                // On failure, a localized error box is shown with the exception message as its
                // second text, and then the error is logged.
                MessageBox.Show(AppPreferencesActivity.TheActivity, LR.Get("Scanner settings error"), LR.Get(e.Message ?? ""));
                Log.Write("ZalvaVik", e);
            }
        }

        /// <summary>
        /// The package is set before the try block so it is valid even if registration throws. The
        /// alert goes to the base constructor, which shows it on first run.
        /// </summary>
        public RT42GScanner(Context context, string settingsAlertMessage = "") : base(context, settingsAlertMessage)
        {
            _settingsPackageName = "com.bld.settings.scan";
            try
            {
                // The base constructor has already tried to register, so this call does nothing
                // unless that attempt failed and left the flag cleared.
                RegisterReceiver();
            }
            catch (System.Exception e)
            {
                Log.Write("ZalvaVik", e);
            }
        }        
    }
}
