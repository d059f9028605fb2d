/*
 * Drives a Newland scanner through broadcast intents in both directions. Configuration and power
 * go out as broadcasts, and decoded results come back as "nlscan.action.SCANNER_RESULT" broadcasts
 * that an IntentReceiver passes to OnIntentReceive. The constructor registers that receiver,
 * powers the scanner on, and runs first-run setup tracked by a "firstrun" string in the default
 * shared preferences. Turning on and off here changes the three hardware trigger modes, not
 * scanner power. OnPause saves the on/off state and OnResume restores it. Accepted results have
 * their numeric type mapped to a BarcodeType and are passed to OnScan.
 */
namespace Alnotor.IntegrationsLib.Newland;

using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Alnotor.Barcoding;
using Alnotor.Compact.Core.Android;
using Alnotor.Compact.API23Plus.Utils;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

public class NFT10IntentScanner : BarcodeScanner, IIntentReceiverCallback
{
    #region Fields
    public const string barcodeConfigExtraPower = "EXTRA_SCAN_POWER";

    public const string barcodeConfigExtraScanAutoEnter = "EXTRA_SCAN_AUTOENT";

    public const string barcodeConfigExtraScanInterval = "EXTRA_SCAN_INTERVAL";

    public const string barcodeConfigExtraScanLed = "EXTRA_SCAN_NOTY_LED";

    public const string barcodeConfigExtraScanMode = "EXTRA_SCAN_MODE";

    public const string barcodeConfigExtraScanSound = "EXTRA_SCAN_NOTY_SND";

    public const string barcodeConfigExtraTriggerMode = "EXTRA_TRIG_MODE";

    public const string barcodeConfigIntent = "ACTION_BAR_SCANCFG";

    public const string barcodeReadIntent = "nlscan.action.SCANNER_RESULT";

    public const string barcodeReadIntentExtraBARCODE_CFG = "ACTION_BARCODE_CFG";

    public const string barcodeReadIntentExtraBarcode = "SCAN_BARCODE1";

    public const string barcodeReadIntentExtraBarcodeType = "SCAN_BARCODE_TYPE";

    public const string barcodeReadIntentExtraState = "SCAN_STATE";

    /// <summary>
    /// Names broadcast by ToggleAllBarcodeTypes, one Enable broadcast each. DataMatrix and GS1
    /// DataBar appear here as "DM" and "RSS", matching ConvertBarcodeToIntentType in this class.
    /// </summary>
    private List<string> allBarcode = new()
    {
        "PDF417",
        "EAN8",
        "EAN13",
        "CODE128",
        "UCCEAN128",
        "QR",
        "DM",
        "RSS",
        "AIM128",
        "ISSN",
        "ISBN",
        "UPCE",
        "UPCA",
        "ITF",
        "ITF6",
        "ITF14",
        "MATRIX25",
        "IND25",
        "STD25",
        "CODE39",
        "CODABAR",
        "CODE93",
        "CODE11",
        "PLSY",
        "MSIPLSY",
        "RSS",
        "PDF417",
        "QR",
        "DM",
        "CSC",
        "AZTEC",
        "MICROPDF",
        "MICROQR",
        "COMPOSITE",
        "MAXICODE",
        "DOTCODE",
        "CODABAR",
        "CODE49",
        "CODE16K"
    };

    /// <summary>
    /// Enabled on first run by TurnOnDefaultBarcodeTypes.
    /// </summary>
    private List<string> defaultBarcode = new()
    {
        "PDF417",
        "EAN8",
        "EAN13",
        "CODE128",
        "UCCEAN128",
        "QR",
        "DM",
        "RSS",
    };

    private Context context;

    private bool isTurnedOn;

    private IntentReceiver receiver;

    /// <summary>
    /// Written in OnPause and read in OnResume. It defaults to false, so an OnResume with no
    /// earlier OnPause turns the triggers off.
    /// </summary>
    private bool savedStateTurnedOn;
    #endregion
    #region Constructors
    /// <summary>
    /// The first-run flag is stored before the default types and StartConfig are sent, so if those
    /// broadcasts throw, setup is not repeated on a later start.
    /// </summary>
    public NFT10IntentScanner(Context context)
    {
        this.context = context;
        RegisterReceiver();
        ToggleScan(true);
        if (IsFirstRun())
        {
            SetFirstRun();
            TurnOnDefaultBarcodeTypes();
            StartConfig();
        }
    }
    #endregion

    public override bool IsTurnedOn => isTurnedOn;

