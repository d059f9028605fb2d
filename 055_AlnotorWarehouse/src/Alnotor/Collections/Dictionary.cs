using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Alnotor;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using Alnotor.Warehouse;

namespace Alnotor.Collections
{
	/// <summary>
	/// Represents a generic collection of key/value pairs.
	/// </summary>
	[Intellisense(true)]
	public class Dictionary : ICollection, IXmlSelfSerializable
	{
		/// <summary>
		/// Backed by a concurrent map so individual operations are thread safe; compound sequences
		/// are not atomic.
		/// </summary>
		private ConcurrentDictionary<object, object> _dict = new ConcurrentDictionary<object, object>();

		/// <summary>
		/// Constructor.
		/// </summary>
		public Dictionary()
		{
		}

		/// <summary>
		/// Constructor a populated dictionary.
		/// </summary>
		/// <param name="entries">a populated collection of <see cref="DictionaryItem"/> items</param>
		public Dictionary(DictionaryItemCollection entries)
		{
			if (entries == null)
				throw new ArgumentNullException("entries");

			// Later duplicates overwrite earlier ones instead of throwing; a null key throws from
			// the indexer.
			foreach (DictionaryItem item in entries)
				this[item.Key] = item.Value;
		}

		/// <summary>
		/// Adds an object to the dictionary.
		/// </summary>
		/// <param name="key">The key to identify the object in question.</param>
		/// <param name="value">The object to be added to the dictionary.</param>
		public void Add(object key, object value)
		{
			if (key == null)
				throw new ArgumentNullException("key");

			// The update delegate throws, so adding an existing key raises ArgumentException like
			// Dictionary.Add. Under a race the other writer's value stays.
			_dict.AddOrUpdate(key, value, (k, v) =>
			{
				// mimic
				throw new ArgumentException(LR.GetLog("An item with the same key has already been added"));
			});
		}

		/// <summary>
		/// Removes a key/value pair from the dictionary.
		/// </summary>
		/// <param name="key">The key for the object which is to be removed.</param>
		public bool Remove(object key)
		{
			if (key == null)
				throw new ArgumentNullException("key");

			object removed;
			return _dict.TryRemove(key, out removed);
		}
		
		/// <summary>
		/// Clears all objects from the dictionary.
		/// </summary>
		public void Clear()
		{
			_dict.Clear();
		}

		/// <summary>
		/// Determines whether the dictionary contains a key.
		/// </summary>
		/// <param name="key">The key to look for.</param>
		public bool ContainsKey(object key)
		{
			if (key == null)
				throw new ArgumentNullException("key");

			return _dict.ContainsKey(key);
		}

		/// <summary>
		/// Determines whether the dictionary contains an element with the specified value.
		/// </summary>
		/// <param name="value">The value to look for.</param>
		public bool ContainsValue(object value)
		{
			// Uses Equals on a snapshot of the values; this is a linear scan.
			return _dict.Values.Contains(value);
		}

		/// <summary>
		/// Returns the item with the specified key.
		/// </summary>
		/// <param name="key">The key to look up.</param>
		public object this[object key]
		{
			get
			{
				if (key == null)
					throw new ArgumentNullException("key");

				// A missing key throws KeyNotFoundException rather than returning null.
				return _dict[key];
			}

			set
			{
				if (key == null)
					throw new ArgumentNullException("key");

				_dict[key] = value;
			}
		}

		/// <summary>
		/// Return a populated collection of <see cref="DictionaryItem"/> items describing the content of
		/// the dictionary
		/// </summary>
		public DictionaryItemCollection Entries
		{
			// Builds a fresh copy on every call; edits to the returned list do not affect the
			// dictionary.
			get
			{
				DictionaryItemCollection list = new DictionaryItemCollection();
				foreach(var kv in _dict)
				{
					list.Add(new DictionaryItem(kv.Key, kv.Value));
				}
				return list;
			}
		}

		/// <summary>
		/// Добавляет сразу полный DictionaryEntry.
		/// </summary>
		/// <param name="de"></param>
		public void Add(DictionaryItem de)
		{
			if (de == null)
				throw new ArgumentNullException("de");

			Add(de.Key, de.Value);
		}

		/// <summary>
		/// Current number of fields.
		/// </summary>
		public int Count
		{
			get
			{
				return _dict.Count;
			}
		}

		object ICollection.SyncRoot
		{
			get { return ((ICollection)_dict).SyncRoot; }
		}

		bool ICollection.IsSynchronized
		{
			get { return ((ICollection)_dict).IsSynchronized; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)_dict).CopyTo(array, index);
		}
		
		/// <summary>
		/// Items are KeyValuePair&lt;object, object&gt;, not DictionaryEntry, despite the
		/// non-generic interface.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _dict.GetEnumerator();
		}

		private void Deserialize(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			// A missing or mistyped Entries node leaves the dictionary empty instead of failing.
			DictionaryItemCollection list = formater.ReadNode(this, schema, "Entries", false) as DictionaryItemCollection;
			if (list == null)
				return;
			foreach (DictionaryItem de in list)
				this[de.Key] = de.Value;
		}

	#region IXmlSelfSerializable Members
		void IXmlSelfSerializable.WriteObjectData(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			formater.WriteNode(schema, "Entries", Entries);
		}


		/// <summary>
		/// Used by the XML formatter; entries are merged through the indexer, so duplicate keys
		/// keep the last value.
		/// </summary>
		private Dictionary(XmlSerializationSchema schema, XmlSerializationFormatter formater)
		{
			_dict = new ConcurrentDictionary<object, object>();
			Deserialize(schema, formater);
		}
	#endregion
	}
}
