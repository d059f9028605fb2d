using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Typed list of InfoString. Every insertion passes OnValidate, so null and foreign types are
	/// rejected. Items cannot be replaced by index because OnSet throws.
	/// </summary>
	[Serializable]
	[EntityType(EntityTypeCode.Collection)]
	[LocalizedName("InfoString[]", "ru-RU")]
	[LocalizedName("InfoString[]","")]

	public class InfoStringCollection : CollectionBase, ISerializable
	{
		#region Constructors

		public InfoStringCollection()
			: base()
		{
		}

		public InfoStringCollection(ICollection collection)
			: this()
		{
			if (collection == null)
				throw new ArgumentNullException("collection");

			// All items are validated before any is added, so one bad element leaves the new
			// collection empty rather than half filled.
			foreach (object item in collection)
			{
				OnValidate(item);
			}
			
			this.InnerList.AddRange(collection);
		}

		#region Serialization support

		/// <summary>
		/// Actual constructor used by formatters to deserialize collection-type
		/// </summary>
		private InfoStringCollection(SerializationInfo info, StreamingContext context)
			: base()
		{
			// Reads the "_items" array written by GetObjectData and installs it as the private
			// list of CollectionBase by reflection. The stored items therefore skip OnValidate on
			// the way back in.
			Array items = info.GetValue("_items", typeof(object)) as Array;
			int count = (int)Convertion.Convert(info.GetValue("_count", typeof(string)), typeof(int));

			System.Reflection.FieldInfo infoList = typeof(System.Collections.CollectionBase)
				.GetField("list", 
				BindingFlags.NonPublic | BindingFlags.Instance);

			// Make the deed done...
			infoList.SetValue(this, new ArrayList(items));
		}

		#region ISerializable implementation

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_items", this.InnerList.ToArray());
			info.AddValue("_count", this.InnerList.Count);
		}

		#endregion

		#endregion // Serialization support

		#endregion // Constructors
		
		#region From IList implementation

		protected override void OnValidate(Object element)
		{
			if (element == null || !typeof(InfoString).IsAssignableFrom(element.GetType()))
			{
				throw new ArgumentException(this.GetType().ToString() +
					" cannot contain '" + (element == null ? "<null>" : element.ToString()) +
					"'. It can only contain objects of " + typeof(InfoString).FullName + " type");
			}

			base.OnValidate(element);
		}

		protected override void OnSet(int index, Object oldValue, Object newValue)
		{
			// Any indexed assignment throws, and the typed indexer has only a getter. Elements
			// change only through Add and Remove.
			throw new NotSupportedException();
		}
		
		
		#endregion

		#region New methods
		
		/// <summary>
		/// Goes through List rather than InnerList so OnValidate runs. Returns the index of the new
		/// element.
		/// </summary>
		public int Add(InfoString infoString)
		{
			return this.List.Add(infoString);
		}

		public int IndexOf(InfoString infoString)
		{
			return this.List.IndexOf(infoString);
		}

		public bool Contains(InfoString infoString)
		{
			return this.List.Contains(infoString);
		}

		public void Remove(InfoString infoString)
		{
			this.List.Remove(infoString);
		}
		
		public InfoString this[int index]
		{
			get
			{
				return this.List[index] as InfoString;
			}
		}


		#endregion // New methods		
		
		#region FindKey methods
		/// <summary>
		/// Searches the <see cref="InfoString"/> collection for all
		/// elements with given value of <see cref="InfoString.KeyName"/> property.
		/// </summary>
		/// <param name="keyName">The value of <see cref="InfoString.KeyName"/> to search for.</param>
		/// <returns>True <see cref="InfoStringCollection"/> containing all elements
		/// in the collection which have the value of <see cref="InfoString.KeyName"/> equal to
		/// specified <paramref name="keyName"/> or an empty <see cref="InfoStringCollection"/>
		/// collection, if no such element found.</returns>
		public InfoStringCollection FindByKeyName(string keyName)
		{
			// Each call returns a new collection. Adding to or removing from the result leaves
			// this one unchanged, though the InfoString objects themselves are shared.
			if (this.Count == 0)
				return new InfoStringCollection();

			InfoStringCollection result = new InfoStringCollection();

			foreach (InfoString elem in this)
			{
				// String == is an ordinal comparison. A null keyName matches elements whose
				// KeyName is null.
				if (elem.KeyName == keyName)
				{
					result.Add(elem);
				}
			}

			return result;
		}

		/// <summary>
		/// Searches the <see cref="InfoString"/> collection for all
		/// elements with given value of <see cref="InfoString.Prefix"/> property.
		/// </summary>
		/// <param name="prefix">The value of <see cref="InfoString.Prefix"/> to search for.</param>
		/// <returns>True <see cref="InfoStringCollection"/> containing all elements
		/// in the collection which have the value of <see cref="InfoString.Prefix"/> equal to
		/// specified <paramref name="prefix"/> or an empty <see cref="InfoStringCollection"/>
		/// collection, if no such element found.</returns>
		public InfoStringCollection FindByPrefix(string prefix)
		{
			if (this.Count == 0)
				return new InfoStringCollection();

			InfoStringCollection result = new InfoStringCollection();

			foreach (InfoString elem in this)
			{
				if (elem.Prefix == prefix)
				{
					result.Add(elem);
				}
			}

			return result;
		}
		/// <summary>
		/// Searches the <see cref="InfoString"/> collection for all
		/// elements with given value of <see cref="InfoString.ShowEmpty"/> property.
		/// </summary>
		/// <param name="showEmpty">The value of <see cref="InfoString.ShowEmpty"/> to search for.</param>
		/// <returns>True <see cref="InfoStringCollection"/> containing all elements
		/// in the collection which have the value of <see cref="InfoString.ShowEmpty"/> equal to
		/// specified <paramref name="showEmpty"/> or an empty <see cref="InfoStringCollection"/>
		/// collection, if no such element found.</returns>
		public InfoStringCollection FindByShowEmpty(bool showEmpty)
		{
			if (this.Count == 0)
				return new InfoStringCollection();

			InfoStringCollection result = new InfoStringCollection();

			foreach (InfoString elem in this)
			{
				if (elem.ShowEmpty == showEmpty)
				{
					result.Add(elem);
				}
			}

			return result;
		}
		/// <summary>
		/// Searches the <see cref="InfoString"/> collection for all
		/// elements with given value of <see cref="InfoString.EmptyString"/> property.
		/// </summary>
		/// <param name="emptyString">The value of <see cref="InfoString.EmptyString"/> to search for.</param>
		/// <returns>True <see cref="InfoStringCollection"/> containing all elements
		/// in the collection which have the value of <see cref="InfoString.EmptyString"/> equal to
		/// specified <paramref name="emptyString"/> or an empty <see cref="InfoStringCollection"/>
		/// collection, if no such element found.</returns>
		public InfoStringCollection FindByEmptyString(string emptyString)
		{
			if (this.Count == 0)
				return new InfoStringCollection();

			InfoStringCollection result = new InfoStringCollection();

			foreach (InfoString elem in this)
			{
				if (elem.EmptyString == emptyString)
				{
					result.Add(elem);
				}
			}

			return result;
		}
		#endregion	// FindKey methods
	}
}
