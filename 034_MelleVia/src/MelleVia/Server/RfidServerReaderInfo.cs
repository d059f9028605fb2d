using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelleVia.Server
{
	using MelleVia;

	/// <summary>
	/// Класс описания атрибутов ридера
	/// на RFID-сервере
	/// </summary>
	public abstract class RfidServerReaderInfo
	{
        /// <constructor />
        public RfidServerReaderInfo()
		{
			// Every new descriptor gets a fresh GUID id and starts out available.
			ServerReaderId = Guid.NewGuid().ToString();
			Availability = true;
		}

		/// <summary>
		/// Идентификатор ридера на сервере
		/// </summary>
		public string ServerReaderId { get; set; }

        /// <summary>
        /// Признак доступности реального ридера
        /// </summary>
        public bool Availability { get; set; }

        /// <summary>
        /// Признак записи меток только известных объектов
        /// </summary>
        public bool LoggingToRfidTagsFromKnownObjectsOnly { get; set; }

		/// <summary>
		/// Имя ридера (задается пользователем)
		/// </summary>
		public string ServerReaderName { get; set; }

        /// <summary>
        /// Описание ридера (задается пользователем)
        /// </summary>
        public virtual string ReaderDisplayDescription 
        {
            // Defaults to the user-given name. ToString returns this value, so lists that show
            // readers display it.
            get { return ServerReaderName; }
        }

        /// <summary>
        /// Id подключения
        /// </summary>
        [XmlIgnore]
        public string ConnectionId { get; set; }


		/// <summary>
		/// Флаг, указывающий на то, что этот считыватель является аппаратным.
		/// </summary>
		public abstract bool IsHardware { get; }

        /// <summary>
        /// Код класса, реализующего считыватель.
        /// </summary>
        public abstract string ReaderClassName { get; }

		/// <summary>
		/// Текущий режим ридера
		/// </summary>
		public virtual string ModeDescription
		{
			get { return ""; }
		}

		/// <summary>
		/// Состояние связи с ридером
		/// </summary>
		public virtual string PingStatusDescription
		{
			get { return ""; }
		}

		/// <summary>
		/// Состояние подключённости операторов на ридер
		/// </summary>
		public virtual string WebStatusDescription
		{
			get { return ""; }
		}
        /// <summary>
        /// Строковое представление
        /// </summary>
        public override string ToString()
        {
            return ReaderDisplayDescription;
        }


        /// <summary>
        /// Сравнивает ридеры для отображения в списке
        /// </summary>
        /// <param name="inf1">Ридер 1</param>
        /// <param name="inf2">Ридер 2</param>
        /// <returns>Результат сравнения</returns>
        public static int CompareToDisplay( RfidServerReaderInfo inf1, RfidServerReaderInfo inf2 )
        {
            // Hardware readers come before logical ones. Within each group, readers are ordered by
            // name with culture-sensitive string.Compare, where a null name sorts first.
            if ( inf1.IsHardware && !inf2.IsHardware )
            {
                return -1;
            }
            else if ( !inf1.IsHardware && inf2.IsHardware )
            {
                return 1;
            }
            return string.Compare( inf1.ServerReaderName, inf2.ServerReaderName );
        }
	}

    /// <summary>
    /// Список описителей ридеров
    /// </summary>
    public class RfidServerReaderInfoList : List<RfidServerReaderInfo>
    {

        /// <summary>
        /// Поиск ридера по имени
        /// </summary>
        /// <param name="readerName">Имя ридера</param>
        /// <returns>Описание ридера</returns>
        public RfidServerReaderInfo FindByName( string readerName )
        {
            // Names match case-insensitively. Returns the first match, or null if no reader
            // matches.
            return Find(
                delegate( RfidServerReaderInfo r )
                {
                    return ( r.ServerReaderName != null && r.ServerReaderName.ToLower() == readerName.ToLower() );
                }
                );
        }

        /// <summary>
        /// Поиск ридера по идентификатору
        /// </summary>
        /// <param name="id">Идентификатор ридера</param>
        /// <returns>Описание ридера</returns>
        public RfidServerReaderInfo FindById( string id )
        {
            // Unlike FindByName, ids match exactly and case-sensitively. Returns null when no
            // reader has this id.
            return Find(
                delegate( RfidServerReaderInfo r )
                {
                    return ( r.ServerReaderId == id );
                }
                );
        }

        /// <summary>
        /// Выполняет сортировку для отображения списка
        /// </summary>
        public void SortToDisplay()
        {
            // Sorts in place, hardware readers first and then by name. The sort is not stable for
            // readers that compare equal.
            Sort( RfidServerReaderInfo.CompareToDisplay );
        }


    }
}
