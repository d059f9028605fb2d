/*
 * Plays buzzer tone patterns instead of sound files, choosing the pattern from the end of the file
 * name. A name ending in incoming.wav gives three loud 200 ms tones (B4, A5, A4) with 100 ms
 * sleeps between the calls. message.wav gives three 150 ms A4 tones, any other name one 300 ms A4
 * tone, and PlayError a single 1200 ms C4 tone. Every exception is swallowed, so playback failures
 * are silent.
 */
using System;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Honeywell.H5100
{
	class HoneywellAudio : AudioPlayer
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		public HoneywellAudio()
		{
		}

		/// <summary>
		/// Воспроизвести звук из файла.
		/// </summary>
		/// <param name="fileName">Файл для воспроизведения</param>
		/// <param name="async">Запустить воспроизведение в отдельной задаче</param>
		public override void PlaySound(string fileName, bool async)
		{
			try
			{
				// The suffix match ignores case, so a name like INCOMING.WAV also matches; a null
				// name throws inside the try and nothing plays.
				if (fileName.EndsWith("incoming.wav", StringComparison.InvariantCultureIgnoreCase))
				{
					UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_B4, 200);
					System.Threading.Thread.Sleep(100);
					UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_A5, 200);
					System.Threading.Thread.Sleep(100);
					UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_A4, 200);
				}
				else if (fileName.EndsWith("message.wav", StringComparison.InvariantCultureIgnoreCase))
				{
					UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_A4, 150);
					System.Threading.Thread.Sleep(80);
					UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_A4, 150);
					System.Threading.Thread.Sleep(80);
					UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_A4, 150);
				}
				else
				{
					UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_A4, 300);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Воспроизводит звук ошибки.
		/// </summary>
		/// <param name="fileName">Файл для воспроизведения</param>
		public override void PlayError(string fileName)
		{
			try
			{
				UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_C4, 1200);
			}
			catch
			{
			}
		}
	}
}
