using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Alnotor.Warehouse;

namespace Alnotor.Connectivity.Marcyronia {
	/// <summary>Класс для преобразования объектов в Row.</summary>
	public class Convertor {

		private static Convertor _instance;

		/// <summary>Инстанс класса конвертера</summary>
		public static Convertor Instance {
			get {
				if (_instance == null)
					_instance = new Convertor();
				return _instance;
			}
		}

		private Convertor() { }

		/// <summary>Преобразование строки в перечисление.</summary>
		/// <param name="propType">Тип перечисления в который конвертируется строка.</param>
		/// <param name="rowValue">Value, значение объекта Row в строковом представлении</param>
		public object ConvertEnumFromRowVal(Type propType, object rowValue)
		{
			if (rowValue == null)
				return null;
			string enumString = rowValue.ToString();
			// Only a leading digit takes the numeric path; a leading sign goes to Enum.Parse.
			if (enumString.Length > 0 && char.IsDigit(enumString[0]))
				return Enum.ToObject(propType, int.Parse(enumString));
			return Enum.Parse(propType, rowValue.ToString());
		}

		/// <summary>Конвертор объектов в Row. Упаковывает объект в объект Row.</summary>
		/// <param name="generalObject">Объект для конвертации</param>
		/// <param name="onlyFields">Список свойст объекта для конвертации. Если не задано конвертируются все свойства.</param>
		public Row Convert(object generalObject, HashSet<string> onlyFields = null) {
			if (generalObject == null) return null;

			// Collections are rejected at the top level; callers pass them to ConvertCollection,
			// which turns each element into its own Row.
			if (generalObject is ICollection)
				throw new InvalidOperationException("generalObject не может быть коллекцией");

			Row result = new Row();
			var properties = generalObject.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			if (properties == null || properties.Length == 0) return result;

			foreach (PropertyInfo propertyInfo in properties) {

				// Null values are skipped, so a Row never holds a null field and reading it back
				// leaves the property at its default. The getter runs even for properties that
				// onlyFields excludes.
				object propertyValue = propertyInfo.GetValue(generalObject, new object[0]);
				if (propertyValue == null) continue;

				// выбираем поля для конвертации
				if (onlyFields != null && !onlyFields.Contains(propertyInfo.Name))
					continue;

				Type valueType = propertyInfo.PropertyType;

				// A Nullable value is stored as its underlying type, so an int? and an int produce
				// the same Row field.
				Type subType = Nullable.GetUnderlyingType(valueType); //подходит и для обычных типов
				if (subType != null) {
					valueType = subType;
					propertyValue = System.Convert.ChangeType(propertyValue, valueType);
				}

				// конвертируем поля
				if (valueType.IsPrimitive || valueType == typeof(string) || valueType == typeof(DateTime)) {
					result.SetField(propertyInfo.Name, propertyValue);
				} else if (valueType.IsEnum) {
					// Enums are stored by name; ConvertEnumFromRowVal reads them back.
					result.SetField(propertyInfo.Name, propertyValue.ToString());
				} else if (propertyValue is ICollection) {
					// Elements are converted without the onlyFields filter, and an element that is
					// itself a collection throws.
					RowCollection rowCol = ConvertCollection(propertyValue as ICollection);
					result.SetField(propertyInfo.Name, rowCol);
				}
			}

			return result;
		}

		/// <summary>Конвертор коллекций.</summary>
		public RowCollection ConvertCollection(ICollection generalObject) {
			if (generalObject == null) return null;

			RowCollection result = new RowCollection();

			foreach (var item in generalObject) {
				// A null element adds a null entry, so the Row count always matches the source
				// count.
				result.Add(Convert(item));
			}

			return result;
		}

		/// <summary>Распаковка объектов из Row.</summary>
		/// <typeparam name="T">Тип в который оборачиваем.</typeparam>
		/// <param name="row">Строка данных.</param>
		/// <returns></returns>
		public T ConvertFromRow<T>(Row row) where T : new() {
			T obj = new T();

			Type typeParameterType = typeof (T);
			foreach (FieldValue field in row.Fields) {
				// Property names are matched case-insensitively. Fields with no matching property
				// are ignored.
				PropertyInfo property = typeParameterType.GetProperty(
					field.FieldName,
					BindingFlags.Public |
					BindingFlags.Static |
					BindingFlags.Instance |
					BindingFlags.IgnoreCase
					);

				if (property == null)
					continue;

				// Nested collections are never unpacked into objects.
				if (field.Value is RowCollection)
					throw new InvalidOperationException("Поле " + property.Name + " содержит неверный тип данных (RowCollection)");

				object value = field.Value;
				if (value == null)
					continue;

				try {
					var propType = property.PropertyType;

					Type subType = Nullable.GetUnderlyingType(propType); //подходит и для обычных типов
					if (subType != null) {
						propType = subType;
						// Strings skip ChangeType so that enum names reach ConvertEnumFromRowVal
						// unchanged.
						if (!(field.Value is string))
							value = System.Convert.ChangeType(value, propType);
					}

					if (propType.IsEnum) {
						object val = ConvertEnumFromRowVal(propType, value);
						property.SetValue(obj, val, new object[0]);
					} else if (propType == typeof(DateTime)) { /* иначе происходили зацикливания при многократном приведении тудаcюда */
						// A Utc value is kept as is, while a Local or Unspecified value is shifted
						// by the machine's offset.
						property.SetValue(obj, ((DateTime)value).ToUniversalTime(), new object[0]);
					} else {
						property.SetValue(obj, value, new object[0]);
					}
					
				} catch(Exception ex) {
					Alnotor.Log.Write(String.Format("Ошибка при конвертации поля Row.{0} тип {1}", field.FieldName,
						field.Value == null ? "<null>" : field.Value.GetType().ToString()), ex);
					// The exception is logged with the field and value type, then rethrown, so one
					// bad field aborts the whole object.
					throw;
				}
			}

			return obj;
		}

		/// <summary>Распаковка коллекции объектов из RowCollection.</summary>
		/// <typeparam name="T">Тип в который оборачиваем.</typeparam>
		/// <param name="rowColection">Строки данных.</param>
		/// <returns></returns>
		public T[] ConvertFromRowCollection<T>(RowCollection rowColection) where T : new() {
			var result = new T[rowColection.Count];
			
			for(int i = 0; i < result.Length; i++) {
				// Order is kept, so index i of the result comes from row i.
				result[i] = ConvertFromRow<T>(rowColection[i]);
			}

			return result;
		}
	}
}
