using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MelleVia.GS1;
using Alnotor.DataCollection.Xml;

namespace MelleVia.Server
{
	/// <summary>
	/// Класс-обертка для пересылки тегов между клиентами, серверами и считывателями
	/// </summary>
	public class RfidServerTag
	{
		#region Поля
		/// <summary>
		/// Банк epcUII
		/// </summary>
		private string _epcBankData;

        /// <summary>
        /// Банк TID
        /// </summary>
        private string _tidBankData;

        /// <summary>
        /// Банк RESERVED
        /// </summary>
        private string _reservedBankData;

        /// <summary>
        /// Банк USER
        /// </summary>
        private string _userBankData;

		/// <summary>
		/// Антенна
		/// </summary>
		private string _tagAntennaId;

		/// <summary>
		/// Уровень принимаемого сигнала
		/// </summary>
		private int _tagRssi;

		/// <summary>
		/// Идентификатор записи метки во внутреннем хранилище сервера
		/// </summary>
		private string _tagInternalStorageId;

		/// <summary>
		/// Количество срабатываний метки
		/// </summary>
		private int _tagSeenCount;

        /// <summary>
        /// Время когда метка была замечена последний раз
        /// </summary>
        private DateTime _tagLastSeenTime;

        /// <summary>
        /// Первое время, когда метка была замечена
        /// </summary>
        private DateTime _tagFirstSeenTime;

		/// <summary>
		/// Ошибка кодирования тэга
		/// </summary>
		private string _tagError;

		/// <summary>
		/// Объект метки
		/// </summary>
		private RfidTag _tag;

		/// <summary>
		/// Номер записи в БД на клиенте
		/// </summary>
		private long _dbnum;

		/// <summary>
		/// Номер записи в БД на сервере
		/// </summary>
		private long _hwDbNum = -1;

		/// <summary>
		/// Дата регистрации в БД
		/// </summary>
		private DateTime _regDate;

		/// <summary>
		/// Идентификатор команды, использовавшейся для фильтрации.
		/// </summary>
		private string _savedCommandId = "";

		/// <summary>
		/// Сохраняет идентификатор антенны, на которой была получена метка для последующего восстановления на клиенте.
		/// </summary>
		private string _savedAntennaId;

		/// <summary>
		/// Идентификатор считывателя на сервере RFID по которому получена метка.
		/// </summary>
		private string _readerId;
		#endregion

		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public RfidServerTag()
		{
            // Same -1 as the field initializer. CopyFrom and SetLogicalReader overwrite it.
            HWDbNum = -1;
		}

		/// <summary>
		/// Копирует данные из метки исходногоо формата в текущую метку
		/// </summary>
		/// <param name="tag"></param>
		public void CopyFrom( RfidServerTag tag )
		{
			// Copies only the two record numbers, the tag, the date and the reader id. Saved
			// antenna and command ids are not copied. DbNum is set before Tag, so its storage-id
			// write goes to the tag this object held before the copy. Tag is assigned by
			// reference, so both wrappers then share one RfidTag.
			HWDbNum = tag.HWDbNum;
			DbNum = tag.DbNum;
			Tag = tag.Tag;
			RegisterDate = tag.RegisterDate;
			ReaderId = tag.ReaderId;
		}

		#region Сериализуемые свойства

		/// <summary>
		/// Банк epcUII
		/// </summary>
		public string EpcBankData
		{
			get { return _epcBankData; }
			set
			{
				// Changing any serialized field drops the cached RfidTag, so the next Tag read
				// rebuilds it from the fields. The field setters below all follow this rule.
				if ( _epcBankData != value )
				{
					_tag = null;
				}
				_epcBankData = value;
			}
		}

        /// <summary>
        /// Банк TID
        /// </summary>
        public string TidBankData
        {
            get { return _tidBankData; }
            set
            {
                if (_tidBankData != value)
                {
                    _tag = null;
                }
                _tidBankData = value;
            }
        }

        /// <summary>
        /// Банк RESERVED
        /// </summary>
        public string ReservedBankData
        {
            get { return _reservedBankData; }
            set
            {
                if (_reservedBankData != value)
                {
                    _tag = null;
                }
                _reservedBankData = value;
            }
        }

