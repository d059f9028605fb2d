using System;
using System.Collections;
using System.Collections.Generic;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Коллекция счетчиков объектов
	/// </summary>
	public class CountPairCollection : ThreadSafeCollection<CountPair>
	{
        /// <summary>Конструктор</summary>
		public CountPairCollection()
		{ }

		/// <summary>	
		/// Конструктор
		/// </summary>
		/// <param name="collection">Коллекция, объекты которой будут вставлены в создаваемый GenericCollection</param>
		/// <exception cref="ArgumentNullException">
		///		Если параметр collection имеет значение null (Nothing)
		///	</exception>
		public CountPairCollection(ICollection<CountPair> collection)
		{
			// The null check comes before AddRange so the caller gets ArgumentNullException naming
			// the parameter.
			if (collection == null) throw new ArgumentNullException("collection");
			base.AddRange(collection);
		}

        /// <summary>
        /// Проверяет, содержится ли в коллекции объект с указанным ключом
        /// </summary>
        /// <param name="key">Ключ</param>
        /// <returns>true, если в коллекции есть объект; иначе false</returns>
		public bool Contains( string key )
		{
			// Linear scan with ordinal string equality; a null key matches only a pair whose Key
			// is null.
			foreach ( CountPair cp in this )
			{
				if ( cp.Key == key )
					return true;
			}

			return false;
		}

        /// <summary>
        /// Получение значения счетчика
        /// </summary>
        /// <param name="key">Ключ</param>
        /// <returns></returns>
		public int this[ string key ]
		{
			get
			{
				// A missing key reads as 0, so a counter that was never set and one set to 0 look
				// alike; use Contains to tell them apart.
				foreach ( CountPair cp in this )
					if ( cp.Key == key ) 
						return cp.Value;

				return 0;
			}
			set
			{
				// The first pair with a matching key is updated; if the key is absent, a new pair
				// is appended, so the setter never creates duplicates itself.
				foreach ( CountPair cp in this )
				{
					if ( cp.Key == key )
					{
						cp.Value = value;
						return;
					}
				}

				CountPair newItem = new CountPair();
				newItem.Key = key;
				newItem.Value = value;
				// The lookup and the Add are separate steps, so two threads setting the same new
				// key at once can both append a pair.
				this.Add( newItem );
			}
		}
	}
}
