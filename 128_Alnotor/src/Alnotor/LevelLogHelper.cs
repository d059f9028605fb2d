/*
 * Turns level names into LevelLog values and decides which Log.LogType entries a given level
 * drops; Log.Write consults Ignore before writing anything.
 */
using System;

namespace Alnotor
{
    public class LevelLogHelper
    {
        public const string KEY_NAME_LOGLEVEL = "logLevel";
        public const LevelLog LEVEL_LOG_DEFAULT = LevelLog.All;
        private static System.Collections.Generic.Dictionary<string, LevelLog> _levelLogNames;

        /// <summary>
        /// Matching ignores case, and "full" maps to Debug before Enum.Parse is tried. A null,
        /// empty or unknown name returns false with levelLog left at All. Enum.Parse also accepts a
        /// numeric string.
        /// </summary>
        public static bool TryParseLevelLog(string value, out LevelLog levelLog)
        {
            levelLog = LevelLog.All;
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            if (value.ToLower() == "full")
            {
                levelLog = LevelLog.Debug;
                return true;
            }
            try
            {
                levelLog = (LevelLog)System.Enum.Parse(typeof(LevelLog), value, true);
                return true;
            }catch{
                return false;
            }
        }

        /// <summary>
        /// A true result means the entry is dropped. Under ErrorWarning an Information entry is
        /// dropped, and under All only Debug entries are dropped. Levels not listed, such as Debug,
        /// drop nothing. LogType aliases count by value, so Server (0) passes under Error.
        /// </summary>
        public static bool Ignore(LevelLog level, Log.LogType type)
        {
            switch (level)
            {
                case LevelLog.Error:
                case LevelLog.Fatal:
                    return type != Log.LogType.Error;
                case LevelLog.ErrorWarning:
                    return type != Log.LogType.Error && type != Log.LogType.Warning;
                case LevelLog.All:
                    return type == Log.LogType.Debug;
                default:
                    return false;
            }
        }
    }
}
