/*
 * Wraps a Hashtable as an IDictionary whose stored keys and values are checked to be strings.
 * Every path that stores an entry (Add, both indexer setters and IDictionary.Add) calls OnValidate
 * first, while reads, removal, clearing, copying and enumeration pass straight to the hashtable.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace System.Collections.Specialized
{
	public class StringDictionary : IDictionary
	{
		private Hashtable dictionary;

		public StringDictionary() => this.dictionary = new Hashtable();

		/// <summary>
		/// Subclasses may override this to add checks; a null key or value passes here, and a
		/// non-string one throws ArgumentException.
		/// </summary>
		protected virtual void OnValidate(object key, object value)
		{
			if (key != null && !(key is string))
				throw new ArgumentException("Key should be of a string type.", "key");

			if (value != null && !(value is string))
				throw new ArgumentException("Value should be of a string type.", "value");
		}

		public void Add(string key, string value)
		{
			this.OnValidate(key, value);

			// Hashtable.Add throws on a duplicate key, whereas the indexer setter overwrites the
			// existing value.
			this.dictionary.Add(key, value);
		}

		public bool Contains(string key) => dictionary.Contains(key);

		public void Remote(string key) => dictionary.Remove(key);

		public string this[string key]
		{
			// A missing key yields null, because the Hashtable indexer returns null for it and the
			// as cast keeps that.
			get => dictionary[key] as string;
			set
			{
				this.OnValidate(key, value);
				dictionary[key] = value;
			}
		}

		public bool IsReadOnly => false;

		public IDictionaryEnumerator GetEnumerator() => dictionary.GetEnumerator();

		/// <summary>
		/// Reachable only through an IDictionary reference; the getter returns the stored object
		/// without casting it.
		/// </summary>
		object IDictionary.this[object key]
		{
			get => dictionary[key];
			set
			{
				this.OnValidate(key, value);
				this.dictionary[key] = value;
			}
		}

		void IDictionary.Remove(object key) => dictionary.Remove(key);

		bool IDictionary.Contains(object key) => dictionary.Contains(key);

		public void Clear() => dictionary.Clear();

		public ICollection Values => dictionary.Values;

		void IDictionary.Add(object key, object value)
		{
			this.OnValidate(key, value);

			this.dictionary.Add(key, value);
		}

		public ICollection Keys => dictionary.Keys;

		public bool IsFixedSize => false;

		public bool IsSynchronized => false;

		public int Count => dictionary.Count;

		public void CopyTo(Array array, int index) => dictionary.CopyTo(array, index);

		public object SyncRoot => dictionary.SyncRoot;

		IEnumerator IEnumerable.GetEnumerator() => dictionary.GetEnumerator();
	}
}