        /// <summary>
        /// Банк USER
        /// </summary>
        public string UserBankData
        {
            get { return _userBankData; }
            set
            {
                if (_userBankData != value)
                {
                    _tag = null;
                }
                _userBankData = value;
            }
        }

		/// <summary>
		/// Антенна
		/// </summary>
		public string TagAntennaId
		{
			get { return _tagAntennaId; }
			set
			{
				if ( _tagAntennaId != value )
				{
					_tag = null;
				}
				_tagAntennaId = value;
			}
		}

		/// <summary>
		/// Уровень принимаемого сигнала
		/// </summary>
		public int TagRssi
		{
			get { return _tagRssi; }
			set
			{
				if ( _tagRssi != value )
				{
					_tag = null;
				}
				_tagRssi = value;
			}
		}

		/// <summary>
		/// Идентификатор записи метки во внутреннем хранилище сервера
		/// </summary>
		public string TagInternalStorageId
		{
			get { return _tagInternalStorageId; }
			set
			{
				if ( _tagInternalStorageId != value )
				{
					_tag = null;
				}
				_tagInternalStorageId = value;
			}
		}

		/// <summary>
		/// Количество срабатываний метки
		/// </summary>
		public int TagSeenCount
		{
			get { return _tagSeenCount; }
			set
			{
				if ( _tagSeenCount != value )
				{
					_tag = null;
				}
				_tagSeenCount = value;
			}
		}

        /// <summary>
        /// Время когда метка была замечена последний раз
        /// </summary>
        public DateTime TagLastSeenTime
        {
            get { return _tagLastSeenTime; }
            set
            {
                if ( _tagLastSeenTime != value )
                {
                    _tag = null;
                }
                _tagLastSeenTime = value;
            }
        }

        /// <summary>
        /// Первое время, когда метка была замечена
        /// </summary>
        public DateTime TagFirstSeenTime
        {
            get { return _tagFirstSeenTime; }
            set
            {
                if ( _tagFirstSeenTime != value )
                {
                    _tag = null;
                }
                _tagFirstSeenTime = value;
            }
        }

		/// <summary>
		/// Ошибка кодирования тэга
		/// </summary>
		public string TagError
		{
			get { return _tagError; }
			// Unlike the other serialized fields, setting TagError does not drop a tag already
			// built.
			set { _tagError = value; }
		}

		#endregion

		#region Вычисляемые свойства

		/// <summary>
		/// Объект метки
		/// </summary>
		[XmlSerializableAttribute( XmlSerializationType.TypeOnly )]
		public RfidTag Tag
		{
			get
			{
				ValidateTagObject();
				return _tag;
			}
			set
			{
				// Assigning a different tag refreshes the serialized fields from it. Assigning the
				// same reference changes nothing.
				if ( _tag != value )
				{
					_tag = value;
					UpdateSerializationFields();
				}
			}
		}

		/// <summary>
		/// Обновляет поля данных на основе данных объекта метки
		/// </summary>
		private void UpdateSerializationFields()
		{
			if ( _tag == null )
			{
				// These go through the setters, which null _tag again. That is harmless here
				// because _tag is already null.
				EpcBankData = "";
                TidBankData = "";
                ReservedBankData = "";
                UserBankData = "";
                TagAntennaId = "";
                TagRssi = 0;
                TagInternalStorageId = "";
                TagSeenCount = 0;
                TagLastSeenTime = DateTime.MinValue;
                TagFirstSeenTime = DateTime.MinValue;
                TagError = "";
			}
			else
			{
				// Backing fields are written directly, not through setters, so the tag just
				// assigned is not dropped. The EPC text is kept only when both the bank and its
				// EPC are valid. Otherwise the error string is kept, so ValidateTagObject rebuilds
				// an error tag from it.
				if ( _tag.EPCUIIBANK.IsValid && _tag.EPCUIIBANK.EPCUII.IsValid)
				{
					_epcBankData = _tag.EPCUIIBANK.BinaryString;
					_tagError = "";
				}
				else
				{
					_epcBankData = "";
					_tagError = _tag.EPCUIIBANK.ErrorString;
				}

                // A missing optional bank is stored as "", which ValidateTagObject treats as
                // absent.
                if (_tag.TID == null)
                {
                    _tidBankData = "";
                }
                else
                {
                    _tidBankData = _tag.TID.BinaryString;
                }

                if (_tag.RESERVED == null)
                {
                    _reservedBankData = "";
                }
                else
                {
                    _reservedBankData = _tag.RESERVED.BinaryString;
                }

                if (_tag.USER == null)
                {
                    _userBankData = "";
                }
                else
                {
                    _userBankData = _tag.USER.BinaryString;
                }

                _tagAntennaId = _tag.AntennaId;
                _tagRssi = _tag.PeakRSSI;
                _tagInternalStorageId = _tag.InternalServerStorageId;
                _tagSeenCount = _tag.SeenCount;
                _tagLastSeenTime = _tag.LastTimeSeen;
                _tagFirstSeenTime = _tag.FirstTimeSeen;
			}
		}

