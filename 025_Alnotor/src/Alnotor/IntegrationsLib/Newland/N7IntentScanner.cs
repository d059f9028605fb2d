/*
 * Drives a Newland scanner only by sending broadcast intents: power and scan settings go out as
 * ACTION_BAR_SCANCFG broadcasts, and per-symbology properties as ACTION_BARCODE_CFG broadcasts,
 * with nothing read back. The constructor registers an N7BroadcastReceiver that is handed this
 * scanner and powers the scanner on. On first run it also enables _defaultBarcodeTypes and pushes
 * StartConfig, then clears PreferenceUtils.Instance.IsFirstRun. _isTurnedOn records the last power
 * request that did not throw. The lifecycle overrides keep the receiver registered only while
 * resumed, and Dispose leaves the device powered on.
 */
namespace Alnotor.IntegrationsLib.Newland;

using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Java.IO;

using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Preferences;

public class N7IntentScanner : Alnotor.Barcoding.BarcodeScanner
{
    #region Fields
    private const string BarcodeConfigExtraPower = "EXTRA_SCAN_POWER";

    private const string BarcodeConfigExtraScanAutoEnter = "EXTRA_SCAN_AUTOENT";

    private const string BarcodeConfigExtraScanMode = "EXTRA_SCAN_MODE";

    private const string BarcodeConfigExtraTriggerMode = "EXTRA_TRIG_MODE";

    private const string BarcodeConfigIntent = "ACTION_BAR_SCANCFG";

    private const string BarcodeReadIntentExtraBARCODE_CFG = "ACTION_BARCODE_CFG";

