/*
 * Drives a CheckWay scanner through CheckWayScannerDriver. Construction stops a named Android
 * service, waits 100 ms, creates the driver with ResultAction as its data callback and initializes
 * it. TurnOnInternal and TurnOffInternal start and stop the driver under one lock and track the
 * state in isTurnedOn. Each received byte array is decoded as ASCII, a beep plays, it is reported
 * as a scan of unknown type, and the scanner is then turned off through the base class.
 */
using System;
using System.Text;
using Alnotor.Barcoding;
using Alnotor.Compact.Core.CheckWay;
using Alnotor.Warehouse.Compact;
using Android.Content;
using System.Threading;

namespace Alnotor.Compact.Hardware.CheckWay.Scanners
{
    public class CheckWayID1101Scanner : BarcodeScanner
    {
        private bool isTurnedOn;
        private CheckWayScannerDriver driver;

        private Context context;
        private Object lockObj = new object();

        public CheckWayID1101Scanner(Context context)
        {
            this.context = context;
            // Any exception during setup is swallowed, leaving driver null, so later turn-on and
            // turn-off calls only flip the flag.
            try
            {
                if (driver == null)
                {
                    AndroidOps.TryFindAndDestroyService("com.champtek.hidscanner", "com.champtek.hidinput.SensorControl.SerialPortService");
                    Thread.Sleep(100);
                    driver = new CheckWayScannerDriver(this.ResultAction);
                    driver.Init(true);
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs only when Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~CheckWayID1101Scanner()
        {
            Dispose(false);

        }

        public override void Dispose()
        {
            GC.SuppressFinalize(this);
            base.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // The base is disposed first, then the driver is released and nulled so later Start
            // and Stop calls skip it.
            base.Dispose(disposing);

            if (driver != null)
            {
                driver.Dispose();
                driver = null;
            }
        }


        private void ResultAction(byte[] data)
        {
            // A null callback payload produces no scan.
            if (data == null)
            {
                return;
            }
            var text = Encoding.ASCII.GetString(data);
            AudioPlayer.PlayBarcode(false);
            OnScan(text, BarcodeType.UNKNOWN, true);
            TurnOffAfterSuccessScan();
        }

        public override bool IsTurnedOn
        {
            get { return isTurnedOn; }
        }

        protected override void TurnOffInternal()
        {
            lock (lockObj)
            {
                // The flag check makes a repeated turn-off a no-op, and the lock keeps it from
                // interleaving with TurnOnInternal.
                if (isTurnedOn)
                {                    
                    if (driver != null)
                    {
                        driver.Stop();
                    }
                    
                    isTurnedOn = false;
                }
            }
        }

        protected override void TurnOnInternal()
        {
            lock (lockObj)
            {
                // Same pattern as turning off: Start runs only on the off-to-on change, and only
                // when a driver exists.
                if (!isTurnedOn)
                {
                    if (driver != null)
                    {
                        driver.Start();
                    }
                    
                    isTurnedOn = true;
                }
            }
        }
    }
}