		/// <summary>
		/// Восстанавливает объект метки
		/// </summary>
		private void ValidateTagObject()
		{
			// Rebuilds the tag lazily from the serialized fields. A non-empty TagError takes
			// priority over EPC data. With no error and no EPC data, Tag stays null.
			try
			{
				if ( _tag != null )
				{
					return;
				}

				if ( string.IsNullOrEmpty( TagError ) )
				{
					if ( string.IsNullOrEmpty( EpcBankData ) )
					{
						// Пустая метка
						return;
					}

					_tag = RfidTag.CreateTagByEPCUIIBinaryString( EpcBankData );

                    // Optional banks are decoded only when their text is present, so a tag without
                    // them keeps those banks unset.
                    if (!string.IsNullOrEmpty(TidBankData))
                    {
                        _tag.TID = RfidTag.TID_BANK.Decode(TidBankData);
                    }
                    if (!string.IsNullOrEmpty(ReservedBankData))
                    {
                        _tag.RESERVED = RfidTag.RESERVED_BANK.Decode(ReservedBankData);
                    }
                    if (!string.IsNullOrEmpty(UserBankData))
                    {
                        _tag.USER = RfidTag.USER_BANK.Decode(UserBankData);
                    }
				}
				else
				{
					Epc epc = Epc.FromError( TagError );
					_tag = RfidTag.CreateTag( epc );
				}
				// The read metadata is restored in both branches, after the tag object exists.
				_tag.AntennaId = TagAntennaId;
				_tag.PeakRSSI = TagRssi;
				_tag.InternalServerStorageId = TagInternalStorageId;
				_tag.SeenCount = TagSeenCount;
                _tag.LastTimeSeen = TagLastSeenTime;
                _tag.FirstTimeSeen = TagFirstSeenTime;
			}
			catch ( Exception ex )
			{
				// Any failure is logged and Tag returns null instead of throwing. Because _tag
				// stays null, the next read tries the rebuild again.
				Log.Write( "ValidateTagObject", ex );
				_tag = null;
			}
		}

		/// <summary>
		/// Номер записи в БД на клиенте
		/// </summary>
		public long DbNum
		{
			get { return _dbnum; }
			set
			{
				_dbnum = value;
				// Reading Tag may rebuild the tag. The number is written into the tag object only,
				// not into TagInternalStorageId. For example, DbNum = 42 sets
				// InternalServerStorageId to "42".
				if ( Tag != null )
				{
					Tag.InternalServerStorageId = _dbnum.ToString();
				}
			}
		}

		/// <summary>
		/// Номер записи в БД на сервере
		/// </summary>
		public long HWDbNum
		{
			get { return _hwDbNum; }
			set { _hwDbNum = value; }
		}

		/// <summary>
		/// Дата регистрации в БД
		/// </summary>
		public DateTime RegisterDate
		{
			get { return _regDate; }
			set { _regDate = value; }
		}

		/// <summary>
		/// Запоминает идентификатор антенны, чтобы потом его можно было восстановить.
		/// </summary>
		public void SaveAntennaId()
		{
			if ( Tag == null )
			{
				// With no tag, an empty id is saved, so a later LoadAnetennaId would restore "".
				_savedAntennaId = "";
				return;
			}
			_savedAntennaId = Tag.AntennaId;
		}

