#region Using Directives

using System;
using Newtonsoft.Json;

using Alnotor.Warehouse;

#endregion

namespace Alnotor.Platform.Exchange.ViewModels
{
    /// <summary>
	/// Представляет информацию о версии сущности
	/// </summary>
	public class EntityVersionInfo
	{
		/// <summary>
		/// Конструктор
		/// </summary>
		public EntityVersionInfo()
			: base()
		{
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public EntityVersionInfo(string name, string version)
			: base()
		{
			this.EntityName = name;
			this.Version = version;
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public EntityVersionInfo(string name, string version, string lastAttemptFileName, DateTime lastAttemptDateTime)
			: base()
		{
			EntityName = name;
			Version = version;
			LastAttemptedFileName = lastAttemptFileName;
			// Assigned through the setter, so the time is stored in UTC.
			LastAttemptedDateTimeUTC = lastAttemptDateTime;
		}

		#region Properties

		/// <summary>
		/// Имя сущности
		/// </summary>
		public string EntityName
		{
			get;
			set;
		}

		/// <summary>
		/// Текущая версия сущности
		/// </summary>
		public string Version
		{
			get;
			set;
		}

        /// <summary>
        /// Excluded from JSON along with the attempt times, the success flag and the counter; only
        /// EntityName and Version are serialized.
        /// </summary>
        [JsonIgnore]
        /// <summary>
        /// Имя последнего файла, скачанного по данной сущности
        /// </summary>
        public string LastAttemptedFileName
		{
			get;
			set;
		}

		private DateTime _lastAttemptedDateTimeUTC = DateTime.MinValue;
		/// <summary>
		/// Последняя попытка обновления сущности
		/// </summary>
		[JsonIgnore]
		public DateTime LastAttemptedDateTimeUTC
		{
			get
			{
				return _lastAttemptedDateTimeUTC;
			}
			set
			{
				// ToUniversalTime treats Local and Unspecified values as local time and passes UTC
				// values through unchanged.
				_lastAttemptedDateTimeUTC = value.ToUniversalTime();
			}
		}

		private DateTime _lastSucceededAttemptFinishDateTimeUTC = DateTime.MinValue;
		/// <summary>
		/// Отметка о последнем удачном обновлении сущности
		/// </summary>
		[JsonIgnore]
		public DateTime LastSucceededAttemptFinishDateTimeUTC
		{
			get
			{
				return _lastSucceededAttemptFinishDateTimeUTC;
			}
			set
			{
				_lastSucceededAttemptFinishDateTimeUTC = value.ToUniversalTime();
			}
		}

		[JsonIgnore]
		/// <summary>
		/// Была ли удачной последняя попытка обновления сущности
		/// </summary>
		public bool IsLastAttemptSucceeded
		{
			get;
			set;
		}

        [JsonIgnore]
        /// <summary>
        /// Счетчик неудачных попыток получения данной сущности с сервера
        /// </summary>
        public int AttemptCounter
		{
			get;
			set;
		}

		/// <summary>
		/// Получить тип файла
		/// </summary>
		/// <returns></returns>
		public ContentFileType GetFileType()
		{
			if (String.IsNullOrEmpty(EntityName))
				return ContentFileType.Unknown;

			// A name like "#X:abc" is parsed by the part between '#' and the first ':', here "X";
			// other names are parsed whole. Parsing ignores case and throws ArgumentException for
			// unknown names, for example "#X" without a colon or "#:abc".
			string entityName = EntityName;
			if (entityName[0] == '#')
			{
				int idx = entityName.IndexOf(':');
				if (idx > 0)
					entityName = entityName.Substring(1, idx - 1);
			}
			return (ContentFileType)Enum.Parse(typeof(ContentFileType), entityName, true);
		}

		/// <summary>
		/// Получить имя экземпляра сущности
		/// </summary>
		/// <returns></returns>
		public string GetEntityInstanceName()
		{
			if (String.IsNullOrEmpty(EntityName))
				return String.Empty;
			string entityName = EntityName;
			// "#X:abc" gives "abc". A name without '#', or "#X" without a colon, is returned
			// unchanged.
			if (entityName[0] == '#')
			{
				int idx = entityName.IndexOf(':');
				if (idx > 0)
					entityName = entityName.Substring(idx + 1);
			}
			return entityName;
		}

		#endregion
	}
}
