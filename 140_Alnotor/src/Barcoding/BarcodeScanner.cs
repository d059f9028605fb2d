using System;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Barcoding
{
    /// <summary>
    /// The device scanner a MobileComputer exposes. Written from its callers: the drivers subclass it and call
    /// OnScan with each code their reader decodes; the client turns it on and off around the forms that read
    /// codes and listens to Scan. The base keeps the on/off state through TurnOnInternal/TurnOffInternal;
    /// drivers of the older form override TurnOn/TurnOff themselves.
    /// </summary>
    public abstract class BarcodeScanner : IDisposable
    {
        public event EventHandler<ScanEventArgs> Scan;

        public abstract bool IsTurnedOn { get; }

        /// <summary>Whether the client shows an on-screen scan button for this scanner.</summary>
        public virtual bool ShowScanButton
        {
            get { return true; }
        }

        public virtual bool IsSettingsAvailable
        {
            get { return false; }
        }

        public virtual void TurnOn()
        {
            if (!IsTurnedOn)
                TurnOnInternal();
        }

        public virtual void TurnOff()
        {
            if (IsTurnedOn)
                TurnOffInternal();
        }

        protected virtual void TurnOnInternal()
        {
        }

        protected virtual void TurnOffInternal()
        {
        }

        public virtual void ShowSettings()
        {
        }

        public virtual void EnableBarcodeType(BarcodeType type, bool enableOnlyThis)
        {
        }

        public virtual void DisableBarcodeType(BarcodeType type)
        {
        }

        public virtual void EnableDefaultBarcodeTypes()
        {
        }

        public virtual void BackupSymbologySettings()
        {
        }

        public virtual void RestoreSymbologySettings()
        {
        }

        /// <summary>Starts the scan engine's module (the CE drivers that hold one: 090's CipherLab 9200 imager).</summary>
        public virtual void StartScannerModule()
        {
        }

        public virtual void StopScannerModule()
        {
        }

        /// <summary>Raises Scan; returns true when a handler consumed the code.</summary>
        protected bool OnScan(string barcode, BarcodeType barcodeType)
        {
            ScanEventArgs args = new ScanEventArgs(barcode, barcodeType, true);
            EventHandler<ScanEventArgs> handler = Scan;
            if (handler != null)
                handler(this, args);
            return args.Handled;
        }

        protected bool OnScan(string barcode)
        {
            return OnScan(barcode, (BarcodeType)(-1));
        }

        public virtual void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (IsTurnedOn)
                TurnOffInternal();
        }

        /// <summary>Raises Scan from a driver's broadcast receiver (the Android drivers' form); canChooseProcessing
        /// lets the client pick how to process the code, where it offers a choice.</summary>
        public bool OnScan(string barcode, BarcodeType barcodeType, bool canChooseProcessing = true)
        {
            return OnScan(barcode, barcodeType);
        }

        /// <summary>The client's activity is paused or resumed (the Android drivers release and take their scanner
        /// service there); a scanner without a service does nothing.</summary>
        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        /// <summary>Stops scanning until the client takes the code just read (it turns the scanner on again for the
        /// next one).</summary>
        protected void TurnOffAfterSuccessScan()
        {
            TurnOff();
        }

        /// <summary>OnScan as the CipherLab drivers (072, 110) name it.</summary>
        protected bool RaiseScan(string barcode, BarcodeType barcodeType)
        {
            return OnScan(barcode, barcodeType);
        }

        /// <summary>Whether the scanner keeps reading without the trigger (the drivers with a continuous mode say).</summary>
        public virtual bool ContinuousModeEnabled
        {
            get { return false; }
        }

        /// <summary>Whether the scanner is turned on again when the client's activity resumes; the drivers that take
        /// their scanner back themselves clear it (nothing in the WinForms client pauses a scanner).</summary>
        protected bool isNeedTurnOnAfterResume = true;

        /// <summary>The scanner module's serial number, null where the driver cannot read it.</summary>
        public virtual string Serial
        {
            get { return null; }
        }

        /// <summary>The Android forms' global key events (a scan trigger pressed and released), which the Android
        /// drivers override; the WinForms client raises none.</summary>
        protected virtual void OnGlobalKeyDown(object sender, Android.Views.View.KeyEventArgs e)
        {
        }

        protected virtual void OnGlobalKeyUp(object sender, Android.Views.View.KeyEventArgs e)
        {
        }

        /// <summary>Takes (and releases) the device's decoder service; a scanner without one has nothing to take.</summary>
        public virtual bool ConnectToDecoder()
        {
            return true;
        }

        public virtual bool DisconnectFromDecoder()
        {
            return true;
        }

        /// <summary>Presses and releases the scan trigger from the program (the Symbol drivers, 081); a scanner with no
        /// software trigger does nothing.</summary>
        public virtual void DownSoftwareTrigger()
        {
        }

        public virtual void UpSoftwareTrigger()
        {
        }

        /// <summary>The continuous scan mode of the Android drivers that have one (the scanner stays on between codes,
        /// with a delay between two reads); the WinForms client offers none.</summary>
        public virtual bool ContinuousModeSupported
        {
            get { return false; }
        }

        public virtual void SetContinuousScanDelay(int value)
        {
        }

        protected virtual bool EnableContinuousModeInternal()
        {
            return false;
        }

        protected virtual bool DisableContinuousModeInternal()
        {
            return false;
        }

        protected void InitializeContinuousSettings(Android.Content.Context context)
        {
        }

        protected void ShowContinuousProcessingIfNeed()
        {
        }

        /// <summary>The scanner's page of the Android settings screen (IsSettingsAvailable): built, bound to its view, and
        /// applied when the screen closes.</summary>
        public virtual bool SettingsOnCreatePreferences(AndroidX.Preference.PreferenceFragmentCompat parentFragment, Android.OS.Bundle bundle, string s)
        {
            return false;
        }

        public virtual void SettingsOnViewCreated(AndroidX.Preference.PreferenceFragmentCompat parentFragment, Android.Views.View view, Android.OS.Bundle savedInstanceState)
        {
        }

        public virtual void SettingsUpdateOnPreferenceActivityExit()
        {
        }

        /// <summary>What a scanner that reads while it is off (not in a scanning window) shows: Android's USB scanner.</summary>
        protected const string BALOON_MESSAGE_DONT_SCAN_WINDOW = "Scanning is not available in this window";

        /// <summary>The codes read in continuous mode that wait for the client, and the clearing of a read not yet
        /// taken when the trigger is released: the WinForms client takes each code as it is read, so none wait.</summary>
        protected readonly System.Collections.Generic.Queue<ScanEventArgs> scanQueue = new System.Collections.Generic.Queue<ScanEventArgs>();

        protected void CleanTemporaryBuffer()
        {
        }
    }
}
