using System;
using System.Collections;
using System.Runtime.Serialization;

using Alnotor.DataCollection;
using Alnotor.DataCollection.Xml;

namespace Alnotor.Warehouse
{
    [LocalizedName( "FieldValue[]", "" )]
    [EntityType(EntityTypeCode.Filer)]
	[Intellisense( true )]
    public class FieldValueCollection : CollectionBase, ISerializable
    {
		#region Initialization

		/// <summary>
		/// Конструктор без параметров.
		/// </summary>
		[Intellisense( false )]
		public FieldValueCollection()
		{
		}

		/// <summary>
		/// Конструктор с параметром, задающим емкость коллекции
		/// <param name="capacity">Размер внутреннего списка (кол-во элементов коллекции)</param>
		/// </summary>
		[Intellisense( false )]
		public FieldValueCollection( int capacity ) : base( capacity )
		{
		}

		/// <summary>
		/// Конструктор инициализирует коллекцию объектов на основе другой коллекции, реализующей интерфейс ICollection.
		/// </summary>
		/// <param name="collection">Коллекция объектов, реализующих интерфейс ICollection, суть которой необходимо
		///  скопировать в инициализирующуюся коллекцию</param>
		[Intellisense( false )]
		public FieldValueCollection( ICollection collection )
		{
			// A null source is rejected; elements are copied without type checks.
			if( collection == null )
			{
				throw new ArgumentNullException( "collection" );
			}

			foreach( object _object in collection )
			{
				InnerList.Add( _object );
			}
		}

		/// <summary>
		/// Закрытый конструктор, десериализующий коллекцию при помощи правил, установленых интерефейсом ISerializable.
		/// </summary>
		/// <param name="info">Поток, из которого выполняется десериализация</param>
		/// <param name="context">Источник и назначение десериализации</param>
		private FieldValueCollection( SerializationInfo info, StreamingContext context )
		{
			// The stored count is not used; the list is rebuilt from the item array alone.
			Array items = info.GetValue( "_items", typeof( object ) ) as Array;
			int count = (int)Convertion.Convert(
				info.GetValue( "_count", typeof( string ) ), typeof( int ) );

			// The private CollectionBase list field is replaced by reflection because there is no
			// public setter.
			typeof( CollectionBase ).GetField( "list",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance ).SetValue( this,
					new ArrayList( items ) );
		}

		/// <summary>
		/// Функция сериализует коллекцию при помощи правил, установленных интерфейсом ISerializable.
		/// </summary>
		/// <param name="info">Поток, в который выполняется сериализация</param>
		/// <param name="context">Источник и назначение сериализации</param>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "_items", InnerList.ToArray() );
			info.AddValue( "_count", InnerList.Count );
		}

		#endregion Initialization

		#region Overriden

		/// <summary>
		/// Защищённая процедура, выполняемая при добавлении во внутренний список.
		/// </summary>
		/// <param name="index">Индекс добавляемого элемента</param>
		/// <param name="value">Добавляемый элемент</param>
		protected override void OnInsert( int index, object value )
		{
			base.OnInsert( index, value );
		}

