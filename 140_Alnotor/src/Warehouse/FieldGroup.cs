/*
 * Binds a named set of field descriptions to the object that owns their values, so the group can
 * be assigned as a whole or shown as one string. Intersect matches two description sets by name,
 * alias or composite key.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	public class FieldGroup
	{
		string _name;
		IExpandable _obj;

		FieldInfoCollection _fields = new FieldInfoCollection();
		/// <summary>
		/// The name must be non-empty and the owner non-null; the description overloads copy into
		/// the group's own collection, so later changes to the source do not affect it.
		/// </summary>
		public FieldGroup(string name, IExpandable obj)
		{
			if (String.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");
			if (obj == null)
				throw new ArgumentNullException("obj");
			_name = name;
			_obj = obj;
		}

		public FieldGroup(string name, IExpandable obj, IEnumerable<FieldInfo> fields)
			: this(name, obj)
		{
			if (fields == null)
				throw new ArgumentNullException("fields");

			_fields.AddRange(fields);
		}

		public FieldGroup(string name, IExpandable obj, FieldInfoCollection fields)
			: this(name, obj)
		{
			if (fields == null)
				throw new ArgumentNullException("fields");

			_fields.AddRange(fields);
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public IExpandable Owner
		{
			get
			{
				return _obj;
			}
		}

		public FieldInfoCollection Fields
		{
			get
			{
				return _fields;
			}
		}

		/// <summary>
		/// Reads each field through the owner and joins with "; "; null values and fields that
		/// throw both become empty text, e.g. "12; ; abc".
		/// </summary>
		public override string ToString()
		{
			var values = new List<string>(_fields.Count);
			foreach (var finfo in _fields)
			{
				try
				{
					var val = _obj.GetField(finfo.FieldName);
					values.Add(val + "");
				}
				catch
				{
					values.Add("");
				}
			}
			return String.Join("; ", values.ToArray());
		}

		public static FieldInfoCollection Intersect(FieldInfoCollection first, FieldInfoCollection second)
		{
			return Intersect(first, second, false);
		}

		/// <summary>
		/// Keeps the items of first that have a counterpart in second, matching by FieldName, then
		/// by alias against second's names or aliases, then by Uni; null or empty input gives an
		/// empty result, and read-only counterparts can be excluded.
		/// </summary>
		public static FieldInfoCollection Intersect(FieldInfoCollection first, FieldInfoCollection second, bool excludeReadOnlyInSecond)
		{
			var result = new FieldInfoCollection();
			if (first == null || first.Count == 0 || second == null || second.Count == 0)
				return result;

			foreach (var finfo in first)
			{
				var fc = second.FindByFieldName(finfo.FieldName);
				if (fc == null)
				{
					if (!string.IsNullOrEmpty(finfo.Alias))
					{
						fc = second.FindByFieldName(finfo.Alias);
						if (fc == null)
						{
							fc = second.FindByAlias(finfo.Alias);
						}
					}

					if (fc == null)
					{
						if (!string.IsNullOrEmpty(finfo.Uni))
						{
							fc = second.FindByUni(finfo.Uni);
						}
					}
				}

				if (fc != null)
				{
					if (!excludeReadOnlyInSecond || !fc.ReadOnly)
						result.Add(finfo);
				}
			}

			return result;
		}
	}
}
