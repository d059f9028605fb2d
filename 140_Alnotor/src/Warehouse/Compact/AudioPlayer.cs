using System;
using System.IO;
using System.Media;
using Alnotor.Common;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// The device's sounds. The static members are what the client calls (an error, a scanned code, a cell,
    /// a message...); they play through the AudioPlayer of the current MobileComputer, which a driver replaces
    /// with its own (a beeper tone, a vibrator). The sounds are the .wav files beside the program; a missing
    /// file or sound device is logged and skipped. Written from its callers.
    /// </summary>
    public class AudioPlayer : IDisposable
    {
        private static SoundPlayer asyncPlayer;

        private static AudioPlayer Current
        {
            get { return CommonDevice.Current.AudioPlayer; }
        }

        private static string SoundPath(string fileName)
        {
            return Path.Combine(Helper.GetCurrentDirectory(), fileName);
        }

        public static void PlayError()
        {
            Current.PlayError(SoundPath("error.wav"));
        }

        public static void PlayBarcode()
        {
            PlayBarcode(true);
        }

        public static void PlayBarcode(bool vibrate)
        {
            Play("barcode.wav", true);
        }

        public static void PlayCell()
        {
            Play("cell.wav", true);
        }

        public static void PlayRfid()
        {
            Play("rfid.wav", true);
        }

        public static void PlayMessage()
        {
            Play("message.wav", true);
        }

        public static void PlayIncome()
        {
            Play("incoming.wav", true);
        }

        public static void Play(string fileName)
        {
            Play(fileName, true);
        }

        public static void Play(string fileName, bool async)
        {
            Current.PlaySound(Path.IsPathRooted(fileName) ? fileName : SoundPath(fileName), async);
        }

        public static void StopAsyncPlaying()
        {
            Current.StopAsync();
        }

        public static void DisposeStatic()
        {
            StopAsyncPlaying();
        }

        public virtual void PlayError(string fileName)
        {
            PlayFile(fileName, false);
        }

        public virtual void PlaySound(string fileName, bool async)
        {
            PlayFile(fileName, async);
        }

        public virtual void StopAsync()
        {
            SoundPlayer player = asyncPlayer;
            asyncPlayer = null;
            if (player != null)
                player.Stop();
        }

        public static void PlayFile(string fileName, bool async)
        {
            try
            {
                if (!File.Exists(fileName))
                    return;
                SoundPlayer player = new SoundPlayer(fileName);
                if (async)
                {
                    asyncPlayer = player;
                    player.Play();
                }
                else
                    player.PlaySync();
            }
            catch (Exception ex)
            {
                Log.Write("AudioPlayer.PlayFile " + fileName, ex);
            }
        }

        public virtual void Dispose()
        {
            StopAsync();
        }
    }
}