    /// <summary>
    /// The same Intent is reused for the EAN13 extras. Each PutExtra replaces the value under the
    /// same key, so every broadcast carries only the current PROPERTY/VALUE pair. Only EAN13 gets
    /// Digit2 and Digit5 here; UPCA and QR get no extra properties.
    /// </summary>
    private void TurnOnDefaultBarcodeTypes()
    {
        foreach (string barcode in this.defaultBarcode)
        {
            Intent intent = new(barcodeReadIntentExtraBARCODE_CFG);
            intent.PutExtra("CODE_ID", barcode);
            intent.PutExtra("PROPERTY", "Enable");
            intent.PutExtra("VALUE", "1");
            this.context.SendBroadcast(intent);

            if (barcode == "EAN13")
            {
                intent.PutExtra("CODE_ID", barcode);
                intent.PutExtra("PROPERTY", "Digit2");
                intent.PutExtra("VALUE", "1");
                this.context.SendBroadcast(intent);

                intent.PutExtra("CODE_ID", barcode);
                intent.PutExtra("PROPERTY", "Digit5");
                intent.PutExtra("VALUE", "1");
                this.context.SendBroadcast(intent);
            }            
        }
    }    

    #region Overrides
    /// <summary>
    /// Records IsTurnedOn before disabling the triggers, so OnResume can tell whether to turn them
    /// back on. Scanner power and the receiver are left as they are.
    /// </summary>
    protected override void OnPause()
    {
        this.savedStateTurnedOn = this.IsTurnedOn;
        ToggleButtonScaner(false);
    }

    /// <summary>
    /// Restores the state saved by OnPause: triggers back on if the scanner was on, otherwise they
    /// stay disabled and isTurnedOn is set false.
    /// </summary>
    protected override void OnResume()
    {
        if (this.savedStateTurnedOn)
        {
            TurnOnInternal();
        }
        else
        {
            TurnOffInternal();
        }
    }

