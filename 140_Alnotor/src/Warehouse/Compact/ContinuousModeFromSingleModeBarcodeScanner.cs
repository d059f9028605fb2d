/*
 * Emulates continuous scanning on scanners that scan on demand. In continuous mode, a key-down
 * starts a scan only while the device is on and the post-scan delay has run out. Key-up stops the
 * scan, clears the temporary buffer and shows queued-processing status. Each reported scan
 * restarts a System.Timers.Timer that sets the delay flag once the delay has passed; a delay of
 * zero or less sets it immediately. Subclasses supply EnableScan and DisableScan, call the key
 * handlers, and report text through OnScan.
 */
using Alnotor.Barcoding;
using Alnotor.Barcoding.Hardware;
using System;

namespace Alnotor.Warehouse.Compact
{
    public abstract class ContinuousModeFromSingleModeBarcodeScanner : BarcodeScanner
    {
        /// <summary>
        /// volatile because the timer callback writes _continuousModeDelayExpired on a pool thread
        /// while the key handlers read it.
        /// </summary>
        private volatile bool _isContinuousModeEnabled;
        private volatile bool _continuousModeDelayExpired;
        private System.Timers.Timer _continuousModeDelayTimer;
        /// <summary>
        /// Milliseconds for the timer. A new value from SetContinuousScanDelay takes effect at the
        /// next StartContinuousModeTimer call, not on a timer that is already running.
        /// </summary>
        private int _continuousModeDelay;
        protected volatile bool _isTurnedOn;

        protected Android.Content.Context context;

        public override bool ContinuousModeSupported => true;

        public override bool IsTurnedOn => _isTurnedOn;

        protected abstract bool EnableScan();
        protected abstract bool DisableScan();
        public override bool ContinuousModeEnabled => _isContinuousModeEnabled;

        public ContinuousModeFromSingleModeBarcodeScanner(Android.Content.Context context)
        {
            this.context = context;
            InitializeContinuousSettings(context);
        }

        /// <summary>
        /// Detaches and stops the timer before disposing it, then drops the context and lets the
        /// base class dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            void DisposeTimer()
            {
                if (_continuousModeDelayTimer != null)
                {
                    _continuousModeDelayTimer.Elapsed -= OnTimedEvent;
                    _continuousModeDelayTimer.Stop();
                    _continuousModeDelayTimer.Dispose();
                    _continuousModeDelayTimer = null;
                }
            }

            context = null;
            DisposeTimer();
            base.Dispose(disposing);
        }

        protected override bool EnableContinuousModeInternal()
        {
            _isContinuousModeEnabled = true;
            return true;
        }

        protected override bool DisableContinuousModeInternal()
        {
            _isContinuousModeEnabled = false;
            return true;
        }

        public override void SetContinuousScanDelay(int value)
        {
            _continuousModeDelay = value;
        }

        /// <summary>
        /// Starts a scan only when all three flags hold; otherwise returns false.
        /// returnStrategyResult chooses between EnableScan's own result and a plain true.
        /// withThrowEx rethrows after logging instead of returning false.
        /// </summary>
        protected bool HandleScanKeyDown(bool returnStrategyResult = false, bool withThrowEx = false)
        {
            try
            {
                if (_isContinuousModeEnabled && _continuousModeDelayExpired && _isTurnedOn)
                {
                    var result = EnableScan();
                    if (returnStrategyResult)
                    {
                        return result;
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Error);
                if (withThrowEx)
                    throw;
            }

            return false;
        }

        /// <summary>
        /// Returns false outside continuous mode. Otherwise it stops scanning, clears the temporary
        /// buffer and, when scans are queued, calls ShowContinuousProcessingIfNeed. The return and
        /// exception options work as in HandleScanKeyDown.
        /// </summary>
        protected bool HandleScanKeyUp(bool returnStrategyResult = false, bool withThrowEx = false)
        {
            if (!_isContinuousModeEnabled)
            {
                return false;
            }

            try
            {
                var result = DisableScan();
                CleanTemporaryBuffer();

                if (scanQueue.Count > 0)
                    ShowContinuousProcessingIfNeed();

                if (returnStrategyResult)
                {
                    return result;
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Error);
                if (withThrowEx)
                    throw;
                return false;
            }
        }

        /// <summary>
        /// Always clears the expired flag first. Outside continuous mode the flag stays false. With
        /// a delay of zero or less it becomes true at once. Otherwise the timer is created on first
        /// use, or stopped and given the current interval, then started, so every scan restarts the
        /// full delay. Example: with a delay of 300 ms and a scan at t=0, key-down does nothing
        /// until about t=300 ms.
        /// </summary>
        protected void StartContinuousModeTimer()
        {
            _continuousModeDelayExpired = false;

            if (!_isContinuousModeEnabled)
            {
                return;
            }

            if (_continuousModeDelay <= 0)
            {
                _continuousModeDelayTimer?.Stop();
                _continuousModeDelayExpired = true;
                return;
            }

            try
            {
                if (_continuousModeDelayTimer == null)
                {
                    // A delay of zero or less would make the Timer constructor or the Interval
                    // setter throw ArgumentException, so such a delay is handled above.
                    _continuousModeDelayTimer = new System.Timers.Timer(_continuousModeDelay);
                    _continuousModeDelayTimer.Elapsed += OnTimedEvent;
                }
                else
                {
                    _continuousModeDelayTimer.Stop();
                    _continuousModeDelayTimer.Interval = _continuousModeDelay;
                }

                _continuousModeDelayTimer.Start();
            }
            catch (Exception e)
            {
                Log.Write(e, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Timer.AutoReset is true by default, so stopping the timer here makes each start fire
        /// only once.
        /// </summary>
        private void OnTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                _continuousModeDelayExpired = true;
                _continuousModeDelayTimer.Stop();
            }
            catch (Exception ex)
            {
                Log.Write(ex, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Both overloads report the scan through the base OnScan, with canChooseProcessing true,
        /// and then restart the delay window.
        /// </summary>
        protected void OnScan(string text)
        {
            OnScan(text, BarcodeType.Unknown);
            StartContinuousModeTimer();
        }

        protected void OnScan(string text, BarcodeType barcodeType)
        {
            OnScan(text, barcodeType, canChooseProcessing: true);
            StartContinuousModeTimer();
        }
    }
}
