/*
 * Plays sounds through the decoder's sound component and, for errors, pairs the sound with the
 * vibrator unless the configuration turns vibration off.
 */
using HandHeldProducts.Embedded.Decoding;

namespace Alnotor.Warehouse.Compact
{
	class HoneywellAudio : Alnotor.Warehouse.Compact.AudioPlayer
	{
		DecodeAssembly decoder;
		bool buzzerEnabled = true;

		public HoneywellAudio(DecodeAssembly decoder)
		{
			this.decoder = decoder;
			try
			{
				// A vibrateNumber of "false" or "-1" disables vibration, while a missing setting
				// or a failed lookup leaves it enabled.
				string vibrate = Alnotor.Warehouse.Compact.MainApp.Configuration.AppSettings["vibrateNumber"];
				if (vibrate == "false" || vibrate == "-1")
					buzzerEnabled = false;
			}
			catch { }
		}

		public override void PlaySound(string fileName, bool async)
		{
			try
			{
				decoder.Sound.Play(fileName, true);
			}
			catch {}
		}

		public override void PlayError(string fileName)
		{
			try
			{
				if (buzzerEnabled)
					decoder.Device.VibratorOn(true);
				decoder.Sound.Play(fileName, true);
				decoder.Device.VibratorOn(false);
			}
			catch { }
		}
	}

}
