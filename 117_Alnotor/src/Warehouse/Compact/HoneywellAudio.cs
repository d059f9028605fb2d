/*
 * Plays the app's sounds on the terminal's built-in buzzer instead of playing wave files.
 * PlaySound picks a tone pattern from the end of the file name, and PlayError sounds one long
 * tone. Every buzzer failure is swallowed, so sound never interrupts the caller.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact
{
    internal class HoneywellAudio : AudioPlayer
    {
        public HoneywellAudio()
        {
        }

        public override void PlaySound(string fileName, bool async)
        {
            try
            {
                // Matching is on the suffix and ignores case, so any path ending in incoming.wav
                // gets this three-tone pattern. A null name throws here, and the empty catch
                // leaves the call silent.
                if (fileName.EndsWith("incoming.wav", StringComparison.InvariantCultureIgnoreCase))
                {
                    UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_B4, 200);
                    // Thread.Sleep blocks the calling thread between tones, so this pattern holds
                    // the caller for at least 200 ms of pauses plus the buzzer calls.
                    Thread.Sleep(100);
                    UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_A5, 200);
                    Thread.Sleep(100);
                    UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_A4, 200);
                }
                else if (fileName.EndsWith("message.wav", StringComparison.InvariantCultureIgnoreCase))
                {
                    UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_A4, 150);
                    Thread.Sleep(80);
                    UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_A4, 150);
                    Thread.Sleep(80);
                    UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_A4, 150);
                }
                else
                {
                    // Any other name gets this single tone, including an empty one.
                    UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_A4, 300);
                }
            }
            catch { }
        }


        public override void PlayError(string fileName)
        {
            try
            {
                // This is one tone with the value 1200, four times the largest PlaySound value, so
                // errors sound distinct. fileName is never consulted.
                UnitApi.Functions.PlayBuzzer(UnitClasses._BUZZER_VOLUME.BUZZER_VOLUME_LOUD, UnitClasses._BUZZER_SCALE.BUZZER_SCALE_C4, 1200);
            }
            catch { }
        }
    }
}
