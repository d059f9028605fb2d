#region Namespaces
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Timers;

using Alnotor.DataCollection;
#endregion

namespace Alnotor.Warehouse
{
	#region ErrorCollection

	/// <summary>
	/// Коллекция элементов типа <see cref="Error"/>. Предоставляет возможность взаимодействовать с внешним программным обеспечением посредством технологии COM.
	/// </summary>
	[
	ProgId( "Alnotor.Warehouse.ErrorCollection" ),
	ClassInterface( ClassInterfaceType.AutoDual ),
	LocalizedName( "Error[]", "" ),
	EntityType( EntityTypeCode.BusinessObjectCollection )
	]
	[Serializable]
	public class ErrorCollection : BusinessObjectCollection
	{
		#region Constructors

		/// <summary>
		/// Конструктор по умолчанию. Инициализирует новый экземпляр класса <see cref="ErrorCollection"/>.
		/// </summary>
		public ErrorCollection() { }

		/// <summary>
		/// Создает новый пустой экземпляр класса <see cref="ErrorCollection"/> и заполняет его элементами из указанной коллекции.
		/// </summary>
		public ErrorCollection( ICollection collection )
		{
			// The input is checked before anything is copied, so a null argument never leaves a
			// half-built collection.
			if( collection == null )
				throw new ArgumentNullException( "collection" );
			// Every item is validated before the copy, so one wrong item throws and nothing is
			// added. Order matters: validating during the copy could leave some items added.
			foreach( object item in collection )
				OnValidate( item );
			// Adding through InnerList goes around the OnInsert hook, so the duplicate check does
			// not run for items passed to this constructor.
			InnerList.AddRange( collection );
		}

		/// <summary>
		/// Конструктор, используемый для десериализации.
		/// </summary>
		private ErrorCollection( SerializationInfo info, StreamingContext context )
		{
			// If the stored "_items" value is not an array, the "as" cast yields null and the
			// ArrayList constructor below throws ArgumentNullException.
			Array items = info.GetValue( "_items", typeof( object ) ) as Array;
			int count = ( int )Convertion.Convert( info.GetValue( "_count", typeof( string ) ), typeof( int ) );
			// CollectionBase keeps its items in the non-public "list" field and has no setter for
			// it, so the restored array is assigned through reflection.
			FieldInfo arrayList = typeof( CollectionBase ).GetField( "list", BindingFlags.Instance | BindingFlags.NonPublic );
			// Items restored here do not pass through OnValidate or OnInsert, so neither the type
			// check nor the duplicate check applies to them.
			arrayList.SetValue( this, new ArrayList( items ) );
		}

		#endregion

		#region Protected Instance Methods

		/// <summary>
		/// Проверка элемента перед добавлением в коллекцию.
		/// </summary>
		/// <param name="element">Добавляемый элемент.</param>
		protected override void OnValidate( object element )
		{
			// Subclasses of Error are accepted because IsAssignableFrom is used rather than an
			// exact type match. Null is always rejected, and its message prints "<null>".
			if( element == null || !typeof( Error ).IsAssignableFrom( element.GetType() ) )
				throw new ArgumentException( GetType().ToString() + " cannot contain '" + ( element == null ? "<null>" : element.ToString() ) + "'. It can only contain objects of " + typeof( Error ).FullName + " type" );
			base.OnValidate( element );
		}

		/// <summary>
		/// Выполняет дополнительные пользовательские процессы после того, как с буфером вставки выполняется операция.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс, по которому должен быть вставлен новый элемент.</param>
		/// <param name="value">Новое значение элемента.</param>
		protected override void OnInsert( int index, object value )
		{
			// List.Contains compares with Equals, so an item that counts as equal to an existing
			// one is rejected, not only the same instance.
			if( List.Contains( value ) )
				throw new ArgumentException( GetType().ToString() + " cannot contain dublicates." );
			Error newObj = value as Error;
			base.OnInsert( index, value );
		}

		/// <summary>
		/// Выполняет дополнительные пользовательские процессы после того, как с буфером установки выполняется операция.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс, по которому должен быть вставлен новый элемент.</param>
		/// <param name="oldValue">Заменяемое значение элемента.</param>
		/// <param name="newValue">Новое значение элемента.</param>
		/// <exception cref="NotSupportedException">Метод не поддерживается.</exception>
		protected override void OnSet( int index, object oldValue, object newValue )
		{
			// Replacing an element by index is never allowed, which is why the indexer offers only
			// a getter. Callers must use Remove and then Add instead.
			throw new NotSupportedException();
		}

		#endregion

		#region Public

		/// <summary>
		/// Добавляет объект в конец коллекции.
		/// </summary>
		/// <returns>Позиция, в которую помещается значение.</returns>
		public int Add( Error error )
		{
			// This goes through the List wrapper, so OnValidate and OnInsert run and a wrong type
			// or a duplicate throws ArgumentException.
			return List.Add( error );
		}