		/// <summary>
		/// Восстанавливает ранее запомненный идентификатор антенны.
		/// </summary>
		public void LoadAnetennaId()
		{
			// With no tag, nothing is restored and the saved id is kept.
			if ( Tag != null )
			{
				Tag.AntennaId = _savedAntennaId;
			}
		}

		/// <summary>
		/// Идентификатор считывателя на сервере RFID по которому получена метка.
		/// </summary>
		public string ReaderId
		{
			get { return _readerId; }
			set { _readerId = value; }
		}

		/// <summary>
		/// Устанавливает идентификатор команды, использованной для выделения метки.
		/// </summary>
		/// <param name="commandId"></param>
		public void SetCommandId( string commandId )
		{
			if ( Tag == null )
			{
				return;
			}
			// Only an RfidServerCommand id can be replaced. Tags with another command type, or
			// with no command, keep theirs.
			if ( Tag.Command is RfidServerCommand )
			{
				( ( RfidServerCommand )Tag.Command ).SetId( commandId );
			}
		}

		/// <summary>
		/// Запоминает идентификатор команды, чтобы потом его можно было восстановить.
		/// </summary>
		public void SaveCommandId()
		{
			if ( Tag == null )
			{
				_savedCommandId = "";
				return;
			}
			if ( Tag.Command is RfidServerCommand )
			{
				_savedCommandId = ( ( RfidServerCommand )Tag.Command ).Id;
			}
			else
			{
				_savedCommandId = "";
			}
		}

		/// <summary>
		/// Восстанавливает ранее запомненный идентификатор команды.
		/// </summary>
		public void LoadCommandId()
		{
			// Restores whatever SaveCommandId stored. If SaveCommandId was never called, this
			// restores "" from the field initializer.
			SetCommandId( _savedCommandId );
		}

		#endregion
	}

	/// <summary>
	/// Коллекция тегов для RFID-сервер
	/// </summary>
	public class RfidServerTagCollection : List<RfidServerTag>
	{
		/// <summary>
		/// Устанавливает идентификатор команды, использованной для выделения меток.
		/// </summary>
		/// <param name="commandId"></param>
		public void SetCommandId( string commandId )
		{
			foreach ( RfidServerTag tag in this )
			{
				tag.SetCommandId( commandId );
			}
		}

		/// <summary>
		/// Создает коллекцию из введеного массива
		/// </summary>
		/// <param name="tags"></param>
		public static RfidServerTagCollection CreateCollection( string serverReaderId, RfidTag[] tags )
		{
			RfidServerTagCollection retval = new RfidServerTagCollection();

			// Every tag in the array must be non-null. The passed RfidTag objects are changed in
			// place, because their Command is replaced.
			foreach ( RfidTag tag in tags )
			{
				RfidServerTag st = new RfidServerTag();
				st.Tag = tag;
				st.ReaderId = serverReaderId;
				
				// A tag whose command id is "7" gets a new RfidServerCommand("7"). A tag with no
				// command gets "0". After this, SetCommandId can change any tag's command id.
				string commandId = "0";
				if ( st.Tag.Command != null )
				{
					commandId = st.Tag.Command.Id;
				}

				st.Tag.Command = new RfidServerCommand( commandId );
				retval.Add( st );
			}
			return retval;
		}

        /// <summary>
        /// Заполняет данные о том, на какой логический считыватель метка попала.
        /// </summary>
        /// <param name="logicalReaderId"></param>
        public void SetLogicalReader(string logicalReaderId)
        {
            foreach (RfidServerTag tag in this)
            {
                // The server number is taken from the client number, so DbNum 42 gives HWDbNum 42.
                // The physical reader id is replaced by the logical one.
                tag.ReaderId = logicalReaderId;
                tag.HWDbNum = tag.DbNum;
            }
        }

        /// <summary>
        /// Заполняет данные о том, с какого API пришла метка. Это особенно важно для определения поставок RfidTagSet, которые могли прийти с АПИ ТСД.
        /// </summary>
        /// <param name="readerUrl"></param>
        public void SetReaderUrl(string readerUrl)
        {
            foreach (RfidServerTag tag in this)
            {
                // Every wrapper must hold a Tag. One without a Tag throws here.
                tag.Tag.ReaderUrl = readerUrl;
            }
        }

	}
}
