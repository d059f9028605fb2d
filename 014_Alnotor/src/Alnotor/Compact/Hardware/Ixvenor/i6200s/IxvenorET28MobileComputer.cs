/*
 * Describes the ET28 handheld as having arrow keys and both numeric and full keyboards. It builds
 * the device id from the vendor scanner's serial, falling back to a system property. Also defines
 * a camera-based scanner whose on and paused states are kept only in its own fields.
 */
using Android.Media;
using Android.OS;
using Alnotor.Common;
using Alnotor.Warehouse.Compact;
using System;

namespace Alnotor.Compact.Hardware.Ixvenor.i6200s
{
    public class IxvenorET28MobileComputer : IxvenorMobileComputer
    {
        public override bool HasArrows => true;

        public override bool HasNumericKeyboard => true;

        public override bool HasKeyboard => true;

        /// <summary>
        /// Builds an id as IXVENOR-&lt;model&gt;-&lt;serial&gt;, e.g. "IXVENOR-i6200S-ABC123".
        /// </summary>
        protected override string GetDeviceIdInternal()
        {
            // Returns one of four results: the vendor serial id, the ro.serialno fallback id, an
            // ErrorId marker when both are empty, or "UNKNOWN" on any exception.
            try
            {
                SytaTo.Scanner sytaTo = new SytaTo.Scanner();

                string serial = "";
                if (sytaTo != null)
                {
                    // Calls GetSerial repeatedly for up to 5000 ms until it returns a non-empty
                    // string; false means the wait timed out.
                    var isEntryFromRSSerial = System.Threading.SpinWait.SpinUntil(() => !string.IsNullOrEmpty(sytaTo.GetSerial()), 5000);
                    if (!isEntryFromRSSerial)
                    {
                        Log.Write("NoSerialOrOldAPI. GetSerial() function timed out. DeviceID not received", Log.LogType.Error);
                        serial = DeviceDependency.SystemProperties.GetProp("ro.serialno");
                        if (!string.IsNullOrEmpty(serial))
                            return $"{"IXVENOR-" + Build.Model}-{serial}";
                        return "ErrorId[NoSerialOrOldAPI]";
                    }
                    // The serial is read again here, because SpinUntil reports only whether the
                    // condition became true.
                    serial = sytaTo.GetSerial();
                }
                return $"{"IXVENOR-" + Build.Model}-{serial}";
            }
            catch (Exception ex)
            {
                Log.Write("Ixvenor serialnumber error", ex, Log.LogType.Error);
                return "UNKNOWN";
            }
        }
    }

    class IxvenorU2BarcodeScanner : AndroidCameraScanner
    {
        public IxvenorU2BarcodeScanner() : base()
        {
        }

        private bool _isTurnedOn;
        /// <summary>
        /// Marked volatile so a pause set on one thread is seen by another thread reading IsPaused
        /// without a lock.
        /// </summary>
        private volatile bool _isPaused;
        private bool _useEAN128Formatting;

        protected override bool UseEAN128Formatting { get => this._useEAN128Formatting; set => this._useEAN128Formatting = value; }

        protected override bool IsPaused
        {
            get { return this._isPaused; }
            set { this._isPaused = value; }
        }

        public override bool IsTurnedOn => this._isTurnedOn;
        /// <summary>
        /// Turning on or off only flips the flag that IsTurnedOn reports.
        /// </summary>
        protected override void TurnOnInternal()
        {
            this._isTurnedOn = true;
        }
        protected override void TurnOffInternal()
        {
            this._isTurnedOn = false;
        }

        protected override void OnPause()
        {
            this._isPaused = true;
        }

        protected override void OnResume()
        {
            this._isPaused = false;
        }
    }
}
