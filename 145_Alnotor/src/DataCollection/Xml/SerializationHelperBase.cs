using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;

namespace Alnotor.DataCollection.Xml
{
	public class SerializationHelperBase : ISerializationHelper
	{
		public SerializationHelperBase()
		{
		}

		/// <summary>
		/// This is a process-wide cache keyed by type. Callers always receive clones, so a caller
		/// that edits its schema does not change the cached copy.
		/// </summary>
		static private Dictionary<Type, XmlSerializationSchema> def_schemas = new Dictionary<Type, XmlSerializationSchema>();

		/// <summary>
		/// Gets the schema which declares set of properties to be serialized/deserialized for
		/// any element of one of the collections supporting IList semantics.
		/// </summary>
		/// <param name="objectType">Type of the object for which we expect to obtain serialization schema.</param>
		/// <returns>Serialization schema which describes how to serialize objects of this 
		/// type into XML.</returns>
		public virtual XmlSerializationSchema GetSerializationSchema(Type objectType)
		{
			if (objectType == null)
			{
				throw new ArgumentNullException("objectType");
			}

			lock (def_schemas)
			{
				if (def_schemas.ContainsKey(objectType))
				{
					// A clone is returned, so RemoveEntry in DefaultListHelper does not alter the
					// cached schema.
					return def_schemas[objectType].Clone();
				}
			}

			// Если объект поддерживает специальный для себя способ сериализации, то и воспользуемся им.
			if (typeof(IXmlSerializable).IsAssignableFrom(objectType))
			{
				// В этом классе есть статический метод, который может дать схему сериализации объекта?
				MethodInfo methodGetSchema = objectType.GetMethod("GetSerializationSchema",
					BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, new Type[0], null);
				try
				{
					// Если такой метод есть, то вызываем его, и возвращаем результат выполнения.
					if (methodGetSchema != null)
					{
						// A schema supplied by the type itself is returned directly, without
						// caching or cloning. If the result is not an XmlSerializationSchema, null
						// is returned.
						return methodGetSchema.Invoke(null, null) as XmlSerializationSchema;
					}
				}
				catch (Exception e)
				{
					throw new ArgumentException(objectType.Name, e);
				}
			}

			BindingFlags getPropertiesFlags = BindingFlags.Public;
			bool isReference = false;

			EntityTypeAttribute typeAttribute = Attribute.GetCustomAttribute(objectType, typeof(EntityTypeAttribute)) as EntityTypeAttribute;
			// Reference-marked types are serialized through their static properties, not through
			// instance state.
			if (typeAttribute != null && typeAttribute.TypeCode == EntityTypeCode.Reference)
			{
				// If we were given a "reference type" then we would better process static properties instead of instance members.
				isReference = true;
				getPropertiesFlags |= BindingFlags.Static;
			}
			else
			{
				// Otherwise, we will still be required to take care only of instance-bound metadata.
				getPropertiesFlags |= BindingFlags.Instance;
			}

			XmlSerializationSchema schema = new XmlSerializationSchema(objectType, true);
			schema.IsReference = isReference;

			// Получим свойства объекта по указанным параметрам. Даст сразу все свойства заодно для всех классов-предков.
            PropertyInfo[] properties = DefaultHelper.GetSortedProperties(objectType, getPropertiesFlags);

			foreach (PropertyInfo property in properties)
			{
				// An "Item" property only records the element type of the collection. Only the
				// first Item property of a given type is registered.
				if (String.Equals(property.Name, "Item", StringComparison.OrdinalIgnoreCase) && !schema.ContainsItemType(property.PropertyType))
				{
					// Добавим описание ключевого слова для элемента коллекции. (IList.Item)
					schema.AddItemType(property.PropertyType);
				}
				else if (property.GetIndexParameters() != null && property.GetIndexParameters().Length == 0 && property.CanRead)
				{
					// Получаем данные аттрибута из проперти.
					XmlSerializableAttribute serializableAttribute = Attribute.GetCustomAttribute(property, typeof(XmlSerializableAttribute)) as XmlSerializableAttribute;
					// A property is included unless it is explicitly marked None.
					if (serializableAttribute == null || serializableAttribute.SerializationType != XmlSerializationType.None)
					{
						bool serializeByContent = (serializableAttribute != null && serializableAttribute.SerializationType == XmlSerializationType.Content);

						// Если свойство поддерживает сериализацию, то запишем его в схему.
						if (String.Equals(property.Name, "Count", StringComparison.OrdinalIgnoreCase) ||
							property.CanWrite || serializeByContent ||
							typeof(IList).IsAssignableFrom(property.PropertyType))
						{
							// Если это строка или простой тип - будем сохранять и загружать его в атрибут тэга.
							bool treatAsAttribute = Convertion.CanConvert(property.PropertyType, typeof(String));
							if (serializableAttribute != null && serializableAttribute.SerializationType == XmlSerializationType.Content)
							{
								treatAsAttribute = false;
							}
							// Attribute: written as an attribute where the value converts to text, else not at all.
							if (serializableAttribute != null && serializableAttribute.SerializationType == XmlSerializationType.Attribute && !treatAsAttribute)
							{
								continue;
							}

							string memberName = property.Name;
							string serializationName = memberName;
							if (treatAsAttribute)
							{
								// Attribute names start with a lowercase letter. For example,
								// "Count" becomes "count".
								serializationName = Char.ToLower(memberName[0], CultureInfo.InvariantCulture) + memberName.Substring(1, memberName.Length - 1);
							}

							schema.AddEntry(memberName, property.PropertyType, serializationName, treatAsAttribute, serializeByContent, property);
							schema[serializationName].referenceOnly = serializableAttribute != null && serializableAttribute.SerializationType == XmlSerializationType.Reference;
						}
					}
				}
			}

			if (objectType.IsArray)
			{
				schema.AddItemType(objectType.GetElementType());
			}

			if (def_schemas == null)
			{
				throw new ArgumentNullException("objectType");
			}

			if (objectType == null)
			{
				throw new ArgumentNullException("objectType");
			}

			try
			{
				lock (def_schemas)
				{
					// Two threads can build the same schema at once. The last one to write wins,
					// which is harmless because both schemas are equivalent.
					def_schemas[objectType] = schema;
				}
			}
			catch (Exception e)
			{
				throw new ArgumentException(objectType.Name, e);
			}

			return schema.Clone();
		}

