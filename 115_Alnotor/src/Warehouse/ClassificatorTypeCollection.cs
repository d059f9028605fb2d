#region Namespaces

using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Timers;

using Alnotor.DataCollection;

#endregion

namespace Alnotor.Warehouse
{

	#region ClassificatorTypeCollection

	/// <summary>
	/// Коллекция элементов типа <see cref="ClassificatorType"/>. Предоставляет возможность взаимодействовать с внешним программным обеспечением посредством технологии COM.
	/// </summary>
	[
	ProgId("Alnotor.Warehouse.ClassificatorTypeCollection"),
	ClassInterface(ClassInterfaceType.AutoDual),
	LocalizedName("ClassificatorType[]", ""),
	EntityType(EntityTypeCode.BusinessObjectCollection)
	]
	[Serializable]
	public class ClassificatorTypeCollection : BusinessObjectCollection
	{
		#region Constructors

		/// <summary>
		/// Конструктор по умолчанию. Инициализирует новый экземпляр класса <see cref="ClassificatorTypeCollection"/>.
		/// </summary>
		public ClassificatorTypeCollection () {}

		/// <summary>
		/// Создает новый пустой экземпляр класса <see cref="ClassificatorTypeCollection"/> и заполняет его элементами из указанной коллекции.
		/// </summary>
		public ClassificatorTypeCollection( ICollection collection )
		{
			if( collection == null )
				throw new ArgumentNullException( "collection" );
			// Every item is validated before the copy, so one wrong item throws and nothing is
			// added.
			foreach( object item in collection )
				OnValidate( item );
			// InnerList goes around OnInsert, so neither the duplicate check nor the Id uniqueness
			// check runs for items passed to this constructor.
			InnerList.AddRange( collection );
		}

		/// <summary>
		/// Конструктор, используемый для десериализации.
		/// </summary>
		private ClassificatorTypeCollection( SerializationInfo info, StreamingContext context )
		{
			// Like ErrorCollection, the restored array replaces the inner list without passing
			// through OnValidate or OnInsert.
			Array items = info.GetValue( "_items", typeof( object ) ) as Array;
			int count = (int)Convertion.Convert( info.GetValue( "_count", typeof( string ) ), typeof( int ) );
			// The private CollectionBase field is set through reflection because there is no
			// public way to replace the list.
			FieldInfo arrayList = typeof( CollectionBase ).GetField( "list", BindingFlags.Instance | BindingFlags.NonPublic );
			ArrayList restored = new ArrayList( items );
			if( restored.Count > count )
				restored.RemoveRange( count, restored.Count - count );
			arrayList.SetValue( this, restored );
		}

		#endregion

		#region Protected Instance Methods

		/// <summary>
		/// Проверка элемента перед добавлением в коллекцию.
		/// </summary>
		/// <param name="element">Добавляемый элемент.</param>
		protected override void OnValidate( object element )
		{
			if( element == null || !typeof( ClassificatorType ).IsAssignableFrom( element.GetType() ) )
				throw new ArgumentException( GetType().ToString() + " cannot contain '" + ( element == null ? "<null>" : element.ToString() ) + "'. It can only contain objects of " + typeof( ClassificatorType ).FullName + " type" );
			base.OnValidate( element );
		}

		/// <summary>
		/// Выполняет дополнительные пользовательские процессы после того, как с буфером вставки выполняется операция.
		/// </summary>
		/// <param name="index">Отсчитываемый от нуля индекс, по которому должен быть вставлен новый элемент.</param>
		/// <param name="value">Новое значение элемента.</param>
		protected override void OnInsert( int index, object value )
		{
			// The first check rejects an item equal to one already present. The check below
			// rejects a different item that has the same Id.
			if( List.Contains( value ) )
				throw new ArgumentException( GetType().ToString() + " cannot contain dublicates." );
			ClassificatorType newObj = value as ClassificatorType;
			// FindById returns null only when no item has this Id, so any existing match throws.
			// Two items with null Ids also collide.
			if( FindById(newObj.Id) != null )
				throw new ArgumentException( "ClassificatorTypeCollection already contains element with Id = " + newObj.Id.ToString() + "." );
			// The base hook is called only after both checks pass, so a rejected item never
			// reaches the list.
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
			// Replacing by index is never allowed. This keeps the Id uniqueness rule from being
			// bypassed, because OnSet is the only hook a replacement passes through.
			throw new NotSupportedException();
		}

		#endregion

		#region Public

		/// <summary>
		/// Добавляет объект в конец коллекции.
		/// </summary>
		/// <returns>Позиция, в которую помещается значение.</returns>
		public int Add( ClassificatorType classificatorType )
		{
			// OnValidate and OnInsert run here, so a wrong type, a duplicate or a repeated Id
			// throws ArgumentException.
			return List.Add( classificatorType );
		}

		/// <summary>
		/// Позиция первого экземпляра объекта в одномерном массиве элементов ClassificatorType
		/// </summary>
		/// <param name="classificatorType">Объект типа ClassificatorType</param>
		/// <returns>Данные типа Int32</returns>
		public int IndexOf( ClassificatorType classificatorType )
		{
			return List.IndexOf( classificatorType );
		}

		/// <summary>
		/// Возвращает значение true, если значение найдено в коллекции, в противном случае — значение false.
		/// </summary>
		/// <param name="classificatorType">Объект, который необходимо искать в коллекции</param>
		/// <returns>Данные типа Boolean</returns>
		public bool Contains( ClassificatorType classificatorType )
		{
			return List.Contains( classificatorType );
		}

		/// <summary>
		/// Удаляет значение из коллекции
		/// </summary>
		/// <param name="classificatorType">Объект типа ClassificatorType</param>
		public void Remove( ClassificatorType classificatorType )
		{
			List.Remove( classificatorType );
		}

		/// <summary>
		/// Возвращает или задает индексированное свойство для класса, производного от коллекции.
		/// </summary>
		/// <value>Свойство представляет собой предоставленный классом-наследником объект <see cref="ClassificatorType"/> в указанной позиции в объекте-наследнике. Свойство C# используется для доступа к вышеуказанному свойству. В Visual J++ используются соответствующие методы.</value>
		public ClassificatorType this[ int index ]
		{
			get
			{
				return List[ index ] as ClassificatorType;
			}
		}

		/// <summary>
		/// Ищет и извлекает коллекцию объектов ClassificatorType из кэша по указанному значению Exclusive
		/// </summary>
		/// <param name="exclusive">Флаг</param>
		/// <returns>Объект типа ClassificatorTypeCollection</returns>
		public ClassificatorTypeCollection FindByExclusive( bool exclusive )
		{
			// The result is a new collection and never null. Its items are shared with this
			// collection.
			if( Count == 0 )
				return new ClassificatorTypeCollection();
			ClassificatorTypeCollection result = new ClassificatorTypeCollection();
			foreach( ClassificatorType obj in this )
				if( obj.Exclusive == exclusive )
					result.Add( obj );
			return result;
		}

		/// <summary>
		/// Ищет и извлекает объект ClassificatorType из кэша по указанным параметрам поиска
		/// </summary>
		/// <param name="id">Уникальный идентификатор</param>
		/// <returns>Объект типа ClassificatorType</returns>
		public ClassificatorType FindById( string id )
		{
			// An empty collection returns null at once, the same result as the loop would give.
			if( Count == 0 )
				return null;
			foreach( ClassificatorType obj in this )
				if( obj.Id == id )
					return obj;
			return null;
		}

		#endregion

	}

	#endregion
}