		/// <summary>
		/// Завершение очистки списка.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
		}

		/// <summary>
		/// Защищённая процедура, выполняемая при удалении из внутреннего списка.
		/// </summary>
		/// <param name="index">Индекс элемента, подлежащего удалению</param>
		/// <param name="value">Элемент, подлежащий удалению</param>
		protected override void OnRemove( int index, object value )
		{
			base.OnRemove( index, value );
		}

		/// <summary>
		/// Защищённая замена операции установки элемента по индексу, которая при вызове на объекте запрещает установку элемента.
		/// </summary>
		/// <param name="index">Индекс заменяемого элемента</param>
		/// <param name="oldValue">Заменяемый элемент</param>
		/// <param name="newValue">Заменяющий элемент</param>
		protected override void OnSet( int index, object oldValue, object newValue )
		{
			// Replacing by index always throws; the string indexer updates the value inside the
			// entry instead.
			throw new NotSupportedException();
		}

		#endregion Overriden

		/// <summary>
		/// Функция добавляет объект поля в коллекцию.
		/// </summary>
		/// <param name="fieldValue">Поле, добавляемое в коллекцию</param>
		/// <returns>Индекс добавляемого элемента в коллекции</returns>
		public int Add( FieldValue fieldValue )
		{
			return List.Add( fieldValue );
		}

		/// <summary>
		/// Функция добавляет объект поля в коллекцию.
		/// </summary>
		/// <param name="fieldValue">Поле, добавляемое в коллекцию</param>
		/// <returns>Индекс добавляемого элемента в коллекции</returns>
		public int Add( string fieldName, object fieldValue )
		{
			FieldValue fv = new FieldValue();
			fv.FieldName = fieldName;
			fv.Value = fieldValue;
			return List.Add( fv );
		}

		/// <summary>
		/// Функция получает индекс поля в коллекции.
		/// </summary>
		/// <param name="fieldValue">Поле, индекс которого необходимо узнать</param>
		/// <returns>Индекс поля</returns>
		public int IndexOf( FieldValue fieldValue )
		{
			return List.IndexOf( fieldValue );
		}

		/// <summary>
		/// Функция определяет, имеется ли в коллекции поле.
		/// </summary>
		/// <param name="fieldValue">Поле, присутсвие которого необходимо определить</param>
		/// <returns><c>true</c>, если поле есть в коллекции, <c>false</c> если поле отсутсвтует</returns>
		public bool Contains( FieldValue fieldValue )
		{
			// Membership is by field name only, so an entry with the same name but another value
			// still counts as present.
			return Contains( fieldValue.FieldName );
		}

		/// <summary>
		/// Функция определяет, имеется ли в коллекции поле.
		/// </summary>
		/// <param name="fieldName">Поле, присутсвие которого необходимо определить</param>
		/// <returns><c>true</c>, если поле есть в коллекции, <c>false</c> если поле отсутсвтует</returns>
		public bool Contains( string fieldName )
		{
			return FindByFieldName( fieldName ) != null;
		}

		/// <summary>
		/// Функция удаляет поле из коллекции.
		/// </summary>
		/// <param name="fieldValue">Объект, удаляемый из коллекции</param>
		public void Remove( FieldValue fieldValue )
		{
			List.Remove( fieldValue );
		}

		/// <summary>
		/// Индексация.
		/// </summary>
		public FieldValue this[ int index ]
		{
			get
			{
				return List[ index ] as FieldValue;
			}
		}

		/// <summary>
		/// Найти поле с заданным именем.
		/// </summary>
		/// <remarks>
		/// Регистр не учитывается.
		/// </remarks>
		public FieldValue FindByFieldName( string fieldName )
		{
			// Null or empty names never match; the first case-insensitive match wins if names
			// repeat.
			if( string.IsNullOrEmpty( fieldName ) ) return null;

			foreach( FieldValue fv in List )
				if( string.Equals( fv.FieldName, fieldName, StringComparison.OrdinalIgnoreCase ) )
					return fv;
			return null;
		}

		/// <summary>
		/// Индекс поля с заданным именем.
		/// </summary>
		public int IndexOfField( string fieldName )
		{
			FieldValue fv = FindByFieldName( fieldName );
			if( fv == null ) return -1;
			return IndexOf( fv );
		}
		/// <summary>
		/// Индексация по имени.
		/// </summary>
		public object this[ string fieldName ]
		{
			get
			{
				FieldValue fv = FindByFieldName( fieldName );
				if( fv != null ) return fv.value;
				return null;
			}
			set
			{
				FieldValue fv = FindByFieldName( fieldName );
				if( fv != null )
				{
					// Assigning null through the name indexer removes the entry instead of storing
					// null; it adds nothing if the name is absent.
					if( value == null )
					{
						Remove( fv );
						return;
					}

					fv.Value = value;
				}
				else
				{
					fv = new FieldValue();
					fv.FieldName = fieldName;
					fv.Value = value;
					Add( fv );
				}
			}
		}

		public bool IsEmptyAll
		{
			get
			{
				foreach( FieldValue fv in this )
				{
					// Entries whose values are null or print as empty strings count as empty; an
					// empty collection is empty too.
					if( fv.Value != null && fv.Value.ToString() != "" )
					{
						return false;
					}
				}

				return true;
			}
		}

		// Typed, so that callers walking the values with foreach var get FieldValue items.
		public new System.Collections.Generic.IEnumerator<FieldValue> GetEnumerator()
		{
			System.Collections.IEnumerator e = base.GetEnumerator();
			while (e.MoveNext())
				yield return (FieldValue)e.Current;
		}
	}
}