    /// <summary>
    /// Re-enables the hardware triggers on teardown so the device is not left with dead scan
    /// buttons. The receiver is unregistered here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        Deinitialize();
        // Clearing the field makes a second Dispose skip UnregisterReceiver.
        if (receiver != null)
        {
            context.UnregisterReceiver(receiver);
            receiver = null;
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Only the trigger modes change. Scanner power stays as ToggleScan last set it.
    /// </summary>
    protected override void TurnOffInternal()
    {
        ToggleButtonScaner(false);
        this.isTurnedOn = false;
    }

    protected override void TurnOnInternal()
    {
        ToggleButtonScaner(true);
        this.isTurnedOn = true;
    }

    /// <summary>
    /// Sends power on but leaves the trigger modes unchanged, so the triggers stay as
    /// TurnOnInternal or TurnOffInternal left them.
    /// </summary>
    public override void ShowSettings()
    {
        ToggleScan(true);

        Intent intent = new();
        intent.SetClassName("com.nlscan.android.scansettings", "com.nlscan.android.scansettings.MainActivity");
        intent.SetFlags(ActivityFlags.NewTask);
        this.context.StartActivity(intent);
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// The four GS1 DataBar variants listed map to "RSS" and DataMatrix maps to "DM". Types that
    /// ConvertIntentToBarcodeType can return but that have no case here, such as GSDBarExpanded or
    /// Isbn13, fall through to "UNKNOWN".
    /// </summary>
    private string ConvertBarcodeToIntentType(BarcodeType barcodeType)
    {
        switch (barcodeType)
        {
            case BarcodeType.Code128:
                return "CODE128";
            case BarcodeType.Gs128:
                return "UCCEAN128";
            case BarcodeType.Isbn10:
                return "ISBN";
            case BarcodeType.Ean8:
                return "EAN8";
            case BarcodeType.Ean13:
                return "EAN13";
            case BarcodeType.UpcE0:
                return "UPCE";
            case BarcodeType.UpcA:
                return "UPCA";
            case BarcodeType.Code39:
                return "CODE39";
            case BarcodeType.Code93:
                return "CODE93";
            case BarcodeType.Codabar:
                return "CODABAR";
            case BarcodeType.Csc:
                return "CSC";
            case BarcodeType.Itf:
                return "ITF";
            case BarcodeType.Industrial25:
                return "IND25";
            case BarcodeType.Matrix25:
                return "MATRIX25";
            case BarcodeType.Code11:
                return "CODE11";
            case BarcodeType.Plessey:
                return "PLSY";
            case BarcodeType.GSDBarUnlimited:
            case BarcodeType.GSDBarOmni:
            case BarcodeType.GSDBarLimited:
            case BarcodeType.GSDBarTruncated:
                return "RSS";
            case BarcodeType.Pdf417:
                return "PDF417";
            case BarcodeType.MicroPdf417:
                return "MICROPDF";
            case BarcodeType.QrCode:
                return "QR";
            case BarcodeType.MicroQrCode:
                return "MICROQR";
            case BarcodeType.Aztec:
                return "AZTEC";
            case BarcodeType.DataMatrix:
                return "DM";
            case BarcodeType.Code49:
                return "CODE49";
            default:
                return "UNKNOWN";
        }
    }

    /// <summary>
    /// Maps the integer SCAN_BARCODE_TYPE extra to a library type. Several values collapse into one
    /// type: 3, 4 and 5 all give Gs128; 8, 11 and 12 give Ean13; 37 and 38 give Isbn13. Any
    /// unlisted value, including the -1 used when the extra is missing, gives UnknownBarcode.
    /// </summary>
    private BarcodeType ConvertIntentToBarcodeType(int value)
    {
        switch (value)
        {
            case 2:
                return BarcodeType.Code128;
            case 3:
            case 4:
            case 5:
                return BarcodeType.Gs128;
            case 6:
                return BarcodeType.Isbn10;
            case 7:
                return BarcodeType.Ean8;
            case 8:
            case 11:
            case 12:
                return BarcodeType.Ean13;
            case 9:
                return BarcodeType.UpcE0;
            case 10:
                return BarcodeType.UpcA;
            case 13:
                return BarcodeType.Code39;
            case 14:
                return BarcodeType.Code93;
            case 16:
                return BarcodeType.Codabar;
            case 22:
                return BarcodeType.Csc;
            case 23:
                return BarcodeType.Itf;
            case 25:
                return BarcodeType.Industrial25;
            case 24:
                return BarcodeType.Matrix25;
            case 27:
                return BarcodeType.Code11;
            case 28:
                return BarcodeType.Plessey;
            case 30:
                return BarcodeType.GSDBarUnlimited;
            case 31:
                return BarcodeType.GSDBarLimited;
            case 32:
                return BarcodeType.GSDBarOmni;
            case 33:
                return BarcodeType.GSDBarExpanded;
            case 35:
                return BarcodeType.GsDBarStackedOmni;
            case 37:
            case 38:
                return BarcodeType.Isbn13;
            case 39:
                return BarcodeType.Code49;
            case 43:
                return BarcodeType.GSDBarTruncated;
            case 256:
                return BarcodeType.Pdf417;
            case 257:
                return BarcodeType.MicroPdf417;
            case 258:
                return BarcodeType.QrCode;
            case 259:
                return BarcodeType.MicroQrCode;
            case 260:
                return BarcodeType.Aztec;
            case 261:
                return BarcodeType.DataMatrix;
            case 262:
                return BarcodeType.Maxicode;
            case 268:
                return BarcodeType.GSDPatternUnlimited;
            case 269:
                return BarcodeType.GSDPatternLimited;
            case 270:
                return BarcodeType.GSDPatternOmni;
            case 512:
                return BarcodeType.HanXinCode;
            case 515:
                return BarcodeType.NecCode93;
            case 516:
                return BarcodeType.Dotcode;
            default:
                return BarcodeType.UnknownBarcode;
        }
    }

    /// <summary>
    /// Called only from Dispose; it turns all three triggers back on.
    /// </summary>
    private void Deinitialize()
    {
        ToggleButtonScaner(true);
    }

    private bool IsFirstRun()
    {
        // The flag is stored as a string. A missing key reads as "true", and any stored value
        // other than exactly "true" counts as not first run.
        return PreferenceManager.GetDefaultSharedPreferences(this.context).GetString("firstrun", "true") == "true";
    }

    private void SetFirstRun()
    {
        // Apply updates the in-memory preferences at once and writes to disk in the background, so
        // IsFirstRun sees "false" right after this call.
        PreferenceManager.GetDefaultSharedPreferences(this.context).Edit().PutString("firstrun", "false").Apply();
    }

    /// <summary>
    /// These first checks sit outside the try below, so anything they throw reaches the catch in
    /// OnIntentReceive. The scan is accepted only when SCAN_STATE is exactly "ok" (case-sensitive)
    /// and SCAN_BARCODE1 is present and non-empty. Otherwise the broadcast is ignored without
    /// logging.
    /// </summary>
    private void OnIntentBarcode(Intent intent)
    {
        if (!intent.HasExtra(barcodeReadIntentExtraState))
        {
            return;

        }
        string state = intent.GetStringExtra(barcodeReadIntentExtraState);
        try
        {
            if (string.IsNullOrEmpty(state) || !(state == "ok") || !intent.HasExtra(barcodeReadIntentExtraBarcode))
            {
                return;
            }

            string barcodeString = intent.GetStringExtra(barcodeReadIntentExtraBarcode);
            if (string.IsNullOrEmpty(barcodeString))
            {
                return;
            }

            // The type extra is optional. Without it, -1 is passed on and maps to UnknownBarcode,
            // while the barcode text is still delivered.
            int barcodeTypeValue = -1;
            if (intent.HasExtra(barcodeReadIntentExtraBarcodeType))
            {
                barcodeTypeValue = intent.GetIntExtra(barcodeReadIntentExtraBarcodeType, -1);
            }

            // Runs only for accepted scans, and before OnScan; if it throws, OnScan is skipped and
            // only the exception message is logged.
            TurnOffAfterSuccessScan();
            this.OnScan(barcodeString, this.ConvertIntentToBarcodeType(barcodeTypeValue));
        }

        catch (Exception ex)
        {
            Log.Write(ex.Message);
        }
    }

    /// <summary>
    /// Called once, from the constructor. The receiver gets this instance as its callback and is
    /// filtered to the result action; Dispose unregisters it.
    /// </summary>
    private void RegisterReceiver()
    {
        receiver = new IntentReceiver(this);
        ContextExtensions.SafeRegisterReceiver(context, receiver, new IntentFilter(barcodeReadIntent), true);
    }

    /// <summary>
    /// Powers the scanner first, then sends scan mode 3, auto-enter 0 and trigger mode 2 in one
    /// config broadcast.
    /// </summary>
    private void StartConfig()
    {
        ToggleScan(true);
        Intent intent = new(barcodeConfigIntent);
        intent.GetBundleExtra("CODE_ID");
        intent.PutExtra(barcodeConfigExtraScanMode, 3);
        intent.PutExtra(barcodeConfigExtraScanAutoEnter, 0);
        intent.PutExtra(barcodeConfigExtraTriggerMode, 2);
        context.SendBroadcast(intent);
    }

    /// <summary>
    /// Sends the stop action with no extras.
    /// </summary>
    private void StopScan()
    {
        Intent intent = new("nlscan.action.STOP_SCAN");
        context.SendBroadcast(intent);
    }

    /// <summary>
    /// Sends one Enable broadcast per entry in allBarcode, with "1" or "0" for every name alike.
    /// </summary>
    private void ToggleAllBarcodeTypes(bool enable)
    {
        foreach (string barcode in allBarcode)
        {
            Intent localIntent = new(barcodeReadIntentExtraBARCODE_CFG);
            localIntent.PutExtra("CODE_ID", barcode);
            localIntent.PutExtra("PROPERTY", "Enable");
            localIntent.PutExtra("VALUE", enable ? "1" : "0");
            this.context.SendBroadcast(localIntent);
        }
    }

    /// <summary>
    /// Sends one broadcast for the mapped CODE_ID. An unmapped type is still sent, as "UNKNOWN".
    /// </summary>
    private void ToggleBarcodeTypes(bool enable, BarcodeType barcodeType)
    {
        string barcode = ConvertBarcodeToIntentType(barcodeType);
        Intent intent = new(barcodeReadIntentExtraBARCODE_CFG);
        intent.PutExtra("CODE_ID", barcode);
        intent.PutExtra("PROPERTY", "Enable");
        intent.PutExtra("VALUE", enable ? "1" : "0");
        context.SendBroadcast(intent);
    }

    /// <summary>
    /// One config broadcast sets the left, right and main trigger modes to the same value, 1 or 0.
    /// </summary>
    private void ToggleButtonScaner(bool enable)
    {
        Intent intent = new(barcodeConfigIntent);
        intent.PutExtra("TRIGGER_MODE_LEFT", enable ? 1 : 0);
        intent.PutExtra("TRIGGER_MODE_RIGHT", enable ? 1 : 0);
        intent.PutExtra("TRIGGER_MODE_MAIN", enable ? 1 : 0);
        context.SendBroadcast(intent);
    }

    /// <summary>
    /// Sets only EXTRA_SCAN_POWER (1 or 0) and leaves isTurnedOn unchanged.
    /// </summary>
    private void ToggleScan(bool enable)
    {
        Intent intent = new(barcodeConfigIntent);
        intent.PutExtra(barcodeConfigExtraPower, enable ? 1 : 0);
        context.SendBroadcast(intent);
    }
    #endregion
    #region ICustomIntentReceiver
    /// <summary>
    /// The context argument is not used. This catch logs failures from the unguarded checks at the
    /// top of OnIntentBarcode, so an exception there does not escape the receiver.
    /// </summary>
    public void OnIntentReceive(Context context, Intent intent)
    {
        try
        {
            this.OnIntentBarcode(intent);
        }
        catch (Exception e)
        {
            Log.Write("Error getting barcode", e);
        }
    }
    #endregion
}
