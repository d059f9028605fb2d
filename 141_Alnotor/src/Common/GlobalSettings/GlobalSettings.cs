/*
 * Caches four update-service settings for the current Windows user: statistics sending, update
 * checks, Mag15 update checks and the last statistics send date. They are read from one registry
 * key under HKEY_CURRENT_USER when the instance is first used. Any getter whose field is still
 * null calls Load, which fills every field at once. Each setter updates its cached field and
 * writes the value back straight away. Write failures are logged, while read failures are
 * swallowed and fall back to defaults.
 */
using System;
using Alnotor;
using MultiLang;
using Microsoft.Win32;

namespace Alnotor.Common.GlobalSettings
{
    [Serializable]
	public class GlobalSettings
	{
		/// <summary>
		/// Null means "not loaded yet"; one Load call fills all four fields, so the getters of the
		/// other properties skip reloading.
		/// </summary>
		DateTime? _lastSendStatisticDate = null;
		bool? _canCheckUpdate = null;
		bool? _canCheckMag15Update = null;
		bool? _canSendStatistics = null;

		/// <summary>
		/// Getting and setting current settings for sending statistics
		/// </summary>
		public bool CanSendStatistics
		{
			get 
			{
				if (_canSendStatistics == null)
					Load();
				// Load always leaves this field non-null because missing or unreadable flags
				// default to true.
				return _canSendStatistics.Value;
			}
			set 
			{
				_canSendStatistics = value;
				WriteBool("CanSendStatistics", value);
			}
		}

        /// <summary>
        /// Getting and setting current settings for checking updates
        /// </summary>
        public bool CanCheckUpdate
        {
            get
            {
                if (_canCheckUpdate == null)
                    Load();
                return _canCheckUpdate.Value;
            }
            set
            {
                _canCheckUpdate = value;
                WriteBool("CanCheckUpdate", value);
            }
        }

        /// <summary>
        /// Getting and setting current settings for checking Mag15 updates
        /// </summary>
        public bool CanCheckMag15Update
        {
            get
            {
                if (_canCheckMag15Update == null)
                    Load();
                return _canCheckMag15Update.Value;
            }
            set
            {
                _canCheckMag15Update = value;
                WriteBool("CanCheckMag15Update", value);
            }
        }

		/// <summary>
		/// Getting and setting current settings for last statistic sent date
		/// </summary>
		public DateTime LastSendStatisticDate
		{
			get 
			{
				if (_lastSendStatisticDate == null)
					Load();
				return _lastSendStatisticDate.Value;
			}
			set 
			{
				_lastSendStatisticDate = value;
				WriteLastSendStatisticDate(value);
			}
		}

        /// <summary>
        /// Method for getting current settings from registry
        /// </summary>
        /// <returns>GlobalSettings</returns>
        public static GlobalSettings LoadRegistry()
        {
            GlobalSettings globalSettings = new GlobalSettings();
            // Calling Load here fills the cache up front, so the first property reads do not touch
            // the registry.
            globalSettings.Load();
            return globalSettings;
        }

        /// <summary>
        /// Loads current settings from registry
        /// </summary>
        internal void Load()
        {
            // Becomes true only when a stored date string exists and parses.
            bool isExist = false;
            try
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Alnotor Soft\\ZalvaVik\\UpdateService\\");
                if (key != null)
                {
                    string lastSendStatisticDateString = (string)key.GetValue("LastSendStatisticDate");
                    DateTime lastSendStatisticDateTemp;
                    if (!string.IsNullOrEmpty(lastSendStatisticDateString))
                    {
                        if (DateTime.TryParse(lastSendStatisticDateString, out lastSendStatisticDateTemp))
                        {
                            _lastSendStatisticDate = lastSendStatisticDateTemp;
                            isExist = true;
                        }
                    }
                    // The default of 1 makes a missing value read as true. A value that is not
                    // stored as an int makes the cast throw, and the empty catch below then leaves
                    // this flag and any later ones null, to be defaulted to true further down.
                    _canSendStatistics = ((int)key.GetValue("CanSendStatistics", 1) == 1);
                    _canCheckUpdate = ((int)key.GetValue("CanCheckUpdate", 1) == 1);
                    _canCheckMag15Update = ((int)key.GetValue("CanCheckMag15Update", 1) == 1);
                    key.Close();
                }
  
            }
            catch
            {
            }

            // With no key, or no parseable date, the current time is both cached and written. The
            // date property therefore always has a value, counting from the first load.
            if (!isExist)
                WriteLastSendStatisticDate(DateTime.Now);

            if (_canCheckUpdate == null)
                _canCheckUpdate = true;
            if (_canSendStatistics == null)
                _canSendStatistics = true;
            if (_canCheckMag15Update == null)
                _canCheckMag15Update = true;
        }

		/// <summary>
		/// Saving last send statistic date to settings. 
		/// If there is no registry key, it will be created
		/// </summary>
		/// <param name="time">Time</param>
		internal void WriteLastSendStatisticDate(DateTime time)
		{
			// The cache is set before the registry write, so the in-memory value holds even if the
			// write fails.
			_lastSendStatisticDate = time;

			try
			{
                // CreateSubKey opens the key if it exists and creates it otherwise, so the first
                // write works on a fresh profile.
                RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Alnotor Soft\\ZalvaVik\\UpdateService\\");
                if (key != null)
                {
                    // Both the write here and the TryParse in Load use the current culture's date
                    // format.
                    key.SetValue("LastSendStatisticDate", _lastSendStatisticDate.ToString(), RegistryValueKind.String);
                    key.Flush();
                }
			}
			catch (Exception ex)
			{
				Log.Write(TR.Translate("AXsQRQ-196", "Failed to change settings"), ex, Log.LogType.Error);
			}
		}

        internal void WriteBool(string name, bool val)
        {
            try
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\Alnotor Soft\\ZalvaVik\\UpdateService\\");
                if (key != null)
                {
                    // Stores true as 1 and false as 0, which Load reads back with its == 1 check;
                    // any other stored number reads as false.
                    key.SetValue(name, val ? 1 : 0, RegistryValueKind.DWord);
                    key.Flush();
                }
            }
            catch (Exception ex)
            {
                Log.Write(TR.Translate("AXsQRQ-196", "Failed to change settings"), ex, Log.LogType.Error);
            }
        }
	}
}
