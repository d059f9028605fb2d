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

        /// <summary>
        /// ^SS: задать датчики носителя (веб, носитель, риббон, длина этикетки в точках, яркость светодиодов носителя и
        /// риббона, датчик метки, носитель метки, светодиод метки).
        /// </summary>
        public string MediaSensors(int web, int media, int ribbon, int labelLength, int mediaLed, int ribbonLed, int mark, int markMedia, int markLed)
        {
            return string.Format("^SS{0:000},{1:000},{2:000},{3:0000},{4:000},{5:000},{6:000},{7:000},{8:000}",
                web, media, ribbon, labelLength, mediaLed, ribbonLed, mark, markMedia, markLed);
        }

        /// <summary>^SI2: базовая линия датчика на просвет.</summary>
        public string TransmissiveSensorBaseLine(int value)
        {
            return "^SI2," + value;
        }

        /// <summary>^SI1: яркость датчика на просвет.</summary>
        public string TransmissiveSensorBrightness(int value)
        {
            return "^SI1," + value;
        }
    }
}
