using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

namespace Alnotor.DataCollection.Xml
{
	public class DefaultHelper : SerializationHelperBase
	{
		private Hashtable specializedHelpersLookupByType = new Hashtable();
		private Hashtable specializedHelpersLookupBySchema = new Hashtable();

		public DefaultHelper()
		{
			// StringDictionary gets a dedicated helper that is preregistered by type. Its schema
			// is then mapped to that helper on first request.
			specializedHelpersLookupByType[typeof(StringDictionary)] = new StringDictionaryHelper();
		}

		public override XmlSerializationSchema GetSerializationSchema(Type objectType)
		{
			if (objectType == null)
			{
				throw new ArgumentNullException("objectType");
			}

			// Если для указанного типа есть специализированный хелпер, то возьмем его.
			ISerializationHelper helper = specializedHelpersLookupByType[objectType] as ISerializationHelper;
			if (helper != null)
			{
				XmlSerializationSchema schema = helper.GetSerializationSchema(objectType);
				// Schemas are used as Hashtable keys, so later lookups by schema work only when
				// the same schema instance is passed back.
				specializedHelpersLookupBySchema[schema] = helper;
				return schema;
			}

			// Получим схему сериализации традиционным для этого объекта способом.
			XmlSerializationSchema resultSchema = base.GetSerializationSchema(objectType);

			// Сопоставим схеме сериализации хелпер, который будет выполнять специализированные операции.
			if (typeof (ArrayList).IsAssignableFrom(objectType) ||
				typeof (CollectionBase).IsAssignableFrom(objectType) ||
				typeof (IList).IsAssignableFrom(objectType))
			{
				// Lists get DefaultListHelper, which drops the ArrayList Capacity entry and treats
				// Count specially.
				specializedHelpersLookupBySchema[resultSchema] = new DefaultListHelper(resultSchema);
			}
			else
			{
				specializedHelpersLookupBySchema[resultSchema] = new DefaultHelperSpecialized(resultSchema);
			}

			// Укажем, какой хелпер нужно использовать для объектов этого типа.
			specializedHelpersLookupByType[objectType] = specializedHelpersLookupBySchema[resultSchema];

			return resultSchema;
		}

		/// <summary>
		/// Returns the properties of the specified object sorted in alphabetical order.
		/// </summary>                         
		/// <param name="objectType">Type of the object.</param>                                        
		/// <param name="flags">Flags, which specify what the properties must be given out.</param>
		/// <returns>Array of alphabetically sorted properties.</returns>
		public static PropertyInfo[] GetSortedProperties(Type objectType, BindingFlags flags)
		{
			if (objectType == null)
			{
				// Unlike the other checks, this one throws ArgumentException, not
				// ArgumentNullException.
				throw new ArgumentException("objectType");
			}
        
			// Получим свойства объекта по указанным параметрам. Даст сразу все свойства заодно для всех классов-предков.
			PropertyInfo[] properties = objectType.GetProperties(flags);
        
			//Получим имена этих свойств и отсортируем их в алфавитном порядке внутри массива.
			string[] propertyNames = new string[properties.Length];
			for (int i = 0; i < properties.Length; i++)
			{
				propertyNames[i] = properties[i].Name;
			}
			// The names serve as sort keys for the properties array, which is reordered in place.
			// The ordinal order of property names therefore fixes the order of the schema entries.
			Array.Sort(propertyNames, properties, 0, properties.Length, null);

			return properties;
		}

		public override XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj)
		{
			if (schema == null)
			{
				throw new ArgumentNullException("schema");
			}

			if (obj == null)
			{
				// Null objects produce no serialization data rather than an error.
				return null;
			}

			// Сначала проверим, есть ли специалоизированный для указанного типа помощник.
			ISerializationHelper helper = specializedHelpersLookupBySchema[schema] as ISerializationHelper;
			if (helper != null)
			{
				return helper.GetObjectData(schema, obj);
			}

			// По умолчанию просто получим данные традиционным для этого типа способом.
			return base.GetObjectData(schema, obj);
		}

		public override object CreateObject(XmlSerializationInfo info)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			// Сначала проверим, есть ли специалоизированный для указанного типа помощник.
			ISerializationHelper helper = specializedHelpersLookupBySchema[info.schema] as ISerializationHelper;
			if (helper != null)
			{
				return helper.CreateObject(info);
			}

			// По умолчанию просто создадим объект традиционным для этого типа способом.
			return base.CreateObject(info);
		}

		/// <summary>
		/// No null check is made here, so a null info throws NullReferenceException.
		/// </summary>
		public override void PopulateObject(object obj, XmlSerializationInfo info)
		{
			// Сначала проверим, есть ли специалоизированный для указанного типа помощник.
			ISerializationHelper helper = specializedHelpersLookupBySchema[info.schema] as ISerializationHelper;
			if (helper != null)
			{
				helper.PopulateObject(obj, info);
				return;
			}

			// По умолчанию просто заполним данные объекта традиционным для этого типа способом.
			base.PopulateObject(obj, info);
		}
	}
}