		/// <summary>
		/// Позиция первого экземпляра объекта в одномерном массиве элементов Error
		/// </summary>
		/// <param name="error">Объект типа Error</param>
		/// <returns>Данные типа Int32</returns>
		public int IndexOf( Error error )
		{
			return List.IndexOf( error );
		}

		/// <summary>
		/// Возвращает значение true, если значение найдено в коллекции, в противном случае — значение false.
		/// </summary>
		/// <param name="error">Объект, который необходимо искать в коллекции</param>
		/// <returns>Данные типа Boolean</returns>
		public bool Contains( Error error )
		{
			return List.Contains( error );
		}

		/// <summary>
		/// Удаляет значение из коллекции
		/// </summary>
		/// <param name="error">Объект типа Error</param>
		public void Remove( Error error )
		{
			List.Remove( error );
		}

		/// <summary>
		/// Возвращает или задает индексированное свойство для класса, производного от коллекции.
		/// </summary>
		/// <value>Свойство представляет собой предоставленный классом-наследником объект <see cref="Error"/> в указанной позиции в объекте-наследнике. Свойство C# используется для доступа к вышеуказанному свойству. В Visual J++ используются соответствующие методы.</value>
		public Error this[ int index ]
		{
			get
			{
				// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list.
				// The "as" cast cannot return null here because validation admits only Error
				// instances.
				return List[ index ] as Error;
			}
		}

		/// <summary>
		/// Ищет и извлекает коллекцию объектов Error из кэша по указанному идентификатору
		/// </summary>
		/// <param name="id">Уникальный идентификатор ошибки</param>
		/// <returns>Объект типа "Коллекция ошибок"</returns>
		public ErrorCollection FindById( string id )
		{
			// Every FindBy method returns a new collection, empty when nothing matches, and never
			// null. The matched items are the same instances as in this collection, not copies.
			if( Count == 0 )
				return new ErrorCollection();
			ErrorCollection result = new ErrorCollection();
			// The match uses string ==, which is an ordinal, case-sensitive comparison. A null id
			// matches only items whose Id is null.
			foreach( Error obj in this )
				if( obj.Id == id )
					result.Add( obj );
			return result;
		}

		/// <summary>
		/// Ищет и извлекает коллекцию объектов Error из кэша по указанному имени
		/// </summary>
		/// <param name="name">Имя</param>
		/// <returns>Объект типа "Коллекция ошибок"</returns>
		public ErrorCollection FindByName( string name )
		{
			if( Count == 0 )
				return new ErrorCollection();
			ErrorCollection result = new ErrorCollection();
			foreach( Error obj in this )
				if( obj.Name == name )
					result.Add( obj );
			return result;
		}

		/// <summary>
		/// Ищет и извлекает коллекцию объектов Error из кэша по указанному штрихкоду
		/// </summary>
		/// <param name="barcode">Значение штрихкода</param>
		/// <returns>Объект типа "Коллекция ошибок"</returns>
		public ErrorCollection FindByBarcode( string barcode )
		{
			if( Count == 0 )
				return new ErrorCollection();
			ErrorCollection result = new ErrorCollection();
			foreach( Error obj in this )
				if( obj.Barcode == barcode )
					result.Add( obj );
			return result;
		}

		/// <summary>
		/// Ищет и извлекает коллекцию объектов Error из кэша по указанному значению Fatal
		/// </summary>
		/// <param name="fatal">Фатальная ошибка?</param>
		/// <returns>Объект типа "Коллекция ошибок"</returns>
		public ErrorCollection FindByFatal( bool fatal )
		{
			if( Count == 0 )
				return new ErrorCollection();
			ErrorCollection result = new ErrorCollection();
			// The match compares the bool flag exactly, so every item falls into either
			// FindByFatal(true) or FindByFatal(false).
			foreach( Error obj in this )
				if( obj.Fatal == fatal )
					result.Add( obj );
			return result;
		}

		/// <summary>
		/// Ищет и извлекает коллекцию объектов Error из кэша по указанному значению AskDescription
		/// </summary>
		/// <param name="askDescription">Запрашивать описание при возникновении ошибки?</param>
		/// <returns>Объект типа "Коллекция ошибок"</returns>
		public ErrorCollection FindByAskDescription( bool askDescription )
		{
			if( Count == 0 )
				return new ErrorCollection();
			ErrorCollection result = new ErrorCollection();
			foreach( Error obj in this )
				if( obj.AskDescription == askDescription )
					result.Add( obj );
			return result;
		}

		/// <summary>
		/// Ищет и извлекает коллекцию объектов Error из кэша по указанному описанию ошибки
		/// </summary>
		/// <param name="description">Описание ошибки</param>
		/// <returns>Объект типа "Коллекция ошибок"</returns>
		public ErrorCollection FindByDescription( string description )
		{
			if( Count == 0 )
				return new ErrorCollection();
			ErrorCollection result = new ErrorCollection();
			foreach( Error obj in this )
				if( obj.Description == description )
					result.Add( obj );
			return result;
		}

		#endregion

	}

	#endregion
}
