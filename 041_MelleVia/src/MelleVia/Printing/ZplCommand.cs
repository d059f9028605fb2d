using System;

namespace MelleVia.Printing
{
    /// <summary>
    /// Построитель ZPL-команд принтеров Zebra.
    /// </summary>
    public class ZplCommand
    {
        private static ZplCommand _instance;

        public static ZplCommand Instance
        {
            get { return _instance ?? (_instance = new ZplCommand()); }
        }

        /// <summary>Банк памяти команды ^RZ.</summary>
        public enum RFIDMemoryPasswordBank
        {
            Kill,
            Access,
            EPC,
            TID,
            User
        }

        /// <summary>Вид блокировки команды ^RZ.</summary>
        public enum RFIDLockStyle
        {
            Unlocked,
            Locked,
            PermanentlyUnlocked,
            PermanentlyLocked,
            WriteValue
        }

        /// <summary>
        /// ^RZ: задать пароль и блокировку банка памяти метки; без пароля поле пароля пустое.
        /// </summary>
        public string RFIDSetPasswordAndLock(bool withPassword, uint password, RFIDMemoryPasswordBank bank, RFIDLockStyle lockStyle)
        {
            return string.Format("^RZ{0},{1},{2}",
                withPassword ? password.ToString("X8") : "",
                "KAETU"[(int)bank],
                "ULOPW"[(int)lockStyle]);
        }
    }
}
