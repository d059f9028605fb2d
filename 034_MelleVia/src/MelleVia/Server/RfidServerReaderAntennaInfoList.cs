/*
 * Describes antennas by their own id, the physical reader they belong to and their number on that
 * reader, and keeps them in a list that rejects duplicates and sorts for display. AddUnique throws
 * on a missing id or reader. It also throws on a clash, either the same id ignoring case or the
 * same reader and antenna number pair, and only then adds the antenna. SortToDisplay orders the
 * list by reader id and then by antenna number through CompareToDisplay.
 */
using System;
using System.Collections.Generic;

namespace MelleVia.Server
{

    /// <summary>
    /// Атрибуты антенны
    /// </summary>
    public class RfidServerReaderAntennaInfo
    {
        public RfidServerReaderAntennaInfo()
        {
            // A fresh GUID string per instance gives each antenna a distinct default id.
            ServerAntennaId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Идентификатор антенны
        /// </summary>
        public string ServerAntennaId { get; set; }

        /// <summary>
        /// Идентификатор физического считывателя
        /// </summary>
        public string ServerReaderId { get; set; }

        /// <summary>
        /// Номер антенны на считывателе.
        /// </summary>
        public int ServerReaderAntennaId { get; set; }


        /// <summary>
        /// Сравнивает антенны для отображения в списке
        /// </summary>
        /// <param name="a1">Антена 1</param>
        /// <param name="a2">Антена 2</param>
        /// <returns>Результат сравнения</returns>
        public static int CompareToDisplay(RfidServerReaderAntennaInfo a1, RfidServerReaderAntennaInfo a2)
        {
            // string.Compare is culture-sensitive and orders null before any string. The antenna
            // number breaks ties, so (R1, 2) sorts after (R0, 9) and before (R1, 3).
            int cmp = string.Compare(a1.ServerReaderId, a2.ServerReaderId);
            if (cmp != 0)
            {
                return cmp;
            }
            if (a1.ServerReaderAntennaId < a2.ServerReaderAntennaId)
            {
                return -1;
            }
            if (a1.ServerReaderAntennaId == a2.ServerReaderAntennaId)
            {
                return 0;
            }
            return 1;

        }
    }

    /// <summary>
    /// Список антенн
    /// </summary>
    public class RfidServerReaderAntennaInfoList : List<RfidServerReaderAntennaInfo>
    {
        /// <summary>
        /// Добавляет в список описатель антенны
        /// с новым идентификатором
        /// </summary>
        /// <param name="info"></param>
        public void AddUnique(RfidServerReaderAntennaInfo info)
        {
            // Lower-casing makes the id check case-insensitive, so "Ant1" and "ant1" count as the
            // same antenna.
            string id = info.ServerAntennaId.ToLower();
            if (string.IsNullOrEmpty(id))
            {
                throw new Exception("Не указано наименование антенны.");
            }
            if (string.IsNullOrEmpty(info.ServerReaderId))
            {
                throw new Exception("Не выбран физический считыватель.");
            }

            // Find returns the first match or null, so any existing entry with the same id rejects
            // the new one.
            RfidServerReaderAntennaInfo inf = Find(
                delegate(RfidServerReaderAntennaInfo i)
                {
                    return (i.ServerAntennaId.ToLower() == id);
                }
                );
            if (inf != null)
            {
                throw new Exception("Cчитыватель уже содержит антенну с указанным названием.");
            }
            // The same antenna number is allowed on different readers. Only the reader and number
            // pair must be unique, and the reader ids are compared exactly.
            inf = Find(
                delegate(RfidServerReaderAntennaInfo i)
                {
                    return (i.ServerReaderAntennaId == info.ServerReaderAntennaId && i.ServerReaderId == info.ServerReaderId);
                }
                );
            if (inf != null)
            {
                throw new Exception("Считыватель уже содержит указанную антенну.");
            }
            // The antenna is appended at the end, and display order returns only after
            // SortToDisplay is called.
            Add(info);
        }

        /// <summary>
        /// Выполняет сортировку для отображения списка
        /// </summary>
        public void SortToDisplay()
        {
            Sort(RfidServerReaderAntennaInfo.CompareToDisplay);
        }


    }
}