		public virtual XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj)
		{
			if (schema == null)
			{
				throw new ArgumentNullException("schema");
			}

			if (obj == null)
			{
				return null;
			}

			// Если объект умеет сохранять данные на свой манер, то воспользуемся этим умением.
			if (obj is IXmlSerializable)
			{
				return (obj as IXmlSerializable).GetObjectData(schema);
			}

			XmlSerializationInfo serializationInfo = new XmlSerializationInfo(schema);

			// Упакуем в структуру данных, управляемую XmlSerializer, все свойства объеккта согласно схеме сериализации.
			foreach (XmlSerializationSchemaEntry entry in schema.Entries)
			{
				// Получим данные о свойстве - либо из схемы, либо по имени, указанному в схеме.
				PropertyInfo property;
				// The PropertyInfo stored in the schema entry is preferred over a name lookup,
				// which avoids ambiguity.
				if (entry.basedOn != null)
				{
					property = entry.basedOn;
				}
				else
				{
					try
					{
						property = schema.ObjectType.GetProperty(entry.MemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
					}
					catch (AmbiguousMatchException)
					{
						// Это не магия, для .Net имена свойств с разным регистром - разные имена и поэтому нужно или указать System.Reflection.BindingFlags.IgnoreCase, или выбрать только те, которые объявлены в этом классе - DeclaredOnly.
						property = schema.ObjectType.GetProperty(entry.MemberName, BindingFlags.IgnoreCase | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
					}
				}

				if (property == null)
				{
					throw new MissingMemberException(String.Format("Cannot find member {1} in {0}.", schema.ObjectType.FullName, entry.MemberName));
				}

				{
					// Получаем значение свойства.
					object value = property.GetValue(obj, null);

					// Если нужно, приводим к типу строки.
					if (entry.treatAsAttribute)
					{
						value = Convertion.ToString(value);
					}

					// Не записывать пустые строки в журнал - это лишняя информация.
					if (!entry.serializeByContent && entry.MemberType == typeof(string) && (value == null || ((string)value).Length == 0))
					{
						continue;
					}

					// И добавляем его в упаковку. 
					serializationInfo.AddValue(entry, value);
				}
			}

			if (obj is ICollection)
			{
				// Collection items replace the item list of the serialized data.
				serializationInfo.OverrideItems(obj as ICollection);
			}

			return serializationInfo;
		}

		public virtual object CreateObject(XmlSerializationInfo info)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			if (info.Schema.IsReference)
			{
				// For reference types, the "instance" is the Type object itself, and the static
				// members are populated. The DeserializeStatic return value is ignored.
				object instance = info.schema.ObjectType;

				// In case deserializer expects this special factory method we'll create object through this factory method.
				MethodInfo methodDeserializeStatic = info.schema.ObjectType.GetMethod("DeserializeStatic",
					BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, 
					null, new Type[] { typeof(XmlSerializationInfo) }, null);
				if (methodDeserializeStatic != null)
				{
					methodDeserializeStatic.Invoke(null, new object[] {info});
				}
				else
					PopulateObject(instance, info);

				return instance;
			}

			// Если объект умеет загружать себя сам - воспользуемся этим.
			if (typeof (IXmlSerializable).IsAssignableFrom(info.schema.ObjectType))
			{
				ConstructorInfo constructor = info.schema.ObjectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new Type[] { typeof(XmlSerializationInfo) }, null);

				// Если нужный конструктор есть, то вызоваем его, и используем результат.
				if (constructor != null)
				{
					// Without a constructor that takes XmlSerializationInfo, creation falls
					// through to the default path below.
					return constructor.Invoke(new object[] {info});
				}
			}

			// Arrays are a special case. We must handle it, because we cannot use PopulateObject in this specific case.
			// So is a ReadOnlyCollection<T> (a read-only view such as AppInstanceSettings.Values): it has no default
			// constructor and cannot be filled, so it is made around the array of its items.
			bool readOnlyCollection = info.schema.ObjectType.IsGenericType && info.schema.ObjectType.GetGenericTypeDefinition() == typeof(ReadOnlyCollection<>);
			if (info.schema.ObjectType.IsArray || readOnlyCollection)
			{
				// Items are first copied into an indexable list if needed, because arrays cannot
				// be filled through PopulateObject.
				IList indexedItems = info.Items as IList;

				if (indexedItems == null)
				{
					indexedItems = new ArrayList();
					foreach (object item in info.Items)
					{
						indexedItems.Add(item);
					}
				}

				Array result = Array.CreateInstance(readOnlyCollection ? info.schema.ObjectType.GetGenericArguments()[0] : info.schema.ObjectType.GetElementType(), indexedItems.Count);
				indexedItems.CopyTo(result, 0);
				return readOnlyCollection ? Activator.CreateInstance(info.schema.ObjectType, new object[] { result }) : result;
			}

			// Если не получилось... создадим объект явно
			object obj = Activator.CreateInstance(info.schema.ObjectType);

			// предупредим объект, что его собираются десериализовывать.
			if (obj is IXmlSerializableNotify)
			{
				(obj as IXmlSerializableNotify).Deserializing();
			}

			// И заполним данные объекта явно.
			PopulateObject(obj, info);

			return obj;
		}

