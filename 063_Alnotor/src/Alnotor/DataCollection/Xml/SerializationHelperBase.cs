/*
 * Builds and caches per-type XML serialization schemas from properties, reads property values into
 * serialization info, and rebuilds objects from that info. GetSerializationSchema supplies the
 * schema that GetObjectData follows when writing and CreateObject follows when reading.
 * CreateObject hands most types to PopulateObject, which copies entries back into properties and
 * items into lists or dictionaries. The schema cache is static, shared by every instance and
 * guarded by locks, and callers get the result of Clone rather than the cached schema.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;

namespace Alnotor.DataCollection.Xml
{
	/// <summary>
	/// Provides default functionality for XML object serialization.
	/// </summary>
	public class SerializationHelperBase : ISerializationHelper
	{
		/// <summary>
		/// Caches schemas.
		/// </summary>
		static Dictionary<Type, XmlSerializationSchema> def_schemas = new Dictionary<Type, XmlSerializationSchema>();

		/// <summary>
		/// Creates new object serialization helper.
		/// </summary>
		public SerializationHelperBase()
		{
		}

		#region ISerializationHelper Members

		/// <summary>
		/// Gets the serialization schema for specified type.
		/// </summary>
		/// <exception cref="XmlSerializationException">Unable to get schema for type.</exception>
		public virtual XmlSerializationSchema GetSerializationSchema(Type objectType)
		{
			if (objectType == null)
				throw new ArgumentNullException("objectType");

			lock (def_schemas)
			{
				if (def_schemas.ContainsKey(objectType))
				{
					// A cached schema is returned as a clone.
					return def_schemas[objectType].Clone();
				}
			}

			// A static parameterless GetSerializationSchema on an IXmlSerializable type takes
			// precedence, and its result is returned without caching. If that method is absent,
			// reflection builds the schema. Failures while invoking it are rethrown as
			// ArgumentException carrying the type name.
			if (typeof(IXmlSerializable).IsAssignableFrom(objectType))
			{
				MethodInfo m = objectType.GetMethod("GetSerializationSchema", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, new Type[] {}, null);
				try
				{
					if (m != null)
					{
						return m.Invoke(null, null) as XmlSerializationSchema;
					}
				}
				catch (Exception x) { throw new ArgumentException(objectType.Name, x); }
			}

			BindingFlags flags = BindingFlags.Public;
			bool isReference = false;
			EntityTypeAttribute entity = Attribute.GetCustomAttribute(objectType, typeof(EntityTypeAttribute)) as EntityTypeAttribute;
            // Reference entity types are described by their static properties, all other types by
            // instance properties.
            if (entity != null && entity.TypeCode == EntityTypeCode.Reference)
			{
				isReference = true;
				flags |= BindingFlags.Static;
			}
			else
			{
				flags |= BindingFlags.Instance;
			}

			XmlSerializationSchema schema = new XmlSerializationSchema(objectType, true);
			schema.IsReference = isReference;

			foreach(PropertyInfo pi in DefaultHelper.GetSortedProperties(objectType, flags))
			{
				// A property named Item, in any case, adds its type as an item type instead of an
				// entry, but only the first time that type is seen.
				if (String.Equals(pi.Name, "Item", StringComparison.OrdinalIgnoreCase) && !schema.ContainsItemType(pi.PropertyType))
				{
					schema.AddItemType(pi.PropertyType);
				}
				else if (pi.GetIndexParameters() != null && pi.GetIndexParameters().Length <= 0 && pi.CanRead)
				{
					XmlSerializableAttribute attr = Attribute.GetCustomAttribute(pi, typeof(XmlSerializableAttribute)) as XmlSerializableAttribute;
					if (attr == null || attr.SerializationType != XmlSerializationType.None)
					{
						bool content = (attr != null && attr.SerializationType == XmlSerializationType.Content);
						// Read-only properties are kept only when named Count, marked as content,
						// or typed as IList; an IList is kept so that PopulateObject can refill
						// the existing list.
						if (String.Equals(pi.Name, "Count", StringComparison.OrdinalIgnoreCase) || pi.CanWrite || content || typeof(IList).IsAssignableFrom(pi.PropertyType))
						{
							// Types convertible to string become attributes, and the attribute
							// name lowercases the first letter, so "FontSize" becomes "fontSize".
							bool attribute = Convertion.CanConvert(pi.PropertyType, typeof(string));
							if (attr != null && attr.SerializationType == XmlSerializationType.Content) attribute = false;

							string name = pi.Name;
							string nameAttr = name;
							if (attribute) nameAttr = Char.ToLower(name[0], CultureInfo.InvariantCulture) + name.Substring(1, name.Length - 1);

							schema.AddEntry(name, pi.PropertyType, nameAttr, attribute, content, pi);
						}
					}
				}
			}

			// For arrays, the element type is recorded as the item type.
			if (objectType.IsArray)
			{
				schema.AddItemType(objectType.GetElementType());
			}

			if (def_schemas == null)
				throw new ArgumentNullException("objectType");
			
			if (objectType == null)
				throw new ArgumentNullException("objectType");

			try
			{
				lock (def_schemas)
				{
					// Plain assignment lets two threads that build the same type at once each
					// store a schema, and the last one stored is kept.
					def_schemas[objectType] = schema;
				}
			}
			catch (Exception x) { throw new ArgumentException(objectType.Name, x); }
			return schema.Clone();
		}

		/// <summary>
		/// Gets the serialization info for specified object.
		/// </summary>
		public virtual XmlSerializationInfo GetObjectData(XmlSerializationSchema schema, object obj)
		{
			if (schema == null)
				throw new ArgumentNullException("schema");
			
			if (obj == null) return null;

			// IXmlSerializable objects produce their own info, and the schema is passed to them.
			if (obj is IXmlSerializable) return (obj as IXmlSerializable).GetObjectData(schema);
			
			XmlSerializationInfo info = new XmlSerializationInfo(schema);
			
			foreach(XmlSerializationSchemaEntry entry in schema.Entries)
			{
				PropertyInfo pi;
				if (entry.basedOn != null)
				{
					pi = entry.basedOn;
				}
				else
				{
					try
					{
						// When the name is ambiguous, for example because a derived class hides a
						// property, the lookup is repeated on declared public instance properties
						// only.
						pi = schema.ObjectType.GetProperty(entry.MemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
					}
					catch(AmbiguousMatchException)
					{
						pi = schema.ObjectType.GetProperty(entry.MemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.DeclaredOnly);
					}
				}
				if (pi == null) throw new MissingMemberException(string.Format("Cannot find member {1} in {0}.", schema.ObjectType.FullName, entry.MemberName));
				
				object val = pi.GetValue(obj, null);
				
				// Attribute entries are stored as their string form.
				if (entry.treatAsAttribute) val = Convertion.ToString(val);

				// String entries that are null or empty are left out unless they are content
				// entries, so Name = "" writes nothing.
				if (entry.serializeByContent || entry.MemberType != typeof(string) || (val != null && (val as string).Length > 0))
					info.AddValue(entry, val);
			}

			// For collections, the item list in the info is replaced with the object's own
			// elements.
			if (obj is ICollection)
			{
				info.OverrideItems(obj as ICollection);
			}

			return info;
		}

		/// <summary>
		/// Gets the object for specified serialization info.
		/// </summary>
		public virtual object CreateObject(XmlSerializationInfo info)
		{
			if (info == null)
				throw new ArgumentNullException("info");
			
			// Reference types never get an instance. A static
			// DeserializeStatic(XmlSerializationInfo) is called if one exists. Otherwise
			// PopulateObject sets the static properties, for which reflection ignores the target.
			// The Type object itself is returned.
			if (info.Schema.IsReference)
			{
				object _static = info.schema.ObjectType;
				MethodInfo _initUsingSerializationInfo = info.schema.ObjectType.GetMethod("DeserializeStatic", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, new Type[] { typeof(XmlSerializationInfo) }, null);
				if (_initUsingSerializationInfo != null)
				{
					_initUsingSerializationInfo.Invoke(null, new object[] { info });
				}
				else
				{
					PopulateObject(_static, info);
				}
				return _static;
			}
			
			// IXmlSerializable types that have a constructor taking XmlSerializationInfo are built
			// by that constructor; without one they fall through to the generic path.
			if (typeof(IXmlSerializable).IsAssignableFrom(info.schema.ObjectType))
			{
				ConstructorInfo _initUsingSerializationInfo = info.schema.ObjectType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(XmlSerializationInfo) }, null);
				if (_initUsingSerializationInfo != null)
				{
					return _initUsingSerializationInfo.Invoke(new object[] { info });
				}
			}

			if (info.schema.ObjectType.IsArray)
			{
				// Items are gathered into a list so their count is known; for example, 3 items
				// give an array of length 3 of the element type.
				IList collection = info.Items as IList;
				if (collection == null)
				{
					collection = new ArrayList();
					foreach(object o in info.Items)
					{
						collection.Add(o);
					}
				}

				Array array = Array.CreateInstance(info.schema.ObjectType.GetElementType(), collection.Count);
				collection.CopyTo(array, 0);
				return array;
			}
			else
			{
				// The type needs a parameterless constructor, and Deserializing and Deserialized
				// bracket the population step.
				object result = Activator.CreateInstance(info.schema.ObjectType);
				{
					IXmlSerializableNotify notify = result as IXmlSerializableNotify;
					if (notify != null) notify.Deserializing();

					PopulateObject(result, info);
					if (notify != null) notify.Deserialized();
					return result;
				}
			}
		}

		/// <summary>
		/// Copies info to object.
		/// </summary>
		/// <param name="obj">Target object.</param>
		/// <param name="info">Source info.</param>
		public virtual void PopulateObject(object obj, XmlSerializationInfo info)
		{
			foreach(XmlSerializationEntry entry in info.Entries)
			{
				PropertyInfo pi;
				if (entry.schemaEntry.basedOn != null)
				{
					pi = entry.schemaEntry.basedOn;
				}
				else
				{
					pi = info.schema.ObjectType.GetProperty(entry.schemaEntry.MemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
				}
				if (pi == null) throw new MissingMemberException(string.Format("Cannot find member {1} in {0}.", info.schema.ObjectType.FullName, entry.schemaEntry.MemberName));

				object rawVal = entry.Value;

				// Attribute text is converted back to the property's type.
				if (entry.schemaEntry.treatAsAttribute) rawVal = Convertion.Convert(rawVal, pi.PropertyType);

				// A nested info populates the object already held by the property, which also
				// works for read-only sub-objects; any other value is assigned.
				if (entry.schemaEntry.serializeByContent)
				{
					object val = pi.GetValue(obj, null);
					if (rawVal != null && rawVal is XmlSerializationInfo)
					{
						PopulateObject(val, (XmlSerializationInfo) rawVal);
					}
					else
					{
						pi.SetValue(obj, rawVal, null);
					}
				}
				else
				{
					// A read-only list property is cleared and refilled from the value, unless the
					// value is that same list.
					if (!pi.CanWrite)
					{
						if (typeof(IList).IsAssignableFrom(pi.PropertyType) && rawVal is IEnumerable)
						{
							IList lstDest = pi.GetValue(obj, null) as IList;
							if (rawVal != null && rawVal != lstDest)
							{
								lstDest.Clear();
								foreach(object o in rawVal as IEnumerable)
								{
									lstDest.Add(o);
								}
							}
						}
					}
					else
					{
						pi.SetValue(obj, rawVal, null);
					}
				}
			}

			// A list takes all items in order after clearing. A dictionary keeps only
			// DictionaryEntry items. Other objects ignore the items.
			IList hbrtbl = obj as IList;
			if (hbrtbl != null)
			{
				hbrtbl.Clear();
				foreach (object o in info.Items)
				{
					hbrtbl.Add(o);
				}
			}
			else
			{
				IDictionary dictionary = obj as IDictionary;
				if (dictionary != null)
				{
					dictionary.Clear();
					foreach (object o in info.Items)
					{
						if (o is DictionaryEntry)
						{
							DictionaryEntry en = (DictionaryEntry)o;
							dictionary.Add(en.Key, en.Value);
						}
					}
				}
			}

			// The callback runs after all properties and items are set, and this helper is passed
			// as the sender.
			if (obj is IDeserializationCallback) (obj as IDeserializationCallback).OnDeserialization(this);
		}
		#endregion
	}
}
