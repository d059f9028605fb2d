using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnotor.Warehouse
{
	/// <summary>
	/// Определяет набор полей, объединенных по определенному признаку. только для внутреннего использования.
	/// </summary>
	public class FieldGroup
	{
		/// <summary>
		/// Copies the given fields; later changes to the source do not affect the group.
		/// </summary>
		public FieldGroup(string name, IExpandable obj, IEnumerable<FieldInfo> fields) : this(name, obj)
		{
			if (fields == null)
				throw new ArgumentNullException("fields");

			_fields.AddRange(fields);
		}
		public FieldGroup(string name, IExpandable obj, FieldInfoCollection fields) : this(name, obj)
		{
			if (fields == null)
				throw new ArgumentNullException("fields");

			_fields.AddRange(fields);
		}
		private string _name;
		private IExpandable _obj;
		private FieldInfoCollection _fields = new FieldInfoCollection();

		/// <summary>
		/// Создает группу полей для объекта.
		/// </summary>
		/// <param name="name">Имя группы полей.</param>
		/// <param name="obj">Ссылка на объект, к которому принадлежат поля.</param>
		public FieldGroup(string name, IExpandable obj)
		{
			// An empty name is rejected with ArgumentNullException, same as null.
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");

			if (obj == null)
				throw new ArgumentNullException("obj");

			_name = name;
			_obj = obj;
		}

		/// <summary>
		/// Имя группы полей.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Ссылка на объект, к которому принадлежат поля.
		/// </summary>
		public IExpandable Owner
		{
			get { return _obj; }
		}

		/// <summary>
		/// Набор полей, объединенных по данному признаку.
		/// <para> только для внутреннего использования. </para>
		/// </summary>
		public FieldInfoCollection Fields
		{
			get { return _fields; }
		}

		/// <summary>
		/// Текст с составом полей данной группы. Значения перечислены через "; " только для 
		/// внутреннего использования. либо для отделов документации. 
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			List<string> values = new List<string>(_fields.Count);

			foreach (FieldInfo fi in _fields)
			{
				string value;
				// An unreadable field shows as empty text so one bad field does not hide the rest.
				try
				{
					var obj = _obj.GetField(fi.FieldName);
					// Concat turns null into an empty string instead of throwing.
					value = string.Concat(obj);
				}
				catch
				{
					value = "";
				}
				values.Add(value);
			}

			return string.Join("; ", values.ToArray());
		}

		/// <summary>
		/// Находит пересечение двух наборов полей. Только для внутреннего использования.
		/// </summary>
		/// <param name="first"></param>
		/// <param name="second"></param>
		/// <returns></returns>
		public static FieldInfoCollection Intersect(FieldInfoCollection first, FieldInfoCollection second)
		{
			return Intersect(first, second, false);
		}

		/// <summary>
		/// Находит пересечение двух наборов полей. Только для внутреннего использования.
		/// </summary>
		/// <param name="first"></param>
		/// <param name="second"></param>
		/// <param name="excludeReadOnlyInSecond"></param>
		/// <returns></returns>
		public static FieldInfoCollection Intersect(FieldInfoCollection first, FieldInfoCollection second, bool excludeReadOnlyInSecond)
		{
			FieldInfoCollection result = new FieldInfoCollection();

			// Any null or empty input gives an empty result, never null.
			if (first == null || first.Count == 0 || second == null || second.Count == 0)
				return result;

			// Result keeps order and FieldInfo objects from the first set. Lookup tries exact
			// name, then the alias as a name, then as an alias, then Uni.
			foreach (FieldInfo fi in first)
			{
				FieldInfo sfi = second.FindByFieldName(fi.FieldName);
				if (sfi == null)
				{
					//не нашли по точному имени. Попробуем искать по альясу.
					if (!string.IsNullOrEmpty(fi.Alias))
					{
						sfi = second.FindByFieldName(fi.Alias);
						if (sfi == null)
							sfi = second.FindByAlias(fi.Alias);
					}

					//не нашли по альясу. Попробуем искать по Uni.
					if (sfi == null && !string.IsNullOrEmpty(fi.Uni))
						sfi = second.FindByUni(fi.Uni);

				}
				//если нашли, то добавляем в результат
				if(sfi != null)
				{
					//если ограничено исключать readonly, то проверяем и, если не так, добавляем в результат
					if (excludeReadOnlyInSecond == false || sfi.ReadOnly == false)
						result.Add(fi);
				}
			}
			return result;
		}
	}
}
