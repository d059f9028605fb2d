/*
 * Replaces the scanner's built-in scan sound with the application's own. The constructor mutes the
 * default sound, each barcode plays AudioPlayer's sound, and disposal unmutes the default again.
 */
namespace Alnotor.Hardware.CipherLab
{
    using Android.Content;
    using Alnotor.Warehouse.Compact;

    public class CipherLabLoudScanner : CipherLabScanner
    {
        private readonly CipherLabSoundManager soundManager;

        public CipherLabLoudScanner(Context context)
            : base(context)
        {
            this.soundManager = new CipherLabSoundManager(this.readerManager);
            this.soundManager.MuteDefaultOnBarcodeSound();
        }

        protected override void OnBarcode(string strBarcode, int nBarcodeType)
        {
            // The application sound plays first, then the barcode goes on to the base handler.
            AudioPlayer.PlayBarcode();
            base.OnBarcode(strBarcode, nBarcodeType);
        }

        protected override void Dispose(bool disposing)
        {
            this.soundManager.UnmuteDefaultOnBarcodeSound();
            base.Dispose(disposing);
        }
    }
}
