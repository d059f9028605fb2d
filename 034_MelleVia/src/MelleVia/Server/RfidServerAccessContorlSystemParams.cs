namespace MelleVia.Server
{
    /// <summary>
    /// Параметры режима контроля доступа
    /// </summary>
    public class RfidServerAccessContorlSystemParams
    {
        /// <summary>
        /// Инициализирует параметры дефолтом (на случай заполнение только выбранных полей)
        /// </summary>
        public RfidServerAccessContorlSystemParams()
        {
            // These defaults apply when only some fields are filled: pass input 1, unlock output
            // 1, confirmation output 2. The three level flags stay false.
            GpiNumberForPass = 1;
            GpoNumberForUnlock = 1;
            // By default the confirmation output is kept apart from unlock output 1, so the blink
            // pulses go to a different line.
            GpoNumberForAcceptPass = 2;
            // 5000 ms is 5 s, counted from the pass input leaving its active level, as the
            // property comment below describes.
            PassTimeoutMs = 5000;
            // Итоговая строка из всех возможных!
            AccessGroupsSplittedComma = "admin;";
        }
        /// <summary>
        /// Номер входа для сигнала пропуска карты
        /// По высокому уровню на входе разрешается прохождение и
        /// идет отсчет таймаута от его опускания в сторону низкого уровня. Как только таймаут вышел - доступ запрещается.
        /// </summary>
        public int GpiNumberForPass { get; set; }

        /// <summary>
        /// Высокий уровень входа GpiNumberForPass означает, что разрешить проход.
        /// False - означает, что наоборот - низкому уровню открыть доступ.
        /// </summary>
        public bool GpiPassState { get; set; }

        /// <summary>
        /// Выход сигнала открытия входа для пропуска.
        /// Выдается на время открытия, без мигания
        /// </summary>
        public int GpoNumberForUnlock { get; set; }

        /// <summary>
        /// Высокий уровень выхода GpoNumberForUnlock означает, что надо открыть дверь.
        /// Низкий уровень - закрыть доступ.
        /// </summary>
        public bool GpoUnlockState { get; set; }
        /// <summary>
        /// Номер выхода для подтверждения пропуска картой в виде вспышек
        /// Если метка считана - выдается ряд 1/0 импульсов длиной 100мс с частотой 2Гц
        /// </summary>
        public int GpoNumberForAcceptPass { get; set; }

        /// <summary>
        /// Высокий уровень выхода GpoNumberForAcceptPass означает, что в подтверждении не нуждаемся
        /// Низкий уровень - включает подтверждение после пропуска карты.
        /// </summary>
        public bool GpoAcceptPassState { get; set; }

        /// <summary>
        /// Таймаут в миллисекундах, в течение которого будет выдан и, при необходимости, 
        /// подтвержден сигнал на пропуск карты.
        /// </summary>
        public int PassTimeoutMs { get; set; }

        /// <summary>
        /// Перечень групп пользователей RFID меток, которым разрешен доступ.
        /// В текущей версии единственная группа - "admin"
        /// </summary>
        public string AccessGroupsSplittedComma { get; set; }

    }
}
