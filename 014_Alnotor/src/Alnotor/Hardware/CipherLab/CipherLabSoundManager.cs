/*
 * Silences the reader's own beep on a successful decode and later puts back the beep type that was
 * active before. Mute records the earlier type in a field that Unmute reads, so the two calls are
 * meant to run as a pair, mute first. Every reader get and set result is passed to
 * CipherLabHelper.CheckClResult.
 */
using System.Threading;
using Com.Talvavel.Barcode;
using Com.Talvavel.Barcode.Decoder;
using Com.Talvavel.Barcode.Decoderparams;

namespace Alnotor.Hardware.CipherLab
{
    public class CipherLabSoundManager
    {
        readonly ReaderManager readerManager;

        public CipherLabSoundManager(ReaderManager readerManager)
        {
            this.readerManager = readerManager;
        }

        /// <summary>
        /// Holds the beep type seen before muting, and is written only when the reader was not
        /// already muted.
        /// </summary>
        private BeepType beepTypeOutside;

        public void MuteDefaultOnBarcodeSound()
        {
            var notificationParams = new NotificationParams();
            CipherLabHelper.CheckClResult(readerManager.Get_NotificationParams(notificationParams));
            Thread.Sleep(50);

            // When the reader is already muted, nothing is written and the stored type keeps its
            // earlier value.
            if (!(notificationParams.ReaderBeep == BeepType.Mute))
            {
                beepTypeOutside = notificationParams.ReaderBeep;
                notificationParams.ReaderBeep = BeepType.Mute;

                CipherLabHelper.CheckClResult(readerManager.Set_NotificationParams(notificationParams));
                Thread.Sleep(50);
            }
        }

        public void UnmuteDefaultOnBarcodeSound()
        {
            // Restores only when a non-mute type was captured, so a reader that was muted from the
            // start stays muted.
            if (!(beepTypeOutside == BeepType.Mute))
            {
                var notificationParams = new NotificationParams();
                CipherLabHelper.CheckClResult(readerManager.Get_NotificationParams(notificationParams));

                notificationParams.ReaderBeep = beepTypeOutside;
                CipherLabHelper.CheckClResult(readerManager.Set_NotificationParams(notificationParams));
            }
        }
    }
}
