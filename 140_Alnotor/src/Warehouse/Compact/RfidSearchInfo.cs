using System;
using System.Linq;
using MelleVia;
using System.Collections.Generic;

namespace Alnotor.Warehouse.Compact
{
    /// <summary>
    /// Keeps a sliding window of recent tag RSSI readings and publishes their rounded average as
    /// ScannedValue.
    /// </summary>
    class RfidSearchInfo
    {
        #region Public events

        public delegate void UpdatedEventHandler();
        public event UpdatedEventHandler UpdatedEvent;

        #endregion

        #region Private fields

        private const int TAG_SOUND_TICK_TIMEOUT = 200;
        private const int AVRAGE_RSSI_PERIOD = 1000;

        #endregion


        /// <summary>
        /// Настраиваемый параметр отвечает за то, как быстро объект с определенной мощностью сигнала
        /// отдаляется от считывателя метки.
        /// </summary>
        int maxDistanceRSSI = 80; // на это растоянии пищалка начнет пищать 
        int minDistanceRSSI = 48; // дальше этого порога пищалка пищать перестанет

        /// <summary>
        /// Количество RSSI  которые будут усредняться для показа клиенту
        /// </summary>
        int averageTagCount = 20;

        /// <summary>
        /// Площадь действия в соответствии с приэкспоненциальным коэффициентом
        /// </summary>
        double areaFactor = 3.5;

        /// <summary>
        /// Параметр, определяющий то, как быстро ( и насколько точно) реагирует метка на метр, может быть 3.54, 3.63
        /// из доков https://www.nordicsemi.com/eng/nordic/download_resource/8993/1/61516010
        /// по хорошему какой параметр больше то тега ищет лучше
        /// </summary>
        double distanceValueSensivity;

        /// <summary>
        /// Дистанция, при которой пищит в 100% случаев
        /// </summary>
        double minDistanceValue;

        /// <summary>
        /// Дистанция, при которой пищать перестаёт
        /// </summary>
        double maxDistanceValue;

        /// <summary>
        /// Время последнего события с тегом
        /// </summary>
        DateTime lastTagOccuredDate;

        /// <summary>
        /// Текущий тег, который подходит по фильтру
        /// </summary>
        RfidTag currentTag;

        /// <summary>
        /// Последние RSSI, с которыми попадались метки (нужны для усреднения)
        /// </summary>
        internal readonly LinkedList<int> LastRssiValues;
        object lockCurrentTag = new object();

        /// <summary>
        /// Минимальный уровень RSSI за текущий период
        /// </summary>
        int periodMinRSSI;

        /// <summary>
        /// Максимальный уровень RSSI за текущий период
        /// </summary>
        int periodMaxRSSI;

        /// <summary>
        /// Для того, чтобы после запуска перейти в режим воспроизведения
        /// звука с ненулевого квадрата
        /// </summary>
        bool firstProcessTag = true;

        /// <summary>
        /// Начало периода усреднения максимального и минимального сигнала для построения графика
        /// </summary>
        DateTime prevTicks;

        /// <summary>
        /// Индикатор того, нужно ли обновлять период метки
        /// </summary>
        bool periodUpdated;

        /// <summary>
        /// Число, характеризующее уровень сигнала от метки
        /// </summary>
        public int ScannedValue { get; private set; }

        /// <summary>
        /// Произошёл ли хоть одно событие с меткой
        /// </summary>
        public DateTime LastTagOccuredDate { get { return lastTagOccuredDate; } }

        /// <summary>
        /// Среднее максимального и минимального RSSI за период, отвечает за то чтобы вычислять процент для квадратика
        /// </summary>
        public int CurrentRSSI { get { return (PeriodMinRSSI + PeriodMaxRSSI) / 2; } }

        /// <summary>
        /// Минимальный сигнал за период
        /// </summary>
        int PeriodMinRSSI
        {
            get { return periodMinRSSI; }
            set { periodMinRSSI = value; }
        }

