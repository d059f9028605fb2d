/*
 * Plays the error sound with the terminal vibrator running: power is set to 1 before the base
 * sound and back to 0 after it.
 */
using System;
using Cipherlab.SystemAPI;


namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Реализация плейера на терминале Cipherlab 9200.
	/// </summary>
	class CipherLab9200Audio : Alnotor.Warehouse.Compact.AudioPlayer
	{
        /// <summary>
        /// Play error function
        /// </summary>
        public override void PlayError(string fileName)
        {
           if(useVibrator)
			{

			try{
            Member.SetVibratorPower(1);
			} catch(Exception){useVibrator = false;};
			}
			base.PlayError(fileName);

			if(useVibrator)
			{
   			try{
			Member.SetVibratorPower(0);
            } catch(Exception){};
			}
        }
        /// <summary>
        /// Static, so it is shared by all instances; once enabling throws it stays false and later
        /// errors skip the vibrator.
        /// </summary>
        private static bool useVibrator = true;
	}
}
