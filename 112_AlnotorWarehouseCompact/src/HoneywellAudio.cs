/*
 * Plays sounds through the decoder's sound interface, and for errors it puts a vibrator on/off
 * pair around the sound unless the vibrateNumber setting turns vibration off. Each device call has
 * its own empty catch, so a call that throws is skipped and the later steps still run.
 */
using System.Windows.Forms;
using HandHeldProducts.Embedded.Decoding;

namespace Alnotor.Warehouse.Compact
{
    internal class HoneywellAudio : AudioPlayer
    {
        DecodeAssembly decoder;
        bool buzzerEnabled = true;

        public HoneywellAudio(DecodeAssembly decoder)
        {
            this.decoder = decoder;
            try
            {
                // Only the exact strings "false" or "-1" turn vibration off; a missing key, any
                // other value, or an error while reading the setting leaves it on.
                string vibrateNumberVal = MainApp.Configuration.AppSettings["vibrateNumber"];
                if (vibrateNumberVal == "false" || vibrateNumberVal == "-1")
                {
                    this.buzzerEnabled = false;
                }
            }
            catch { }
        }

        public override void PlaySound(string fileName, bool async)
        {
            try
            {
                this.decoder.Sound.Play(fileName);
            }
            catch { }
        }
        public override void PlayError(string fileName)
        {
            try
            {
                if (this.buzzerEnabled)
                {
                    this.decoder.Device.VibratorOn(true);
                }
            }
            catch { }

            // The sound is in its own try block, so the vibrator is still switched off even if
            // playing the sound throws.
            try
            {
                this.decoder.Sound.Play(fileName);
            }
            catch { }

            try
            {
                if (this.buzzerEnabled)
                {
                    this.decoder.Device.VibratorOn(false);
                }
            }
            catch { }
        }
    }
}
