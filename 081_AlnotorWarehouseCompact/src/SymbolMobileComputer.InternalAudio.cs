/*
 * Plays sounds with a fixed pause after the most recent scan: every sound first waits until
 * AFTER_SCAN_MIN_DELAY ms have passed since UpdateLastScanTime was last called. On MC1000, MT2000
 * and MC2100 terminals, or when the shared audioController reports no support, it emits tones
 * through audioController.PlayAudio; otherwise it plays the wav file through PlayFile.
 */
using System;
using System.Threading;
namespace Alnotor.Warehouse.Compact
{
    public partial class SymbolMobileComputer
    {
        private class InternalAudio : AudioPlayer
        {
            #region after scan waiting delay
            //После сканирования задержка перед звуковым сигналом.
            //Пришлось сделать фиксированные задержки, иначе возникают исключения
            private const int AFTER_SCAN_MIN_DELAY = 1500;
            /// <summary>
            /// Starts at construction time, so a sound played within 1500 ms of creation also
            /// waits.
            /// </summary>
            private DateTime _lastScanSoundTime = DateTime.Now;

            public InternalAudio()
            {
            }

            public void UpdateLastScanTime()
            {
                _lastScanSoundTime = DateTime.Now;
            }

            /// <summary>
            /// Example: if the last scan was 400 ms ago, the delay is 1500 - 400 = 1100 ms; after
            /// 2000 ms it is -500, and WaitAfterScan does not sleep.
            /// </summary>
            int GetWaitAfterScanDelay()
            {
                //Вычисляем, сколько прошло с последнего сканирования, и останавливаем работу
                int totalms = (int)(DateTime.Now - _lastScanSoundTime).TotalMilliseconds;
                int delay = AFTER_SCAN_MIN_DELAY - totalms;
                return delay;
            }

            void WaitAfterScan()
            {
                int delay = GetWaitAfterScanDelay();
                if (delay > 0)
                    System.Threading.Thread.Sleep(delay);
            }
            #endregion
            /// <summary>
            /// In tone mode the same delay constant is passed as PlayAudio's first argument; a
            /// failure is retried once after 200 ms, and a second failure is ignored.
            /// </summary>
            public override void PlayError(string fileName)
            {
                WaitAfterScan();
                if (SymbolMobileComputer.IsMC1000() || SymbolMobileComputer.IsMT2000() || SymbolMobileComputer.IsMC2100() || !SymbolMobileComputer.audioController.IsSupported)
                {
                    try
                    {
                        SymbolMobileComputer.audioController.PlayAudio(AFTER_SCAN_MIN_DELAY, 600);
                    }
                    catch
                    {
                        try
                        {
                            System.Threading.Thread.Sleep(200);
                            SymbolMobileComputer.audioController.PlayAudio(AFTER_SCAN_MIN_DELAY, 600);
                        }
                        catch
                        { }
                    }
                }
                else
                {
                    PlayFile(fileName, false);
                }
            }
            /// <summary>
            /// Sleeps on the calling thread before playing, even when async is true.
            /// </summary>
            public override void PlaySound(string fileName, bool async)
            {
                WaitAfterScan();
                if (SymbolMobileComputer.IsMC1000() || SymbolMobileComputer.IsMT2000() || SymbolMobileComputer.IsMC2100() || !SymbolMobileComputer.audioController.IsSupported)
                {
                    // A file name ending in message.wav, ignoring case, becomes three short tones
                    // 50 ms apart; any other file becomes one 200 ms tone.
                    if (fileName.EndsWith("message.wav", StringComparison.InvariantCultureIgnoreCase))
                    {
                        SymbolMobileComputer.audioController.PlayAudio(50, 1700);
                        System.Threading.Thread.Sleep(50);
                        SymbolMobileComputer.audioController.PlayAudio(50, 1700);
                        System.Threading.Thread.Sleep(50);
                        SymbolMobileComputer.audioController.PlayAudio(50, 1700);
                    }
                    else
                        SymbolMobileComputer.audioController.PlayAudio(200, 1700);
                }
                else
                {
                    PlayFile(fileName, async);
                }
            }
        }
    }
}
