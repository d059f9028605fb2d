/*
 * Groups objects by the hash code of one named field, so a lookup by that field scans one bucket
 * instead of every object. A null field value goes into bucket 0, and each bucket is a TC list
 * created on first use. When the field changes, callers must call Update with the old and new
 * values, or the object stays in its old bucket.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	public class FieldIndexer<T, TC> 
		where T : class, IExpandable
		where TC : CollectionBase, IList
	{
		private string _fieldName;
		private Dictionary<int, TC> _index = new Dictionary<int, TC>();

		public FieldIndexer(string fieldName)
		{
			_fieldName = fieldName;
		}

		public void Clear()
		{
			_index.Clear();
		}

		public void Add(T obj)
		{
			object val = obj.GetField(_fieldName);
			int hash = 0;
			if (val != null)
			{
				hash = val.GetHashCode();
			}

			TC res;
			if (!_index.TryGetValue(hash, out res))
			{
				res = (TC)Activator.CreateInstance(typeof(TC));
				_index.Add(hash, res);
			}

			res.Add(obj);
		}

		public void Remove(T obj)
		{
			object val = obj.GetField(_fieldName);
			int hash = 0;
			if (val != null)
			{
				hash = val.GetHashCode();
			}

			TC res;
			if (_index.TryGetValue(hash, out res))
			{
				res.Remove(obj);
			}
		}

		/// <summary>
		/// Moves obj from the bucket of oldVal to the bucket of newVal. If oldVal has no bucket,
		/// nothing is removed.
		/// </summary>
		public void Update(T obj, object oldVal, object newVal)
		{
			int hashOld = 0;
			if (oldVal != null)
			{
				hashOld = oldVal.GetHashCode();
			}

			int hashNew = 0;
			if (newVal != null)
			{
				hashNew = newVal.GetHashCode();
			}

			TC res;
			if (_index.TryGetValue(hashOld, out res))
			{
				res.Remove(obj);
			}

			if (!_index.TryGetValue(hashNew, out res))
			{
				res = (TC) Activator.CreateInstance(typeof (TC));
				_index.Add(hashNew, res);
			}

			res.Add(obj);
		}

		public T FindFirst(int hash, object fieldValue)
		{
			TC res;
			if (_index.TryGetValue(hash, out res))
			{
				if (res.Count > 0)
				{
					foreach (T obj in res)
					{
						object val = obj.GetField(_fieldName);
						// Objects in one bucket may only share a hash, so each field is compared
						// with Equals, and two nulls count as a match.
						if (val == null && fieldValue == null)
						{
							return obj;
						}
						if (val != null && val.Equals(fieldValue))
						{
							return obj;
						}
					}
				}
			}

			return null;
		}

		public T FindFirst(object fieldValue)
		{
			int hash = 0;
			if (fieldValue != null)
			{
				hash = fieldValue.GetHashCode();
			}

			T res = FindFirst(hash, fieldValue);
			// If an empty string finds nothing, objects whose field is null (bucket 0) are tried
			// next, so empty and null are treated alike.
			if (res == null && fieldValue as string == "")
			{
				res = FindFirst(0, null);
			}
			return res;
		}

		/// <summary>
		/// Appends matches to the given res so that Find(object) can collect results from two
		/// buckets into one list.
		/// </summary>
		public TC Find(TC res, int hash, object fieldValue)
		{
			TC curr;
			if (_index.TryGetValue(hash, out curr))
			{
				foreach (T obj in curr)
				{
					object val = obj.GetField(_fieldName);
					if (val == null)
					{
						if (fieldValue == null)
						{
							res.Add(obj);
						}
					}
					else if (val.Equals(fieldValue))
					{
						res.Add(obj);
					}
				}
			}

			return res;
		}

		public TC Find(object fieldValue)
		{
			TC res = (TC)Activator.CreateInstance(typeof(TC));
				
			int hash = 0;
			if (fieldValue != null)
			{
				hash = fieldValue.GetHashCode();
			}

			Find(res, hash, fieldValue);
			// An empty string also collects the null-valued objects, appended after the exact
			// matches.
			if (fieldValue as string == "")
			{
				Find(res, 0, null);
			}

			return res;
		}
	}
}