    /// <summary>
    /// Every name DisableAllBarcodeTypes switches off, spelled as the CODE_ID values the scanner
    /// takes, e.g. "DATAMATRIX" and "GS1DATABAR", which are also what ConvertBarcodeToIntentType
    /// returns.
    /// </summary>
    private readonly List<string> _everyBarcodeType = new()
    {
        "PDF417",
        "EAN8",
        "EAN13",
        "CODE128",
        "UCCEAN128",
        "QR",
        "DATAMATRIX",
        "GS1DATABAR",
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
        "CODE93",
        "CODE11",
        "PLSY",
        "MSIPLSY",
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
    /// Enabled once, by FirstRunEnableBarcodeTypes. This code sends nothing for types left out of
    /// this list, so they keep whatever setting the device already has.
    /// </summary>
    private readonly List<string> _defaultBarcodeTypes = new()
    {
        "UPCA",
        "CODE93",
        "CODE39",
        "PDF417",
        "EAN8",
        "EAN13",
        "CODE128",
        "UCCEAN128",
        "QR",
        "DATAMATRIX",
        "GS1DATABAR",        
    };

    private readonly Context _context;

    private readonly N7BroadcastReceiver _receiver;

    /// <summary>
    /// Starts false even though the constructor powers the scanner on, because ToggleScannerPower
    /// never writes it; only TurnOnInternal and TurnOffInternal do.
    /// </summary>
    private bool _isTurnedOn;

    public override bool IsTurnedOn => _isTurnedOn;
    #endregion

    public N7IntentScanner(Context context)
    {
        _context = context;
        _receiver = new N7BroadcastReceiver(_context, this);
        // Register has no effect while already registered, so the later call in OnResume does not
        // add a second receiver.
        _receiver.Register();

        ToggleScannerPower(true);

        // Both setup calls catch and log their own exceptions, so the flag is cleared even when a
        // configuration broadcast failed, and setup is not retried on the next start.
        if (PreferenceUtils.Instance.IsFirstRun)
        {
            FirstRunEnableBarcodeTypes();
            StartConfig();

            PreferenceUtils.Instance.IsFirstRun = false;
        }
    }

    #region Open Methods

    /// <summary>
    /// One try covers the whole loop, so an exception on one type stops the remaining types from
    /// being sent. Besides Enable, UPCA and EAN13 get Digit2 and Digit5 set to "1", QR gets WebSite
    /// set to "1", and every other default type gets only Enable.
    /// </summary>
    public void FirstRunEnableBarcodeTypes()
    {
        try
        {
            foreach (string barcodeType in _defaultBarcodeTypes)
            {
                SetupBarcodeType(barcodeType, "Enable", "1");
                if (barcodeType == "UPCA" || barcodeType == "EAN13")
                {
                    SetupBarcodeType(barcodeType, "Digit2", "1");
                    SetupBarcodeType(barcodeType, "Digit5", "1");
                }
                else if (barcodeType == "QR")
                {
                    SetupBarcodeType(barcodeType, "WebSite", "1");
                }
            }
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Sends a single ACTION_BAR_SCANCFG broadcast carrying scan mode 3, auto-enter 0 and trigger
    /// mode 0. NFT10IntentScanner.StartConfig sends trigger mode 2 instead.
    /// </summary>
    private void StartConfig()
    {
        try
        {
            Intent localIntent = new Intent(BarcodeConfigIntent);
            localIntent.GetBundleExtra("CODE_ID");
            localIntent.PutExtra(BarcodeConfigExtraScanMode, 3);
            localIntent.PutExtra(BarcodeConfigExtraScanAutoEnter, 0);
            localIntent.PutExtra(BarcodeConfigExtraTriggerMode, 0);
            _context.SendBroadcast(localIntent);
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    /// <summary>
    /// Power is the only extra in this broadcast: 1 for on, 0 for off. Unlike TurnOnInternal and
    /// TurnOffInternal, it neither updates _isTurnedOn nor catches exceptions, so callers outside a
    /// try see the exception.
    /// </summary>
    private void ToggleScannerPower(bool enable)
    {
        Intent intent = new Intent(BarcodeConfigIntent);
        intent.PutExtra(BarcodeConfigExtraPower, enable ? 1 : 0);
        _context.SendBroadcast(intent);
    }

    public override void DisableBarcodeType(BarcodeType type)
    {
        try
        {
            SetupBarcodeType(type, "Enable", "0");
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    /// <summary>
    /// With enableOnlyThis, a disable broadcast goes out for every name in _everyBarcodeType before
    /// the enable for the requested type. DisableAllBarcodeTypes logs its own failures, so the
    /// enable is still sent after a failed disable pass.
    /// </summary>
    public override void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
    {
        try
        {
            if (enableOnlyThis)
            {
                DisableAllBarcodeTypes();
            }
            SetupBarcodeType(type, "Enable", "1");
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    private void DisableAllBarcodeTypes()
    {
        try
        {
            foreach (string barcodeType in _everyBarcodeType)
            {
                SetupBarcodeType(barcodeType, "Enable", "0");
            }
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    /// <summary>
    /// Several library types share one CODE_ID. The four GS1 DataBar variants listed all become
    /// "GS1DATABAR", so enabling or disabling any one of them changes the same scanner setting. Any
    /// type not listed, e.g. Isbn13, returns "UNKNOWN", and SetupBarcodeType still broadcasts that
    /// value.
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
                return "GS1DATABAR";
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
                return "DATAMATRIX";
            case BarcodeType.Code49:
                return "CODE49";
            default:
                return "UNKNOWN";
        }
    }

    /// <summary>
    /// Converts the type to its CODE_ID string and delegates to the string overload. Every per-type
    /// configuration path in this class ends in that overload.
    /// </summary>
    private void SetupBarcodeType(BarcodeType barcodeType, string property, string value)
    {
        string barcode = ConvertBarcodeToIntentType(barcodeType);
        SetupBarcodeType(barcode, property, value);
    }

    /// <summary>
    /// Each call sends one ACTION_BARCODE_CFG broadcast with CODE_ID, PROPERTY and VALUE all passed
    /// as strings, e.g. ("QR", "WebSite", "1").
    /// </summary>
    private void SetupBarcodeType(string barcodeType, string property, string value)
    {
        Intent intent = new Intent(BarcodeReadIntentExtraBARCODE_CFG);
        intent.PutExtra("CODE_ID", barcodeType);
        intent.PutExtra("PROPERTY", property);
        intent.PutExtra("VALUE", value);
        _context.SendBroadcast(intent);
    }

    protected override void TurnOffInternal()
    {
        try
        {
            ToggleScannerPower(false);

            // The flag is set only after the broadcast returns. If SendBroadcast throws,
            // _isTurnedOn keeps its old value and the failure shows only in the log.
            _isTurnedOn = false;
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    protected override void TurnOnInternal()
    {
        try
        {
            ToggleScannerPower(true);

            _isTurnedOn = true;
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    /// <summary>
    /// Powers the scanner, then opens the Newland settings activity by explicit class name. NewTask
    /// is set because _context may not be an Activity, and Android requires that flag when starting
    /// an activity from a non-Activity context.
    /// </summary>
    public override void ShowSettings()
    {
        try
        {
            ToggleScannerPower(true);

            Intent intent = new Intent();
            intent.SetClassName("com.nlscan.android.scansettings", "com.nlscan.android.scansettings.MainActivity");
            intent.SetFlags(ActivityFlags.NewTask);
            _context.StartActivity(intent);
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    /// <summary>
    /// While paused, the receiver is unregistered but the scanner is left powered on. All three
    /// steps share one try, so a failure in Unregister also skips base.OnPause.
    /// </summary>
    protected override void OnPause()
    {
        try
        {
            _receiver.Unregister();
            ToggleScannerPower(true);
            base.OnPause();
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    /// <summary>
    /// Because OnPause always powers the scanner on, a scanner that was turned off before the pause
    /// is switched off again here. A scanner that was on needs no extra step.
    /// </summary>
    protected override void OnResume()
    {
        try
        {
            _receiver.Register();

            if (!IsTurnedOn)
            {
                TurnOffInternal();
            }
            base.OnResume();
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
    }

    /// <summary>
    /// Powers the scanner on and marks _isTurnedOn true before the receiver is dropped.
    /// base.Dispose sits outside the try, so it runs even if these steps throw.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        try
        {
            TurnOnInternal();
            _receiver.Unregister();
        }
        catch (Exception localException)
        {
            Log.Write(localException);
        }
        base.Dispose(disposing);
    }
    #endregion
}
