using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelleVia.Server
{
    /// <summary>
    /// Событие от физического считывателя
    /// </summary>
	public class RfidServerReaderEvent
	{
        public RfidServerReaderEvent()
        {
            // Stamped with the creation time converted to UTC. The setter can replace it
            // afterwards.
            EventUTCTime = DateTime.Now.ToUniversalTime();
        }

        /// <summary>
        /// Имя типа события. Имя типа и данные должны совпадать во всех случаях.
        /// </summary>
        public string EventTypeName { get; set; }

        /// <summary>
        /// Данные события
        /// </summary>
        public object EventArgs { get; set; }

        /// <summary>
        /// Время наступления события в UTC
        /// </summary>
        public DateTime EventUTCTime { get; set; }

    }
    /// <summary>
    /// Список событий физического считывателя для сериализации через XmlSerializer
    /// </summary>
    public class RfidServerReaderEventList : List<RfidServerReaderEvent>
    {
    }
}
