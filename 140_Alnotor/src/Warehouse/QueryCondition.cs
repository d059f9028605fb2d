namespace Alnotor.Warehouse
{
	/// <summary>
	/// Тип сравнения условия
	/// </summary>
	public enum CompareType : int
	{
		/// <summary> Совпадает </summary>
		Equals	 = 0,
		/// <summary> Не совпадает </summary>
		NotEquals	 = 1,
		/// <summary> Больше </summary>
		More		 = 2,
		/// <summary> Меньше </summary>
		Less		 = 3,
	}
	/// <summary>
	/// Класс содержащий одно условие
	/// </summary>
	public class QueryCondition
	{
		/// <summary>
		/// Создает новый экземпляр класса QueryCondition
		/// </summary>
		public QueryCondition()
		{
		}

		/// <summary>
		/// Создает новый экземпляр класса QueryCondition
		/// </summary>
		/// <param name="name">Имя поля</param>
		/// <param name="value">Значение для сравнения</param>
		/// <param name="type">Тип сравнения</param>
		public QueryCondition(string name, object value, CompareType type)
		{
			// Name defaults to an empty string, the comparison to Equals, and Value to null. The
			// parameterless constructor keeps those defaults.
			this.name = name;
			this.compareType = type;
			this.value = value;
		}

		/// <summary>
		/// Имя поля
		/// </summary>
		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}
		/// <summary>
		/// Тип сравнения
		/// </summary>
		public CompareType CompareType
		{
			get
			{
				return compareType;
			}
			set
			{
				compareType = value;
			}
		}
		/// <summary>
		/// Значение для сравнения
		/// </summary>
		public object Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}

		/// <summary>
		/// Является ли значение для фильтра специальным предварительно подготовленным значением
		/// </summary>
		[Alnotor.DataCollection.Xml.XmlSerializable(DataCollection.Xml.XmlSerializationType.SkipSerialization)]
		public bool IsPrecompiledValue
		{
			get
			{
				return precompiledValue;
			}
			set
			{
				precompiledValue = value;
			}
		}

		private string				name = "";
		private CompareType			compareType = CompareType.Equals;
		private object				value = null;
		/// <summary>
		/// When IsPrecompiledValue is set, Value holds a prepared value rather than a literal. The
		/// flag is skipped in XML serialization, so it resets to false after a round trip.
		/// </summary>
		private bool precompiledValue = false;
	}
	/// <summary>
	/// Коллекция условий
	/// </summary>
	public class QueryConditionCollection : System.Collections.CollectionBase
	{
		/// <summary>
		/// Создает новый экземпляр класса QueryConditionCollection
		/// </summary>
		public QueryConditionCollection()
		{
		}
		/// <summary>
		/// Добавляет условие в коллекцию
		/// </summary>
		public void Add(QueryCondition con)
		{
			// Duplicates and null are accepted. Conditions keep the order in which they were
			// added.
			List.Add(con);
		}
		/// <summary>
		/// Индексатор условий по индексу
		/// </summary>
		[Alnotor.DataCollection.Xml.XmlSerializable(DataCollection.Xml.XmlSerializationType.SkipSerialization)]
		public QueryCondition this[int index]
		{
			get
			{
				// The "as" cast returns null for an element that is not a QueryCondition.
				// CollectionBase's List accepts any object through this setter.
				return List[index] as QueryCondition;
			}
			set
			{
				List[index] = value;
			}
		}
		/// <summary>
		/// Удаление условия из коллекции
		/// </summary>
		public void Remove(QueryCondition q)
		{
			List.Remove(q);
		}
	}
}
