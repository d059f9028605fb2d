/*
 * Presents a container's field list as a string-keyed dictionary, in which each field's key is its
 * GetUni name in lower camel case. Lookups go through GetFieldFromContainer, which matches a key
 * against each field's raw Uni ignoring case, then retries with the key passed through
 * ToLowerCamelCaseEngName. Writes go through the indexer to the container's SetField. The wrapper
 * holds no state besides the container reference, so Keys, Values and enumeration each take a
 * fresh snapshot of Fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse
{
	public class FieldDictionaryWrapper : IDictionary<string, object>
	{
		private readonly IExpandable _fieldsContainer;

		public FieldDictionaryWrapper(IExpandable fieldsContainer)
		{
			_fieldsContainer = fieldsContainer;
		}

		#region Implementation of IEnumerable

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			// Distinct keeps the first pair for each key, so ToDictionary does not throw when two
			// fields produce the same key.
			var retVal = _fieldsContainer.Fields.Select(x => new KeyValuePair<string, object>(x.GetUni(_fieldsContainer).ToLowerCamelCase(), x.Value)).Distinct(new MyClassSpecialComparer()).ToDictionary(x => x.Key, x => x.Value);
			return retVal.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		#region Implementation of ICollection<KeyValuePair<string,object>>

		public void Add(KeyValuePair<string, object> item)
		{
			this.Add(item.Key, item.Value);
		}

		public void Clear()
		{
			_fieldsContainer.Fields.Clear();
		}

		public bool Contains(KeyValuePair<string, object> item)
		{
			// Only the key is checked; the value in the pair is ignored.
			return ContainsKey(item.Key);
		}

		public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
		{
			int targetIndex = arrayIndex;
			// Each field is written with no deduplication, so the array needs Count free slots
			// from arrayIndex, and repeated keys can appear here though not in enumeration.
			for (int i = 0; i < _fieldsContainer.Fields.Count; i++)
			{
				var field = _fieldsContainer.Fields[i];
				// Keys here are lower camel case Uni keys, as in the enumerator.
				array[targetIndex++] = new KeyValuePair<string, object>(field.GetUni(_fieldsContainer).ToLowerCamelCase(), field.Value);
			}
		}

		public bool Remove(KeyValuePair<string, object> item)
		{
			return Remove(item.Key);
		}

		/// <summary>
		/// Fields whose keys collide are all counted, so this can exceed the number of enumerated
		/// pairs.
		/// </summary>
		public int Count { get { return _fieldsContainer.Fields.Count; } }
		public bool IsReadOnly { get { return false; } }

		#endregion

		#region Implementation of IDictionary<string,object>

		public bool ContainsKey(string key)
		{
			return GetFieldFromContainer(key) != null;
		}

		public void Add(string key, object value)
		{
			this[key] = value;
		}

		public bool Remove(string key)
		{
			var fieldToRemove = GetFieldFromContainer(key);
			if (fieldToRemove != null)
			{
				_fieldsContainer.Fields.Remove(fieldToRemove);
				return true;
			}
			return false;
		}

		public bool TryGetValue(string key, out object value)
		{
			if (this.ContainsKey(key))
			{
				value = this[key];
				return true;
			}
			value = null;
			return false;
		}

		public object this[string key]
		{
			get
			{
				var fieldWithValue = GetFieldFromContainer(key);
				if (fieldWithValue != null)
				{
					return fieldWithValue.Value;
				}
				// A missing key yields null instead of throwing, so a null result does not tell a
				// missing field from a null value.
				return null;
			}
			set
			{
				var fieldWithValue = GetFieldFromContainer(key);

				// Reusing the matched field's FieldName makes SetField update that field rather
				// than add one named by the caller's key.
				if (fieldWithValue!=null)
					_fieldsContainer.SetField(fieldWithValue.FieldName, value);
				else
					_fieldsContainer.SetField(key, value);
			}
		}

		public FieldValue GetFieldFromContainer(string key)
		{
			if (_fieldsContainer.Fields.Count == 0) return null;

			//Try the key as it is first
			FieldValue fieldWithValue = _fieldsContainer.Fields.FirstOrDefault(
				x => CompareUniWithKey(x, key));

			if (fieldWithValue != null)
			{
				return fieldWithValue;
			}
			
			//then try the key converted to a lower camel case english name
			var lazy = string.IsNullOrEmpty(key) ? "" : key.ToLowerCamelCaseEngName();

			// A null or empty key becomes "", which matches only a field whose Uni is empty.
			return _fieldsContainer.Fields.FirstOrDefault(
				x => this.CompareUniWithKey(x, lazy));
		}

		private bool CompareUniWithKey(FieldValue value, string key)
		{
			var uni = value.GetUni(_fieldsContainer);
			if (uni == null)
			{
				// A null Uni matches only a null key, which the fallback pass never supplies.
				if (key == null) return true;

				return false;
			}

			return uni.Equals(key, StringComparison.InvariantCultureIgnoreCase);
		}

		public ICollection<string> Keys { get { return _fieldsContainer.Fields.Select(x=>x.GetUni(_fieldsContainer).ToLowerCamelCase()).ToArray(); } }
		public ICollection<object> Values { get { return _fieldsContainer.Fields.Select(x=>x.Value).ToArray(); } }
		public class MyClassSpecialComparer : IEqualityComparer<KeyValuePair<string, object>>
		{
			public bool Equals(KeyValuePair<string, object> x, KeyValuePair<string, object> y)
			{
				// Keys are compared ordinally here, while lookups ignore case.
				return x.Key == y.Key;
			}

			public int GetHashCode(KeyValuePair<string, object> x)
			{
				return x.Key.GetHashCode();
			}
		}
		#endregion
	}
}