        /// <summary>
        /// Максимальный сигнал за период
        /// </summary>
        int PeriodMaxRSSI
        {
            get { return periodMaxRSSI; }
            set { periodMaxRSSI = value; }
        }

        /// <summary>
        /// Нужно ли воспроизводить звук чтения
        /// </summary>
        public bool PlayReadTagSignal
        {
            get { return playReadTagSignal; }
            set { playReadTagSignal = value; }
        }
        bool playReadTagSignal = true;

        /// <summary>
        /// Предыдущее событие тиканья пищалки
        /// </summary>
        DateTime prevTickSound;

        public RfidSearchInfo()
        {
            // The list instance is fixed for the object's life; Restart empties it rather than
            // replacing it.
            LastRssiValues = new LinkedList<int>();
        }

        /// <summary>
        /// Обработать событие с меткой
        /// </summary>
        /// <param name="rssi">Уровень сигнала метки</param>
        public void ProcessTag(int rssi)
        {
            // The window holds at most averageTagCount (20) values; when a 21st arrives the oldest
            // is dropped.
            LastRssiValues.AddLast(rssi);
            if (LastRssiValues.Count > averageTagCount)
                LastRssiValues.RemoveFirst();

            // The list is never empty here because a value was just added. Math.Round rounds
            // halves to even, so an average of -60.5 becomes -60 and -61.5 becomes -62.
            int averageRssi = (int)Math.Round(LastRssiValues.Average());
            PeriodMinRSSI = LastRssiValues.Min();
            PeriodMaxRSSI = LastRssiValues.Max();

            ScannedValue = averageRssi;

            // Subscribers run synchronously on the thread that called ProcessTag, after
            // ScannedValue is updated.
            UpdatedEvent?.Invoke();
        }

        /// <summary>
        /// Перезапуск поиска метки и обнуление всех параметров и статистики
        /// </summary>
        public void Restart()
        {
            // Only the averaging window is cleared. ScannedValue and the period fields keep their
            // values until the next ProcessTag.
            LastRssiValues.Clear();
        }

        #region Calculation of RSSI value

        /// <summary>
        /// Перевести RSSI в дистанцию от метки
        /// </summary>
        /// <param name="rssi">Значение RSSI</param>
        /// <returns>Дистанция в метрах</returns>
        double GetTagDistanceValue(int rssi)
        {
            // Converts signal to a distance-like value, 10^(|rssi| / (10 * areaFactor)). With
            // areaFactor 3.5, rssi -70 gives 10^(70/35) = 100 and rssi -35 gives 10. The sign is
            // dropped, so -70 and 70 give the same value.
            var tmp = Math.Pow(10, (Math.Abs(rssi) / (10 * areaFactor))); //формула эксперимента
            return tmp;
        }

        /// <summary>
        /// Текущий процент чтения метки.
        /// </summary>
        public int CurrentDistancePercent
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Вычислить процент текущей позиции чтения метки
        /// </summary>
        /// <param name="distanceValue">Дистанция до метки</param>
        /// <returns>Процент прогресса при перемещении в сторону метки</returns>
        int GetTagDistancePercent(double distanceValue)
        {
            int percent = 50;
            try
            {
                // Distances below minDistanceValue count as 0, which gives 100 percent. Example:
                // with min 10 and max 100, a distance of 55 gives x = 45, and 45 / 90 * 100 = 50,
                // so 50 percent.
                double x = distanceValue - minDistanceValue;
                if (x < 0)
                    x = 0;
                percent = 100 - System.Convert.ToInt32(x / (maxDistanceValue - minDistanceValue) * 100);
            }
            catch { }
            // The result is kept in 1..100. With the same bounds, a distance of 200 gives 100 -
            // 211 = -111, which is raised to 1. If max equals min, the division gives infinity or
            // NaN, Convert.ToInt32 throws, and the catch leaves the default of 50.
            if (percent <= 0)
                percent = 1;
            else if (percent > 100)
                percent = 100;
            return percent;
        }

        #endregion
    }
}
