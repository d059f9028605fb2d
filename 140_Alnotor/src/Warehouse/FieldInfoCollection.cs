using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
	/// <summary>
	///  ОФИЦИАЛЬНАЯ ИНФОРМАЦИЯ:
	///  КОЛЛЕКЦИЯ КОНСТАНТНЫХ СВОЙСТВ
	/// </summary>
	[LocalizedName( "FieldInfo[]", "" )]
	[EntityType( EntityTypeCode.Filer )]
	public class FieldInfoCollection : CollectionBase, ISerializable
	{
		#region Initialization

		/// <summary>
		///  Конструктор без параметров
		/// </summary>
		public FieldInfoCollection()
		{
		}

		/// <summary>
		///  Конструктор инициализирует коллекцию объектов на основе другой коллекции, реализующей интерфейс ICollection
		/// </summary>
		/// <param name="collection">
		///  Коллекция объектов, реализующих интерфейс ICollection, суть которой необходимо скопировать
		///  в инициализирующуюся коллекцию
		/// </param>
		public FieldInfoCollection(ICollection collection)
		{
			// A null source is rejected up front; an empty one yields an empty collection.
			if(collection == null)
			{
				throw new ArgumentNullException("collection");
			}

			// Every element is checked before any is copied, so one bad element leaves the
			// collection empty rather than half filled.
			foreach(object c in collection) OnValidate(c);
			InnerList.AddRange(collection);
		}

		/// <summary>
		///  Закрытый конструктор, десериализующий коллекцию при помощи правил, установленых
		///  интерефейсом ISerializable
		/// </summary>
		/// <param name="info">
		///  Поток, из которого выполняется десериализация
		/// </param>
		/// <param name="context">
		///  Источник и назначение десериализации
		/// </param>
		private FieldInfoCollection(SerializationInfo info, StreamingContext context)
		{
			// The stored count is read but the list is rebuilt from the item array alone, so the
			// array length decides the size.
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int) Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			// CollectionBase exposes no setter for its backing list, so the private "list" field
			// is replaced through reflection; renaming that field in the framework would break
			// deserialization.
			typeof(CollectionBase).GetField("list",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(this,
					new ArrayList(items));
		}

		/// <summary>
		///  Функция сериализует коллекцию при помощи правил, установленных интерфейсом ISerializable
		/// </summary>
		/// <param name="info">
		///  Поток, в который выполняется сериализация
		/// </param>
		/// <param name="context">
		///  Источник и назначение сериализации
		/// </param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Items and count are written under the keys the private deserializing constructor
			// reads back; both sides must change together.
			info.AddValue("_items", InnerList.ToArray());
			info.AddValue("_count", InnerList.Count);
		}

		#endregion Initialization

		#region Overriden

		/// <summary>
		///  Защищённая процедура, выполняемая при установке/добавлении во внутренний список
		/// </summary>
		/// <param name="element">
		///  Элемент, проверяемый на соответствие типу коллекции
		/// </param>
		protected override void OnValidate(object element)
		{
			// Null and any object not assignable to FieldInfo are refused, for adds and inserts
			// alike.
			if(element == null || (!typeof(FieldInfo).IsAssignableFrom(element.GetType())))
			{
				throw new ArgumentException(this.GetType().ToString() + " cannot contain '" + (element == null ? "<null>" : element.ToString()) + "'. It can only contain objects of " + typeof(FieldInfo).FullName + " type");
			}

			base.OnValidate(element);
		}

		/// <summary>
		///  Защищённая замена операции установки элемента по индексу, которая при вызове на объекте
		///  запрещает установку элемента
		/// </summary>
		/// <param name="index">
		///  Индекс заменяемого элемента
		/// </param>
		/// <param name="oldValue">
		///  Заменяемый элемент
		/// </param>
		/// <param name="newValue">
		///  Заменяющий элемент
		/// </param>
		protected override void OnSet(int index, object oldValue, object newValue)
		{
			// Replacing an element by index always throws, so entries can only be added or
			// removed.
			throw new System.NotSupportedException();
		}

		#endregion Overriden

		/// <summary>
		///  Функция добавляет объект константного свойства в коллекцию
		/// </summary>
		/// <param name="fieldInfo">
		///  Константное свойство, добавляемое в коллекцию
		/// </param>
		/// <returns>
		///  Индекс добавляемого элемента в коллекции
		/// </returns>
		public int Add(FieldInfo fieldInfo)
		{
			return List.Add(fieldInfo);
		}

		/// <summary>
		///  Функция получает индекс констнатного свойства в коллекции
		/// </summary>
		/// <param name="fieldInfo">
		///  Константное свойство, индекс которого необходимо узнать
		/// </param>
		/// <returns>
		///  Индекс константного свойства
		/// </returns>
		public int IndexOf(FieldInfo fieldInfo)
		{
			return List.IndexOf(fieldInfo);
		}

		/// <summary>
		///  Функция определяет, имеется ли в коллекции константное свойство
		/// </summary>
		/// <param name="fieldInfo">
		///  Константное свойство, присутсвие которого необходимо определить
		/// </param>
		/// <returns>
		///  <c>true</c>, если константное свойство есть в коллекции, <c>false</c> если константное свойство
		///  отсутсвтует
		/// </returns>
		public bool Contains(FieldInfo fieldInfo)
		{
			return List.Contains(fieldInfo);
		}

		/// <summary>
		///  Функция удаляет константное свойство из коллекции
		/// </summary>
		/// <param name="fieldInfo">
		///  Объект, удаляемый из коллекции
		/// </param>
		public void Remove(FieldInfo fieldInfo)
		{
			List.Remove(fieldInfo);
		}

		/// <summary>
		/// Получить свойство по имени поля.
		/// </summary>
		public FieldInfo this[ string fieldName ]
		{
			// Lookup by name returns null rather than throwing when nothing matches.
			get { return FindByFieldName( fieldName ); }
		}

		/// <summary>
		/// Найти описание свойства по имени поля.
		/// </summary>
		/// <remarks>
		/// Берет первое найденное в случае, если имя не уникально.
		/// </remarks>
		public FieldInfo FindByFieldName( string fieldName )
		{
			// Lookup order is field name, then alias, then Uni, all case-insensitive; a field name
			// match wins even if another entry has the same text as its alias.
			if( Count == 0 ) return null;

			foreach( FieldInfo fi in this )
				if( string.Equals( fi.FieldName, fieldName, StringComparison.OrdinalIgnoreCase ) ) return fi;
			foreach( FieldInfo fi in this )
				if( string.Equals( fi.Alias, fieldName, StringComparison.OrdinalIgnoreCase ) ) return fi;
			foreach( FieldInfo fi in this )
				if( string.Equals( fi.Uni, fieldName, StringComparison.OrdinalIgnoreCase ) ) return fi;

			return null;
		}

		/// <summary>
		/// Найти свойство по alias.
		/// </summary>
		/// <remarks>
		/// Берет первое найденное в случае, если alias не уникален.
		/// </remarks>
		public FieldInfo FindByAlias( string alias )
		{
			if( Count == 0 ) return null;

			foreach( FieldInfo fi in this )
				if( string.Equals( fi.Alias, alias, StringComparison.OrdinalIgnoreCase ) ) return fi;

			return null;
		}

		/// <summary>
		/// Найти свойство по уникальному имени.
		/// </summary>
		public FieldInfo FindByUni( string uni )
		{
			if( Count == 0 ) return null;

			foreach( FieldInfo fi in this )
				if( string.Equals( fi.Uni, uni, StringComparison.OrdinalIgnoreCase ) ) return fi;

			return null;
		}

		/// <summary>
		/// Найти все свойства, относящиеся к данному каталогу.
		/// </summary>
		public FieldInfoCollection FindByDirName( string dirName )
		{
			// Always returns a new collection, empty when no entry matches; entries are shared,
			// not copied.
			FieldInfoCollection ret = new FieldInfoCollection();
			foreach( FieldInfo fi in this )
				if( string.Equals( fi.DirName, dirName, StringComparison.OrdinalIgnoreCase ) ) ret.Add( fi );
			return ret;
		}

		/// <summary>
		/// Проверка наличия field.
		/// </summary>
		public bool Contains( string fieldName )
		{
			return FindByFieldName( fieldName ) != null;
		}

		// Typed, so that callers walking the fields with foreach var get FieldInfo items.
		public new System.Collections.Generic.IEnumerator<FieldInfo> GetEnumerator()
		{
			IEnumerator e = base.GetEnumerator();
			while (e.MoveNext())
				yield return (FieldInfo)e.Current;
		}
	}
}
