/*
 * Feeds scans from ZoomSmart_BarcodeReceiver into the barcode scanner base class. The receiver is
 * registered while the screen is resumed and unregistered on pause. Every scan passes through
 * PrivateOnScan, which checks the on flag before forwarding it.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Hardware.Mig
{
    internal class ZoomSmart_BarcodeScanner : BarcodeScanner
    {
        private readonly Context _context;
        private readonly ZoomSmart_BarcodeReceiver _barcodeReceiver;

        /// <summary>
        /// Set by TurnOnInternal and TurnOffInternal and read by PrivateOnScan whenever a broadcast
        /// arrives.
        /// </summary>
        private volatile bool _isTurnedOn;

        public ZoomSmart_BarcodeScanner(Context context)
        {
            _context = context;
            // The callback is fixed here, but the receiver stays unregistered until OnResume.
            _barcodeReceiver = new ZoomSmart_BarcodeReceiver(_context, PrivateOnScan);
        }

        public override bool IsTurnedOn
        {
            get { return _isTurnedOn; }
        }

        protected override void OnPause()
        {
            // The base pause runs before the receiver is removed, and on resume the receiver is
            // added after the base resume.
            base.OnPause();
            _barcodeReceiver.Unregister();
        }

        protected override void OnResume()
        {
            base.OnResume();
            _barcodeReceiver.Register();
        }

        protected override void TurnOnInternal()
        {
            _isTurnedOn = true;
        }

        protected override void TurnOffInternal()
        {
            _isTurnedOn = false;
        }

        /// <summary>
        /// Если сканер не перехвачен, то выводит предупреждение
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="barcodeType"></param>
        private void PrivateOnScan(string barcode, BarcodeType barcodeType)
        {
            // When turned on, the scan goes to OnScan with the receiver's type, which that
            // receiver only ever sets to Unknown. Otherwise the barcode is discarded after the
            // error sound and balloon.
            if (_isTurnedOn)
                OnScan(barcode, barcodeType);
            else
            {
                AudioPlayer.PlayError();
                Alnotor.Warehouse.Baloon.ShowError("This window does not support scanning!", null);
            }
        }
    }
}