		public virtual void PopulateObject(object obj, XmlSerializationInfo info)
		{
			foreach (XmlSerializationEntry serializationEntry in info.Entries)
			{
				// Получим данные о свойстве - либо из схемы, либо по имени, указанному в схеме.
				PropertyInfo property;
				if (serializationEntry.schemaEntry.basedOn != null)
				{
					property = serializationEntry.schemaEntry.basedOn;
				}
				else
				{
					property = info.schema.ObjectType.GetProperty(serializationEntry.schemaEntry.MemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
				}

				if (property == null)
				{
					throw new MissingMemberException(String.Format("Cannot find member {1} in {0}.", info.schema.ObjectType.FullName, serializationEntry.schemaEntry.MemberName));
				}

				object memberValue = serializationEntry.Value;

				// Если эти данные нужно хранить только в качестве атрибута тэга, то возможно, их нужно привести к
				// типу свойства.
				if (serializationEntry.schemaEntry.treatAsAttribute)
				{
					// Attribute values are stored as strings and converted back to the property
					// type before assignment.
					memberValue = Convertion.Convert(memberValue, property.PropertyType);
				}

				// Если так указано в схеме - это значит, что данные необходимо поместить не в само свойство,
				// а в свойства свойства. Иными словами - вызвать метод PopulateObject непосредственно для данного свойства.
				if (serializationEntry.schemaEntry.serializeByContent)
				{
					// Content entries fill the existing property value in place instead of
					// replacing it, unless the data is not an XmlSerializationInfo.
					object valueToPopulate = property.GetValue(obj, null);

					if (memberValue != null && memberValue is XmlSerializationInfo)
					{
						PopulateObject(valueToPopulate, (XmlSerializationInfo)memberValue);
					}
					else
					{
						property.SetValue(obj, memberValue, null);
					}
				}
				else
				{
					// Если свойство нельзя записать, то пропускаем.
					if (!property.CanWrite)
					{
						// Если это свойство - ICollection или IList то есть предположение, что нужно скопировать данные из 
						// десериализованного списка в имеющийся.
						if (typeof(IList).IsAssignableFrom(property.PropertyType) && memberValue is IEnumerable)
						{
							IList list = property.GetValue(obj, null) as IList;

							// Copying into the same list is skipped, because Clear would otherwise
							// empty it before it was read.
							if (memberValue != list)
							{
								list.Clear();
								foreach (object item in memberValue as IEnumerable)
								{
									list.Add(item);
								}
							}
						}

						continue;
					}

					// И записываем данные в само свойство.
					property.SetValue(obj, memberValue, null);
				}
			}

			// Если объект - коллекция - то добавим в нее элементы
			IList itemsCollection = obj as IList;
			if (itemsCollection != null)
			{
				// Existing collection contents are discarded, and the items are added in
				// serialized order.
				itemsCollection.Clear();
				foreach (object item in info.Items)
				{
					itemsCollection.Add(item);
				}
			}
			else
			{
				// Если объект - словарь - то заполним его элементами
				IDictionary itemsDictionary = obj as IDictionary;
				if (itemsDictionary != null)
				{
					itemsDictionary.Clear();
					foreach (object item in info.Items)
					{
						// Items that are not DictionaryEntry are ignored silently.
						if (item is DictionaryEntry)
						{
							DictionaryEntry entry = (DictionaryEntry)item;
							itemsDictionary.Add(entry.Key, entry.Value);
						}
					}
				}
			}

			// Даем объекту возможность выполнить последние преобразования и проверки.
			if (obj is IDeserializationCallback)
			{
				(obj as IDeserializationCallback).OnDeserialization(this);
			}
		}
	}
}
