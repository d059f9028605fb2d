namespace Alnotor.Warehouse.Compact
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// This class provides async player for pocket pc (wm 6)
    /// </summary>
    public class WM6AudioPlayer : AudioPlayer, IDisposable
    {
        private bool disposed;

        /// <summary>
        /// This field is used for async playing of sound
        /// </summary>
        private Thread asyncPlay;

        /// <summary>
        /// Last sound looping counter
        /// </summary>
        private int playcnt;

        /// <summary>
        /// Open a sound file and retrieve a handle to the sound.
        /// </summary>
        /// <param name="pszSoundFile">I/O Sound path file to open.</param>
        /// <param name="phSound">I/O Retrieved handle to the sound.</param>
        /// <returns>Returns SND_ERR_FILENOTFOUND if the sound file was not found; otherwise, returns SND_ERR_GENERAL if an error occurred.</returns>
        [DllImport("aygshell.dll")]
        private static extern uint SndOpen(string pszSoundFile, out IntPtr phSound);

        /// <summary>
        /// Start playback of the specified sound.
        /// </summary>
        /// <param name="hSound">I Handle to the sound resource to play.</param>
        /// <param name="dwFlags">I Flags describing the playback behavior.</param>
        /// <returns>Returns SND_ERR_GENERAL</returns>
        [DllImport("aygshell.dll")]
        private static extern uint SndPlayAsync(IntPtr hSound, uint dwFlags);

        /// <summary>
        /// Stop the playback of the specified sound.
        /// </summary>
        /// <param name="hSound">I Handle to the sound to stop playing.</param>
        /// <returns>Returns SND_ERR_GENERAL</returns>
        [DllImport("aygshell.dll")]
        private static extern uint SndClose(IntPtr hSound);

        /// <summary>
        /// Stop the playback of the sound within the given scope.
        /// </summary>
        /// <param name="SoundScope">I Sound scope to stop playing.  Must be SND_SCOPE_PROCESS (the only currently documented value).</param>
        /// <param name="hSound">I Handle returned by SndPlayAsync().</param>
        /// <returns>Returns SND_ERR_GENERAL</returns>
        [DllImport("aygshell.dll")]
        private static extern uint SndStop(int SoundScope, IntPtr hSound);

        /// <summary>
        /// Synchronously play the specified file.
        /// </summary>
        /// <param name="pszSoundFile">I/O Path of sound file to play.</param>
        /// <param name="dwFlags">I Flags describing the playback behavior.</param>
        /// <returns>Returns SND_ERR_GENERAL</returns>
        [DllImport("aygshell.dll")]
        private static extern uint SndPlaySync(string pszSoundFile, uint dwFlags);

        private IntPtr lastAsyncSnd = IntPtr.Zero;

        /// <summary>
        /// last sound path
        /// </summary>
        private string lastAsyncPath = "";

        /// <summary>
        /// This field signals the async play thread
        /// </summary>
        private ManualResetEvent playMutex = new ManualResetEvent(true);

        /// <summary>
        /// Async play thread
        /// </summary>
        private void AsyncPlay()
        {
            // Worker loop: each wake-up drains the repeat counter for the current path, then waits
            // again; it exits only once Dispose has set disposed and signalled.
            while (true)
            {
                this.playMutex.WaitOne();
                // Reset right after waking so a Set arriving during playback (a new request or a
                // repeat) is kept and causes one more pass instead of being lost.
                this.playMutex.Reset();
                // Checked after waking because Dispose signals the event to release this thread
                // from WaitOne.
                if (this.disposed)
                {
                    return;
                }

                if (!string.IsNullOrEmpty(this.lastAsyncPath))
                {
                    try
                    {
                        // The counter is read on every pass, so a repeat added by PlaySound during
                        // playback extends this loop, and StopAsync setting it to zero ends it
                        // after the current sound.
                        while (this.playcnt > 0)
                        {
                            SndPlaySync(this.lastAsyncPath, 0);
                            this.playcnt--;
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception abandons the remaining repeats of this request; the loop
                        // then goes back to waiting.
                        Alnotor.Log.Write(string.Format(LR.Get("Couldn't play the '{0}'sound asynchronously"), this.lastAsyncPath), ex);
                    }
                }
            }
        }

        /// <summary>
        /// Async play audio
        /// </summary>
        /// <param name="fileName">file name</param>
        /// <param name="async">is async</param>
        public override void PlaySound(string fileName, bool async)
        {
            if (async)
            {
                // A different file, or a negative counter, starts a fresh count of one; asking
                // again for the same file queues one more playback, e.g. three quick calls with
                // the same file play it three times.
                if (fileName != this.lastAsyncPath || this.playcnt < 0)
                {
                    this.playcnt = 1;
                }
                else
                {
                    this.playcnt++;
                }

                this.lastAsyncPath = fileName;
                // Each instance creates and starts its own worker the first time it plays
                // asynchronously; the worker runs this instance's AsyncPlay.
                if (asyncPlay == null)
                {
                    asyncPlay = new Thread(this.AsyncPlay);
                    asyncPlay.Name = "async audio";
                    // Set before Start so the first WaitOne returns at once and the requested
                    // sound plays.
                    this.playMutex.Set();
                    asyncPlay.Start();
                    return;
                }

                this.playMutex.Set();
            }
            else
            {
                try
                {
                    SndPlaySync(fileName, 0);
                }
                catch (Exception ex)
                {
                    Alnotor.Log.Write(string.Format(LR.Get("Couldn't play audio {0} asynchronously={1}"), fileName, async), ex);
                }
            }
        }

        /// <summary>
        /// Clears only pending repeats; a sound already inside SndPlaySync finishes playing.
        /// </summary>
        public override void StopAsync()
        {
            this.playcnt = 0;
        }

        public void Dispose()
        {
            // Runs before disposed is set and the worker is woken, so the worker sees a zero
            // counter and exits instead of playing again.
            this.CloseLastSnd();
            this.playcnt = 0;
            this.disposed = true;
            this.playMutex.Set();
        }

        private void CloseLastSnd()
        {
            if (this.lastAsyncSnd != IntPtr.Zero)
            {
                try
                {
                    // Errors from closing are ignored so Dispose can still finish and release the
                    // worker.
                    SndClose(this.lastAsyncSnd);
                }
                catch
                {
                }
            }
        }
    }
}
