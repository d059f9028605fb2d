/*
 * Wraps CollectionBase as a list that accepts only non-null strings. Every add through List runs
 * OnValidate, which throws ArgumentException for anything else, and OnSet blocks replacing an
 * element by index. The typed Add, IndexOf, Contains, Remove and the read-only indexer are thin
 * calls into List. ToArray copies the items out in their stored order.
 */
#region Using
using System;
using System.Collections;
using Alnotor;
using Alnotor.DataCollection;
#endregion

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Strongly typed collection of <see cref="System.String"/> objects.
	/// </summary>
	[EntityType( EntityTypeCode.PrimitiveTypesCollection )]
	[LocalizedName("Printer[]", "")]
	[Intellisense( true )]
	public class StringCollection: CollectionBase
	{
		/// <summary>
		/// Default parameterless constructor.
		/// </summary>
		public StringCollection()
		{
		}

		/// <summary>
		/// Copying constructor.
		/// </summary>
		/// <param name="collection"></param>
		public StringCollection(ICollection collection)
		{
			// A null source is rejected before any element is touched.
			if (collection == null)
				throw new ArgumentNullException("collection");

            // InnerList.AddRange bypasses the CollectionBase hooks, so each element is checked
            // here first. A single bad element throws before anything is added, which leaves the
            // collection empty.
            foreach (object obj in collection)
                this.OnValidate(obj);

            this.InnerList.AddRange(collection);
		}

		/// <summary>
		/// Must this collection to check for the type of element adding objects in it?
		/// </summary>
		/// <param name="element"></param>
		protected override void OnValidate(object element)
		{
			if (element == null || !(element is System.String))
			{
				// The message names the rejected value, or "<null>" when the value is null.
				throw new System.ArgumentException(
					this.GetType().ToString() + " cannot contain '"
					+ (element == null ? "<null>" : element.ToString())
					+ "'. It can only contain objects of " + typeof(System.String).FullName + " type");
			}

			base.OnValidate(element);
		}
        
        /// <summary>
        /// Replacing elements in this collection is not supported.
        /// </summary>
        /// <param name="index">Position where there is a replacement.</param>
        /// <param name="oldValue">Replaced value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnSet(int index, object oldValue, Object newValue)
        {
            // Any write through the IList indexer throws NotSupportedException, so items can only
            // be added or removed, never replaced.
            throw new System.NotSupportedException();
        }

		/// <summary>
		/// Adding the specified object to the collection.
		/// </summary>
		/// <param name="str">System.String object.</param>
		/// <returns>index. The index of the object in the collection.</returns>
		public int Add(System.String str)
		{
			return List.Add(str);
        }

		/// <summary>
		/// Adding the specified set objects to the collection.
		/// </summary>
		/// <param name="strs">Array <see cref="System.String"/> objects.</param>
		[Intellisense( false )]
		public void AddRange( System.String[] strs )
		{
			// Each string goes through List.Add and therefore OnValidate. A null element throws
			// after the earlier strings have already been added, and a null array throws as soon
			// as the loop starts.
			foreach( System.String str in strs )
				List.Add( str );
		}

		/// <summary>
		/// Returns the index of the specified object in the collection.
		/// </summary>
		/// <param name="str">The <see cref="System.String"/> object.</param>
		/// <returns>index. The index of the object in the collection or the value -1 if the object is not in the collection.</returns>
		public int IndexOf(System.String str)
		{
			return List.IndexOf(str);
		}

		/// <summary>
		/// Determines whether the collection for a specified object <see cref="System.String"/>.
		/// </summary>
		/// <param name="str">The <see cref="System.String"/> object.</param>
		/// <returns>
		/// true if the object is found in the collection, otherwise false.
		/// </returns>
		public bool Contains(System.String str)
		{
			return List.Contains(str);
        }

		/// <summary>
		/// Remove a specified object.
		/// </summary>
		/// <param name="str">The <see cref="System.String"/> object to remove from the collection.</param>
		public void Remove(System.String str)
		{
			// CollectionBase validates the argument and throws ArgumentException when the string
			// is not in the list.
			List.Remove(str);
		}

		/// <summary>
		/// Gets the string in the specified index.
		/// </summary>
		public System.String this[int index]
		{
			get
			{
				// Every element added through this class passed OnValidate as a non-null string,
				// so the cast returns it unchanged.
				return List[index] as String;
			}
		}

		/// <summary>
		/// Converts a StringCollection to an array.
		/// </summary>
		[Intellisense( false )]
		public System.String[] ToArray()
		{
			// For an empty collection this returns an empty array.
			System.String[] result = new System.String[Count];

			for ( int i = 0; i < Count; i++ )
			{
				result[i] = this[i];
			}
			return result;
		}
	}
}
