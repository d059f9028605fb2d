using System.Xml.Serialization;

namespace MelleVia.Server
{
	using MelleVia;
	
	/// <summary>
	/// Параметры выполнения поиска
	/// </summary>
	public class RfidServerLookupParams
	{
		/// <summary>
		/// Пароль для чтения защищенных тегов
		/// </summary>
		private int _password = 0;

		/// <summary>
		/// Признак чтения слова TID
		/// </summary>
		private bool _readTID = false;

		/// <summary>
		/// Признак чтения слова USER
		/// </summary>
		private bool _readUSER = false;

		/// <summary>
		/// Признак чтения слова Reserved
		/// </summary>
		private bool _readReserved = false;

		/// <summary>
		/// Таймаут автостопа
		/// </summary>
		private int _dueTimeout = 5 * 1000;

		/// <summary>
		/// Сессия чтения тегов
		/// </summary>
		private int _session = 1;

		/// <summary>
		/// Параметры драйвера
		/// </summary>
		private RfidServerAntennaParams _antennaParams = new RfidServerAntennaParams();

		/// <summary>
		/// Пароль для чтения защищенных тегов
		/// </summary>
		public int Password
		{
			get { return _password; }
			set { _password = value; }
		}

		/// <summary>
		/// Признак чтения слова TID
		/// </summary>
		public bool ReadTID
		{
			get { return _readTID; }
			set { _readTID = value; }
		}

		/// <summary>
		/// Признак чтения слова USER
		/// </summary>
		public bool ReadUSER
		{
			get { return _readUSER; }
			set { _readUSER = value; }
		}

		/// <summary>
		/// Признак чтения слова Reserved
		/// </summary>
		public bool ReadReserved
		{
			get { return _readReserved; }
			set { _readReserved = value; }
		}

		/// <summary>
		/// Таймаут автостопа
		/// </summary>
		public int DueTimeout
		{
			// Defaults to 5000 (5 * 1000) and goes unchanged to LookupTagsBegin as its due
			// timeout.
			get { return _dueTimeout; }
			set { _dueTimeout = value; }
		}

		/// <summary>
		/// Сессия чтения тегов
		/// </summary>
		public int Session
		{
			// Defaults to 1 and goes unchanged to LookupTagsBegin.
			get { return _session; }
			set { _session = value; }
		}
		/// <summary>
		/// Параметры драйвера
		/// </summary>
		public RfidServerAntennaParams AntennaParams
		{
			get { return _antennaParams; }
			set { _antennaParams = value; }
		}

		/// <summary>
		/// Запускает процесс поиска тегов
		/// </summary>
		/// <param name="reader">Ридер</param>
		public void StartLookup( RfidReader reader )
		{
			// The antenna parameters are applied to the reader first. If the two calls were
			// swapped, the lookup would begin before those parameters were set.
			AntennaParams.Init(reader);
			// The first argument is always -1 here. The rest come straight from this object's
			// properties, in this order.
			reader.LookupTagsBegin( -1, Password, ReadTID, ReadUSER, ReadReserved, DueTimeout, Session );
		}
		
	}
	
	/// <summary>
	/// Параметры для режима "чтение"
	/// </summary>
	public class RfidServerReadingModeParams : RfidServerBaseModeParams
	{
		/// <summary>
		/// Параметры автомата поиска
		/// </summary>
		private RfidServerLookupParams _lookupParams = new RfidServerLookupParams();

		/// <summary>
		/// Наименование режима
		/// </summary>
		public const string MODE_NAME = "чтение";

		/// <summary>
		/// Параметры автомата поиска
		/// </summary>
		public RfidServerLookupParams LookupParams
		{
			get { return _lookupParams; }
			set { _lookupParams = value; }
		}

		#region RfidServerSynchInfo Members

		/// <summary>
		/// Наименование режима
		/// </summary>
		public override string ModeName
		{
			get { return MODE_NAME; }
		}

		/// <summary>
		/// Класс задачи для выполнения режима
		/// </summary>
		public override string ModeTaskClassName
		{
			// This is a plain string, not a type reference, so renaming the task class does not
			// update it.
			get { return "RfidServerReaderReadingTask"; }
		}

		/// <summary>
		/// Запускает режим считывателя
		/// </summary>
		/// <param name="reader">ридер</param>
		public override void StartLookup( RfidReader reader )
		{
			// Delegates to LookupParams. Setting LookupParams to null makes this throw a
			// NullReferenceException.
			LookupParams.StartLookup( reader );
		}
		#endregion
	}
}
