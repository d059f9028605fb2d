/*
 * Adapts the serial-port driver to the BarcodeScanner base class. The constructor calls
 * AndroidOps.TryFindAndDestroyService for the named service, pauses, and creates a driver in its
 * stopped state. TurnOn and TurnOff then only flip the driver's stopped flag under a lock. Each
 * line the driver delivers becomes one ASCII barcode passed to OnScan, after which the scanner
 * turns itself off.
 */
using System;
using System.Text;
using System.Threading;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using Android.Content;

namespace Alnotor.Compact.Core.CheckWay
{
    public class CheckWayID1101Scanner : BarcodeScanner
    {
        bool isTurnedOn;
        CheckWayScannerDriver driver;
        private Context context;
        private object lockObj = new object();

        public CheckWayID1101Scanner(Context context)
        {
            this.context = context;
            // Any setup failure is swallowed, and driver may then stay null; the null checks in
            // TurnOnInternal and TurnOffInternal allow for that.
            try
            {
                if (driver == null)
                {                    
                    AndroidOps.TryFindAndDestroyService("com.champtek.hidscanner", "com.champtek.hidinput.SensorControl.SerialPortService");
                    
                    Thread.Sleep(100);

                    // Init(true) opens the port and starts reading but leaves the driver stopped,
                    // so nothing is reported until TurnOnInternal calls Start.
                    driver = new CheckWayScannerDriver(ResultAction);
                    driver.Init(true);
                }
            }
            catch (Exception) { }
        }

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
            base.Dispose(disposing);
            if (driver != null)
            {
                driver.Dispose();
                driver = null;
            }
        }

        /// <summary>
        /// Runs on the driver's read thread, so OnScan is raised off the caller's thread. The
        /// barcode type is always Unspecified.
        /// </summary>
        void ResultAction(byte[] data)
        {
            if (data != null)
            {
                var strData = Encoding.ASCII.GetString(data);
                AudioPlayer.PlayBarcode(false);
                OnScan(strData, BarcodeType.Unspecified, true);
                TurnOffAfterSuccessScan();
            }
        }



        public override bool IsTurnedOn
        {
            get
            {
                return this.isTurnedOn;
            }
        }

        protected override void TurnOffInternal()
        {
            lock (lockObj)
            {
                if (this.isTurnedOn)
                {
                    if (driver != null)
                    {
                        driver.Stop();
                    }
                    // The flag changes even with no driver, so IsTurnedOn follows the calls made
                    // rather than the hardware.
                    this.isTurnedOn = false;
                }
            }
        }

        protected override void TurnOnInternal()
        {
            lock (lockObj)
            {
                if (!this.isTurnedOn)
                {
                    if (driver != null)
                    {
                        driver.Start();
                    }
                    this.isTurnedOn = true;
                }
            }
        }
    }
}
