using System;
using Android.Content;
using Android.Media;

namespace Alnotor.Compact.Common;

/// <summary>
/// Plays short raw sound resources, each on its own MediaPlayer that is released when playback
/// completes.
/// </summary>
public class MediaPlayerLight
{
    //Контекст
    Context context;

    /// <summary>
    /// Создает экземпляр класса 
    /// </summary>
    public MediaPlayerLight(Context context_)
    {
        this.context = context_;
    }

    /// <summary>
    /// Проигрывает звук сканирования штрихкода
    /// </summary>
    public static void PlayBarcodeSound(Context context, int ResourceId)
    {
        // Each call builds its own player, so nothing is shared between calls.
        var player = new MediaPlayerLight(context);
        player.PlayResource(ResourceId);
    }

    /// <summary>
    /// Проигрывает разные звуки
    /// </summary>
    public void PlayResource(int resID)
    {
        // MediaPlayer.Create returns null when the resource cannot be prepared, which the null
        // check covers.
        MediaPlayer mediaPlayer = CreateMediaPlayer(resID);
        try
        {
            if (mediaPlayer != null)
            {
                mediaPlayer.Start();
                //Для освобождения памяти, после проигрывания wave файла
                mediaPlayer.Completion += (q, w) => mediaPlayer.Release();
            }
        }
        catch (Exception)
        {
            // After a failure the player is released and one more attempt is made; a second
            // failure is swallowed so a sound never breaks the caller.
            try
            {
                if (mediaPlayer != null)
                    mediaPlayer.Release();
                //сбой проигрывания пробуем пересоздать плеер
                mediaPlayer = CreateMediaPlayer(resID);
                mediaPlayer.Start();
            }
            catch (Exception)
            { }
        }
    }

    /// <summary>
    /// Вернуть плеер с ресурсом resId
    /// </summary>
    private MediaPlayer CreateMediaPlayer(int nResourceId)
    {
        // Create returns an already prepared player, so Start can follow directly.
        return MediaPlayer.Create(context, nResourceId);
    }
}
